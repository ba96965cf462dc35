using System;

namespace Dranefen.General
{
    /// <summary>
    /// Contains information about a file event.
    /// </summary>
    public class FileEventArgs : EventArgs
    {
        #region Fields

        private string imagePath;
        private FileEventType fileEventType;
        private string newImagePath;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the path of the image.
        /// </summary>
        public string ImagePath
        {
            get { return this.imagePath; }
        }

        /// <summary>
        /// Gets the event type that describes the type of event
        /// that has occured.
        /// </summary>
        public FileEventType FileEventType
        {
            get { return this.fileEventType; }
        }

        /// <summary>
        /// Gets the new image path.  This can be null if the file event
        /// does not require a second image path.
        /// </summary>
        public string NewImagePath
        {
            get { return this.newImagePath; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FileEventArgs"/> class.
        /// Accepts the path to the image and the type of event that has occured.
        /// </summary>
        public FileEventArgs(string imagePath, FileEventType fileEventType)
        {
            this.imagePath = imagePath;
            this.fileEventType = fileEventType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileEventArgs"/> class.
        /// Accepts the path to the image, the type of event that has occured,
        /// and the second path for the event.
        /// </summary>
        public FileEventArgs(
            string imagePath,
            FileEventType eventType,
            string newImagePath)
            : this(imagePath, eventType)
        {
            this.newImagePath = newImagePath;
        }

        #endregion
    }
}
