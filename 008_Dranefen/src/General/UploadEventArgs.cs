using System;
using System.Drawing;

namespace Dranefen.General
{
    /// <summary>
    /// A downloaded photo handed on for editing: the bitmap, where it was saved, and its id at the photo service.
    /// </summary>
    public class UploadEventArgs : BitmapEventArgs
    {
        private string photoId;

        public string PhotoId
        {
            get { return photoId; }
        }

        public UploadEventArgs(Bitmap photo, string location, string photoId)
            : base(photo, location)
        {
            this.photoId = photoId;
        }
    }
}
