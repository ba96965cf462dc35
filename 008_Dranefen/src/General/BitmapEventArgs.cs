/*
 * Carries a bitmap, its source path, or both to event handlers; both values are read-only after
 * construction.
 */
using System;
using System.Drawing;


namespace Dranefen.General
{
    public class BitmapEventArgs : EventArgs
    {
        private string sourcePath;
        private Bitmap image;

        #region Public properties

        public Bitmap Image
        {
            get { return image; }
        }

        public string SourcePath
        {
            get { return sourcePath; }
        }

        #endregion


        /// <summary>
        /// Leaves SourcePath null.
        /// </summary>
        public BitmapEventArgs(Bitmap image)
            : this(image, null)
        {
        }

        public BitmapEventArgs(Bitmap image, string sourcePath)
        {
            this.image = image;
            this.sourcePath = sourcePath;
        }

        /// <summary>
        /// Leaves Image null, so handlers must check for a missing bitmap.
        /// </summary>
        public BitmapEventArgs(string sourcePath)
        {
            this.sourcePath = sourcePath;
        }
    }
}
