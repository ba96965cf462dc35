namespace Res.Global
{
    /// <summary>
    /// Texts of the album editor (AlbumEditorControl) that its messages are built from.
    /// </summary>
    internal static class GalleryUserCtrl
    {
        /// <summary>
        /// Follows the count of images in the question before the album's images are cleared.
        /// </summary>
        public const string AlbumImages = " image(s) from the album?";

        /// <summary>
        /// {0}: the count of images added, {1}: the album's title.
        /// </summary>
        public const string ResultImagesAdded = "{0} image(s) added to the album \"{1}\".\r\n";
    }
}
