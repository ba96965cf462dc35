using System;

namespace Dranefen.General
{
    /// <summary>
    /// Holds the date and time of a file's creation, last modification and last accessed times.
    /// </summary>
    public class FileDateTime
    {
        public DateTime Created;
        public DateTime LastModified;
        public DateTime LastAccessed;
    }
}
