using System;
using System.IO;

namespace Dranefen.General
{
    /// <remarks>
    /// The behaviors of this object is not that of a simple structure. The
    /// extension property lets you enter a value with or without the dot character
    /// available. When the <c>ToString()</c> method is called, a valid path of
    /// the filename is returned. The object is a representaion of a file path.
    /// </remarks>
    public sealed class FilenameBuilder : IReadonlyFilenameBuilder, IShortFilenameBuilder, ICloneable
    { 

        #region Fields

        private string path;
        private string title;
        private string extension;

        #endregion

        #region Construction

        /// <summary>
        /// Creates a new instance of <c>FilenameBuilder</c> wrapping
        /// up the information of a file path.
        /// </summary>
        /// <param name="fullpath">Full path to a file.</param>
        public FilenameBuilder(string fullpath)
        {
            this.path = System.IO.Path.GetDirectoryName(fullpath);
            this.title = System.IO.Path.GetFileNameWithoutExtension(fullpath);
            this.extension = System.IO.Path.GetExtension(fullpath);
            RemovePeriod(ref extension);
        }

        /// <summary>
        /// Creates a new instance of <c>FilenameBuilder</c> wrapping
        /// up the information of a file.
        /// </summary>
        /// <param name="path">File directory.</param>
        /// <param name="shortName">Short filename string.</param>
        public FilenameBuilder(string path, string shortName)
        {
            this.path = path;
            this.title = System.IO.Path.GetFileNameWithoutExtension(shortName);
            this.extension = System.IO.Path.GetExtension(shortName);
            RemovePeriod(ref extension);
        }

        /// <summary>
        /// Creates a new instance of <c>FilenameBuilder</c> wrapping
        /// up the information of a file.
        /// </summary>
        /// <param name="path">File directroy.</param>
        /// <param name="title">File name without extension.</param>
        /// <param name="extension">File extension.</param>
        public FilenameBuilder(string path, string title, string extension)
        {
            this.path = path;
            this.title = title;
            this.extension = extension;
            RemovePeriod(ref this.extension);
        }

        #endregion

        #region Properties

        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string Extension
        {
            get { return extension; }
            set 
            {
                extension = value;
                RemovePeriod(ref extension);
            }
        }

        public string ShortName
        {
            get
            {
                return String.IsNullOrEmpty(extension) ? title :
                    String.Format("{0}.{1}",
                    title, extension);
            }
            set
            {
                title = System.IO.Path.GetFileNameWithoutExtension(value);
                extension = System.IO.Path.GetExtension(value);
                RemovePeriod(ref extension);
            }
        }

        public string FullName
        {
            get
            {
                return System.IO.Path.Combine(Path, ShortName);
            }
            set
            {
                this.path = System.IO.Path.GetDirectoryName(value);
                this.title = System.IO.Path.GetFileNameWithoutExtension(value);
                this.extension = System.IO.Path.GetExtension(value);
                RemovePeriod(ref extension);
            }
        }

        #endregion

        #region ICloneable

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        public FilenameBuilder Clone()
        {
            return new FilenameBuilder(path, title, extension);
        }

        #endregion

        /// <summary>
        /// Remove the leading period in the extension if there is one.
        /// </summary>
        private void RemovePeriod(ref string extension)
        {
            if(!String.IsNullOrEmpty(extension) &&
                extension[0] == '.')
            {
                extension = extension.Remove(0, 1);
            }
        }

        #region Conversion Operators

        public static implicit operator FilenameBuilder(string fullPath)
        {
            return new FilenameBuilder(fullPath);
        }

        #region Comparers

        public static bool operator ==(FilenameBuilder file1, FilenameBuilder file2)
        {
            // If both objects are null.
            if (ReferenceEquals(file1, null) && ReferenceEquals(file2, null))
                return true;
            // If object 1 is null while object 2 is not.
            if (ReferenceEquals(file1, null))
                return false;
            // If object 2 is null while object 1 is not.
            if (ReferenceEquals(file2, null))
                return false;
            return file1.FullName == file2.FullName;
        }

        public static bool operator !=(FilenameBuilder file1, FilenameBuilder file2)
        {
            // If both objects are null.
            if (ReferenceEquals(file1, null) && ReferenceEquals(file2, null))
                return false;

            // If object 1 is null while object 2 is not.
            if (ReferenceEquals(file1, null))
                return true;

            // If object 2 is null while object 1 is not.
            if (ReferenceEquals(file2, null))
                return true;

            return file1.FullName != file2.FullName;
        }

        #endregion

        public override bool Equals(object obj)
        {
            if (obj is FilenameBuilder)
            {
                FilenameBuilder file = obj as FilenameBuilder;
                return file == this;
            }
            else
            {
                return base.Equals(obj);
            }
        }

        public override int GetHashCode()
        {
            return FullName.GetHashCode();
        }

        public override string ToString()
        {
            return FullName;
        }

        public static implicit operator string(FilenameBuilder filename)
        {
            return filename.ToString();
        }

        #endregion
    }
}
