/*
 * Holds an ordered collection of Album objects plus a view scale factor, with XML persistence.
 * Add, Remove and Clear change only this collection and leave each album's own back reference
 * alone. Album's constructor and SetAlbumsList keep that reference in step. ReadXml builds albums
 * with an XmlSerializer for Album and attaches each one to this list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Dranefen.Showroom.Albums
{
    /// <summary>
    /// Represents the list of albums.
    /// </summary>
    [Serializable]
    public sealed class AlbumsList : IEnumerable<Album>, IUpdatableAlbumsList, IXmlSerializable
    {
        private AlbumsManager albumsManager;
        private List<Album> list;

        /// <summary>
        /// Persisted as the first child element, ahead of the albums.
        /// </summary>
        public float ViewScaleFactor = 1.0f;

        public AlbumsList() { list = new List<Album>(); }

        public AlbumsList(AlbumsManager albumsManager) : this() { this.albumsManager = albumsManager; }

        public Album this[int index] { get { return list[index]; } }

        public int Count { get { return list.Count; } }

        public AlbumsManager AlbumsManager { get { return albumsManager; } }

        public void Add(Album album) { list.Add(album); }

        public void Remove(Album album) { list.Remove(album); }

        public void Clear() { list.Clear(); }

        public int IndexOf(Album album) { return list.IndexOf(album); }

        public bool Contains(Album album) { return list.Contains(album); }

        public bool ContainsAlbumWithTitle(string title)
        {
            return ContainsAlbumWithTitle(title, false);
        }

        /// <summary>
        /// Compares titles ordinally, and ignoreCase switches to OrdinalIgnoreCase, so culture
        /// rules never apply. An empty list returns false.
        /// </summary>
        public bool ContainsAlbumWithTitle(string title, bool ignoreCase)
        {
            foreach (Album album in list)
            {
                if (String.Equals(album.Title, title, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Shares the other list's inner List rather than copying it, and leaves the albums' back
        /// references unchanged.
        /// </summary>
        public void UpdateList(AlbumsList list) { this.list = list.list; }

        #region Implementation of IXmlSerializable

        public System.Xml.Schema.XmlSchema GetSchema() { return null; }

        /// <summary>
        /// The first Read steps past the list's start element. float.Parse uses the current
        /// culture, which matches the ToString in WriteXml.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.Read();

            ViewScaleFactor = float.Parse(reader.ReadElementString("viewscalefactor"));

            list = new List<Album>();
            Type albumType = typeof(Album);
            XmlSerializer albumSerializer = new XmlSerializer(albumType);
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                Album album = (Album)albumSerializer.Deserialize(reader);
                list.Add(album);
                // The album is already in the list at this point, so SetAlbumsList only sets the
                // album's back reference.
                album.SetAlbumsList(this);
                // Advances one node past each deserialized album before the loop checks for the
                // list's end element.
                reader.Read();
            }
        }

        /// <summary>
        /// Writes the scale factor, then one album element per album in list order, which is the
        /// order ReadXml expects.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString(TextHelpers.DecodeBase64Text("dgBpAGUAdwBzAGMAYQBsAGUAZgBhAGMAdABvAHIA"), ViewScaleFactor.ToString());

            Type albumType = typeof(Album);
            XmlSerializer albumSerializer = new XmlSerializer(albumType);
            foreach (Album album in list)
                albumSerializer.Serialize(writer, album);
        }

        #endregion

        #region Implementation of IEnumerable

        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }

        public IEnumerator<Album> GetEnumerator() { return list.GetEnumerator(); }

        #endregion

        #region Implementation of IUpdatableList

        /// <summary>
        /// Replaces only the manager reference. The albums and their lists are untouched.
        /// </summary>
        void IUpdatableAlbumsList.UpdateManager(AlbumsManager manager)
        {
            albumsManager = manager;
        }

        #endregion
    }
}
