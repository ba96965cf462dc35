namespace ZalbeTia
{
    /// <summary>
    /// The folder cache of the FolderTreeView: its entries are ExtendedFolderData (expanded state and
    /// folder previews kept with the folder's meta-data).
    /// </summary>
    public sealed class ExtendedCachedFoldersCollection : CachedFolders
    {
        public ExtendedCachedFoldersCollection(string cacheFolder)
            : base(cacheFolder)
        {
        }

        protected override FolderData CreateFolderData(string path, string[] patterns)
        {
            return new ExtendedFolderData(path, patterns);
        }

        protected override FolderData CreateFolderData()
        {
            return new ExtendedFolderData();
        }
    }
}
