/*
 * Keeps an album's ordered image paths and reports each change to the IAlbumListHolder given to
 * the constructor. That holder is how the Album updates its modification date, invalidates its
 * snapshot and raises its events. Each mutating method changes the inner list first and then calls
 * back, so handlers see the new contents. Duplicate paths are allowed, and ValidateList drops
 * paths whose files no longer exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Dranefen.Showroom.Albums
{
    /// <summary>
    /// Represents list of images that make up an album.
    /// </summary>
    [Serializable]
    [XmlRootAttribute("imageslist", Namespace = "", IsNullable = false)]
    public sealed class AlbumImagesList : IEnumerable<string>
    {
        private List<string> imagePathsList = new List<string>();
        private IAlbumListHolder album;

        /// <summary>
        /// Leaves album null. Every mutating method calls through album, so only a list built with
        /// a holder can be changed.
        /// </summary>
        public AlbumImagesList() { }

        public AlbumImagesList(IAlbumListHolder album) { this.album = album; }

        public string this[int index] { get { return imagePathsList[index]; } }

        public IAlbumListHolder Album { get { return album; } }

        public int Count { get { return imagePathsList.Count; } }

        public void Add(string imagePath)
        {
            imagePathsList.Add(imagePath);
            album.OnImageAdded(imagePath);
        }

        /// <summary>
        /// All paths are stored first, then one OnImageAdded call is made per path, in array order.
        /// </summary>
        public void AddRange(string[] imagesPaths)
        {
            imagePathsList.AddRange(imagesPaths);

            foreach (string imagePath in imagesPaths)
                album.OnImageAdded(imagePath);
        }

        public void Insert(int index, string imagePath)
        {
            imagePathsList.Insert(index, imagePath);
            album.OnImageAdded(imagePath);
        }

        /// <summary>
        /// Removes only the first matching path, but calls OnImageRemoved even when the path was
        /// not in the list.
        /// </summary>
        public void Remove(string imagePath)
        {
            imagePathsList.Remove(imagePath);
            album.OnImageRemoved(imagePath);
        }

        public bool Contains(string imagePath)
        {
            return imagePathsList.Contains(imagePath);
        }

        public void Clear()
        {
            imagePathsList.Clear();
            album.OnClear();
        }

        /// <summary>
        /// Each missing file goes through Remove, so the holder gets OnImageRemoved for it.
        /// Example: for [a, b, c] with b missing, b is removed at i=1, c shifts to index 1, and i--
        /// makes the loop check index 1 again.
        /// </summary>
        public void ValidateList()
        {
            for (int i = 0; i < imagePathsList.Count; i++)
            {
                string imagePath = imagePathsList[i];

                if (!File.Exists(imagePath))
                {
                    //removes the invalid string from ImagePathsList
                    Remove(imagePath);
                    i--; //decrement to cause a re-check of the item currently at this index
                    continue;
                }
            }
        }

        public int IndexOf(string imagePath)
        {
            return imagePathsList.IndexOf(imagePath);
        }

        /// <summary>
        /// Keeps the caller's List object itself, so later changes through either reference affect
        /// both. Only OnListChanged is reported, with no per-image events.
        /// </summary>
        public void UpdateList(List<string> list)
        {
            imagePathsList = list;
            album.OnListChanged();
        }

        #region IEnumerable<string> Members
        IEnumerator<string> IEnumerable<string>.GetEnumerator() { return imagePathsList.GetEnumerator(); }
        #endregion

        #region IEnumerable Members
        IEnumerator IEnumerable.GetEnumerator() { return imagePathsList.GetEnumerator(); }
        #endregion
    }
}
