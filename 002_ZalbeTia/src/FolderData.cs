/*
 * A folder's cached meta-data comes from one of two paths. The path-and-patterns constructor reads
 * the disk and marks the data modified. The parameterless constructor followed by ReadXml loads it
 * from the cache and marks it unmodified. WriteXml emits Path, Patterns, LastWriteTime, Files and
 * SubFolders in that order, and ReadXml expects exactly that order, so the two must change
 * together. Each list is written by WriteList and read by ReadList as a named element with one
 * child element per string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ZalbeTia
{
    /// <summary>
    /// Meta-data of one folder: its files matching the patterns, its sub-folders and the folder's
    /// write time when they were read. Written to and read from XML by the folder caches (the
    /// caller writes the enclosing element).
    /// </summary>
    public class FolderData : IXmlSerializable
    {
        private string path;
        private string[] patterns;
        private DateTime lastSavedWriteTime;
        private FileDetailsCollection files = new FileDetailsCollection();
        private List<string> subFolders = new List<string>();
        private bool modified;

        public FolderData()
        {
        }

        /// <summary>
        /// Reads the folder from disk.
        /// </summary>
        public FolderData(string path, string[] patterns)
        {
            this.path = path;
            this.patterns = patterns;

            DirectoryInfo info = new DirectoryInfo(path);
            lastSavedWriteTime = info.LastWriteTime;
            // Only the sub-folder listing below is guarded; this call is not wrapped.
            files.AddRange(Dranefen.General.Files.ListFilesRaw(path, patterns, SearchOption.TopDirectoryOnly));
            try
            {
                string[] folders = Directory.GetDirectories(path);
                // Sorted case-insensitively in the current culture, so "b", "A", "c" becomes "A",
                // "b", "c".
                Array.Sort(folders, StringComparer.CurrentCultureIgnoreCase);
                subFolders.AddRange(folders);
            }
            catch (UnauthorizedAccessException)
            {
            }
            // Data just read from disk is not in the cache file yet.
            modified = true;
        }

        public string Path
        {
            get { return path; }
        }

        public string[] Patterns
        {
            get { return patterns; }
        }

        public DirectoryInfo Info
        {
            // A new DirectoryInfo is made on each call, so it describes the folder as it is at
            // that moment.
            get { return new DirectoryInfo(path); }
        }

        public FileDetailsCollection Files
        {
            get { return files; }
        }

        public List<string> SubFolders
        {
            get { return subFolders; }
        }

        /// <summary>
        /// Number of files matching the patterns.
        /// </summary>
        public int PicturesCount
        {
            get { return files.Count; }
        }

        /// <summary>
        /// Up to three of the files, picked at random (for folder previews).
        /// </summary>
        public string[] RandomItems
        {
            get
            {
                // Removal works on a copy, so Files stays intact. With 5 files, two random
                // removals leave 3 in their original order; 3 or fewer files come back whole.
                List<string> items = new List<string>(files);
                Random random = new Random();
                while (items.Count > 3)
                    items.RemoveAt(random.Next(items.Count));
                return items.ToArray();
            }
        }

        /// <summary>
        /// The folder's last write time when its content was read.
        /// </summary>
        public DateTime LastSavedWriteTime
        {
            get { return lastSavedWriteTime; }
        }

        /// <summary>
        /// True while the data differs from what the cache holds on disk.
        /// </summary>
        public virtual bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }

        #region IXmlSerializable Members

        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        public virtual void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            path = reader.ReadElementString("Path");
            patterns = ReadList(reader, "Patterns", "Pattern").ToArray();
            // Stored as ticks in the invariant culture, so the value round-trips exactly; the
            // DateTime's Kind is not kept.
            lastSavedWriteTime = new DateTime(long.Parse(reader.ReadElementString("LastWriteTime"), CultureInfo.InvariantCulture));
            files = new FileDetailsCollection();
            files.AddRange(ReadList(reader, "Files", "File"));
            subFolders = ReadList(reader, "SubFolders", "Folder");
            // Data just loaded matches what the cache holds.
            modified = false;
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString("Path", path);
            WriteList(writer, "Patterns", "Pattern", patterns);
            writer.WriteElementString("LastWriteTime", lastSavedWriteTime.Ticks.ToString(CultureInfo.InvariantCulture));
            WriteList(writer, "Files", "File", files);
            WriteList(writer, "SubFolders", "Folder", subFolders);
        }

        private static void WriteList(XmlWriter writer, string name, string itemName, IEnumerable<string> items)
        {
            writer.WriteStartElement(name);
            foreach (string item in items)
                writer.WriteElementString(itemName, item);
            writer.WriteEndElement();
        }

        private static List<string> ReadList(XmlReader reader, string name, string itemName)
        {
            List<string> list = new List<string>();
            reader.MoveToContent();
            // An empty element such as <Files/> has no end tag, so ReadStartElement alone consumes
            // it, and calling ReadEndElement would fail.
            if (reader.IsEmptyElement)
            {
                reader.ReadStartElement(name);
                return list;
            }
            reader.ReadStartElement(name);
            // Reads child elements until the end tag. Each child must be named itemName, or
            // ReadElementString throws.
            while (reader.MoveToContent() == XmlNodeType.Element)
                list.Add(reader.ReadElementString(itemName));
            reader.ReadEndElement();
            return list;
        }

        #endregion
    }
}
