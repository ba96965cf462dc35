using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace ZalbeTia
{
    /// <summary>
    /// Disk cache of folder meta-data: one XML file per folder (and pattern set) in the cache
    /// folder. A cached entry is used while the folder's write time matches the one it was read at;
    /// otherwise the folder is read again from disk.
    /// </summary>
    public class CachedFolders
    {
        private readonly string cacheFolder;
        private readonly Dictionary<string, FolderData> items = new Dictionary<string, FolderData>();

        public CachedFolders(string cacheFolder)
        {
            this.cacheFolder = cacheFolder;
        }

        public string CacheFolder
        {
            get { return cacheFolder; }
        }

        /// <summary>
        /// Gets the meta-data of the folder, from memory, the cache folder or the disk; null when the
        /// folder does not exist.
        /// </summary>
        public FolderData GetCachedFolder(string path, string[] patterns)
        {
            DirectoryInfo info = new DirectoryInfo(path);
            if (!info.Exists)
                return null;

            string file = GetCacheFileName(info.FullName, patterns);
            lock (items)
            {
                FolderData data;
                if (!items.TryGetValue(file, out data))
                    data = Load(file);

                if (data == null || data.LastSavedWriteTime != info.LastWriteTime)
                    data = CreateFolderData(path, patterns);

                items[file] = data;
                return data;
            }
        }

        /// <summary>
        /// Writes every entry changed since it was read or saved.
        /// </summary>
        public void SaveUnsavedCacheItems()
        {
            lock (items)
            {
                foreach (KeyValuePair<string, FolderData> item in items)
                {
                    if (!item.Value.Modified)
                        continue;

                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Indent = true;
                    using (XmlWriter writer = XmlWriter.Create(item.Key, settings))
                    {
                        writer.WriteStartElement("Folder");
                        item.Value.WriteXml(writer);
                        writer.WriteEndElement();
                    }
                    item.Value.Modified = false;
                }
            }
        }

        /// <summary>
        /// Deletes the files in the cache folder that would not be read: unreadable ones and those
        /// of folders that no longer exist.
        /// </summary>
        public void Compact()
        {
            lock (items)
            {
                foreach (string file in Directory.GetFiles(cacheFolder))
                {
                    FolderData data = Load(file);
                    if (data == null || !Directory.Exists(data.Path)
                        || GetCacheFileName(new DirectoryInfo(data.Path).FullName, data.Patterns) != file)
                    {
                        File.Delete(file);
                        items.Remove(file);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the folder from disk.
        /// </summary>
        protected virtual FolderData CreateFolderData(string path, string[] patterns)
        {
            return new FolderData(path, patterns);
        }

        /// <summary>
        /// An empty entry that ReadXml fills.
        /// </summary>
        protected virtual FolderData CreateFolderData()
        {
            return new FolderData();
        }

        private FolderData Load(string file)
        {
            if (!File.Exists(file))
                return null;
            try
            {
                using (XmlReader reader = XmlReader.Create(file))
                {
                    FolderData data = CreateFolderData();
                    reader.MoveToContent();
                    reader.ReadStartElement("Folder");
                    data.ReadXml(reader);
                    reader.ReadEndElement();
                    data.Modified = false;
                    return data;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        private string GetCacheFileName(string fullPath, string[] patterns)
        {
            string key = fullPath + "|" + string.Join(";", patterns ?? new string[0]);
            StringBuilder name = new StringBuilder();
            using (MD5 md5 = MD5.Create())
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(key)))
                    name.Append(b.ToString("x2"));
            return System.IO.Path.Combine(cacheFolder, name.ToString() + ".xml");
        }
    }
}
