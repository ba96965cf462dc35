/*
 * Event data that carries a single image path, set in the constructor and read back through
 * ImagePath().
 */
using System;

namespace SearchPlugin.Models
{
    internal sealed class ImagePathEventArgs : EventArgs
    {
        private string imagePath;

        public ImagePathEventArgs(string imagePath)
        {
            this.imagePath = imagePath;
        }

        public string ImagePath()
        {
            return imagePath;
        }
    }
}
