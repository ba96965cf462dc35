using System;
using System.Drawing;
using System.IO;
using Dranefen.General;

namespace Dranefen.PluginsInterface.Searching
{
    /// <summary>
    /// Represents a file to be processed.
    /// </summary>
    public sealed class ExaminedFile : IDisposable
    {
        #region Private fields

        /// <summary>
        /// The binary stream
        /// </summary>
        private FileStream binaryStream;

        /// <summary>
        /// The image
        /// </summary>
        private Bitmap image;

        /// <summary>
        /// The total trials number
        /// </summary>
        private static int totalTrials = 1;

        /// <summary>
        /// Number of trials to access the bitmap.
        /// </summary>
        private int bitmapTrials = 0;

        /// <summary>
        /// Number of trials to access the file stream.
        /// </summary>
        private int fileStreamTrials = 0;

        /// <summary>
        /// The filename
        /// </summary>
        private FilenameBuilder filename;

        #endregion
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ExaminedFile" /> class.
        /// </summary>
        /// <param name="path">The path to the file.</param>
        public ExaminedFile(string path)
        {
            this.filename = new FilenameBuilder(path);
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="ExaminedFile" /> class.
        /// </summary>
        ~ExaminedFile()
        {
            Dispose();
        }

        #endregion
        #region Public properties

        /// <summary>
        /// Gets the file stream.
        /// </summary>
        /// <value>The file stream of the examined file.</value>
        public FileStream BinaryStream
        {
            get
            {
                if (this.binaryStream == null && this.fileStreamTrials < totalTrials)
                {
                    try
                    {
                        if (this.binaryStream != null)
                        {
                            this.binaryStream.Close();
                        }
                        this.binaryStream = new FileStream(this.filename.FullName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    }
                    catch
                    {
                        this.binaryStream = null;
                    }
                    finally
                    {
                        this.fileStreamTrials++;
                    }
                }

                return this.binaryStream;
            }
        }

        /// <summary>
        /// Gets the bitmap.
        /// </summary>
        /// <value>A bitmap object that was associated with the examined file.</value>
        public Bitmap Image
        {
            get
            {
                if (this.image == null && this.bitmapTrials < totalTrials)
                {
                    try
                    {
                        this.image = System.Drawing.Image.FromStream(this.BinaryStream, false, false) as Bitmap;
                    }
                    catch
                    {
                        this.image = null;
                    }
                    finally
                    {
                        this.bitmapTrials++;
                    }
                }

                return this.image;
            }
        }

        /// <summary>
        /// Gets the filename.
        /// </summary>
        /// <value>A FilenameBuilder instance, which represents associated path with the examined file.</value>
        public FilenameBuilder Filename
        {
            get
            {
                return this.filename;
            }
        }

        /// <summary>
        /// Gets or sets the total trials count.
        /// </summary>
        /// <value>
        /// The total count between <c> 1 </c> and <c> 10 </c> of the trials that are allowed to load the examined file.
        /// </value>
        /// <remarks>
        /// The analysis should not throw an exception
        /// if it doesn't for example have any access to the file in filesystem so sometimes it may be useful to modify
        /// this parameter for a short period of time.
        /// </remarks>
        /// <example>
        ///     <code>
        ///         ExaminedFile.TotalTrials = 8;
        ///         //proceed the searching process here.
        ///         //then restore defaults.
        ///         ExaminedFile.TotalTrials = 1;
        ///     </code>
        /// </example>
        public static int TotalTrials
        {
            get
            {
                return totalTrials;
            }

            set
            {
                // The parameter must be between 1 and 10.
                totalTrials = Math.Min(Math.Max(value, 1), 10);
            }
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Disposes all resources associated with this ExaminedFile instance.
        /// </summary>
        public void Dispose()
        {
            this.fileStreamTrials = 0;
            this.bitmapTrials = 0;

            if (this.binaryStream != null)
            {
                this.binaryStream.Close();
            }

            this.binaryStream = null;

            if (this.image != null)
            {
                this.image.Dispose();
                this.image = null;
            }
        }

        #endregion
    }
}
