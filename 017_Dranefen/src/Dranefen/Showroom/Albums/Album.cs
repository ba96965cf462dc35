/*
 * Holds one album's title, description, dates and image paths, and draws a cached snapshot bitmap
 * of up to four of its images. The AlbumImagesList calls back through IAlbumListHolder after each
 * change to the paths, and those callbacks stamp the modification date, mark the snapshot stale
 * and raise the ImageAdded, ImageRemoved or Cleared events. The Snapshot getter redraws the bitmap
 * only when it is stale. The Title and Description setters raise Changed only when the value
 * really differs. ReadXml and WriteXml store the fields as child elements in a fixed order,
 * followed by one element per image path.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using SearchPlugin.Models;

namespace Dranefen.Showroom.Albums
{
    /// <summary>
    /// Represents an image album.
    /// </summary>
    [Serializable]
    [XmlRootAttribute("album", Namespace = "", IsNullable = false)]
    public sealed partial class Album : IAlbumListHolder, IXmlSerializable
    {
        /// <summary>
        /// The owning list. The public constructor adds the album to it, and SetAlbumsList moves
        /// the album between lists. It stays null after the parameterless constructor until
        /// SetAlbumsList runs, and AlbumsManager and Index read through it.
        /// </summary>
        private AlbumsList albumsList;

        private AlbumImagesList imagesList;
        /// <summary>
        /// Pixel size of the bitmap that UpdateSnapshot draws. Changing it does not clear
        /// snapshotIsValid, so a new size shows only after the next list change.
        /// </summary>
        private Size snapshotSize = new Size(512, 512);

        private DateTime dateCreated;
        private DateTime dateModified;
        private string title;
        private string description;

        /// <summary>
        /// Cleared by every list callback through OnListChanged and set by UpdateSnapshot. While it
        /// is true, Snapshot returns the cached bitmap without redrawing.
        /// </summary>
        private bool snapshotIsValid;
        private Bitmap snapshot;

        #region Events
        internal event EventHandler<ImagePathEventArgs> ImageAdded, ImageRemoved;
        internal event EventHandler Cleared, Changed;
        #endregion

        #region Constructors
        public Album() { imagesList = new AlbumImagesList(this); }

        /// <summary>
        /// Registers the album in the given list and stamps both dates with the local time now.
        /// </summary>
        public Album(AlbumsList albumsList)
            : this()
        {
            this.albumsList = albumsList;
            albumsList.Add(this);

            dateCreated = DateTime.Now;
            dateModified = DateTime.Now;
        }
        #endregion

        #region Properties
        public Bitmap Snapshot
        {
            get
            {
                if (!snapshotIsValid)
                    UpdateSnapshot();

                return snapshot;
            }
        }

        public AlbumsManager AlbumsManager { get { return albumsList.AlbumsManager; } }
        public AlbumImagesList Images { get { return imagesList; } }
        public DateTime DateCreated { get { return dateCreated; } }
        public DateTime DateModified { get { return dateModified; } }
        public bool SnapshotUpdated { get { return snapshotIsValid; } }
        /// <summary>
        /// Looked up through AlbumsManager.Albums on each call, so albumsList must already be set.
        /// </summary>
        public int Index { get { return AlbumsManager.Albums.IndexOf(this); } }
        public AlbumsList AlbumsList { get { return albumsList; } }

        public string Title
        {
            get { return title; }

            set
            {
                // String != compares by value, so assigning an equal title raises no Changed
                // event.
                if (value != title)
                {
                    title = value;
                    OnDataChanged(this, EventArgs.Empty);
                }
            }
        }

        public string Description
        {
            get { return description; }

            set
            {
                if (value != description)
                {
                    description = value;
                    OnDataChanged(this, EventArgs.Empty);
                }
            }
        }

        public Size SnapshotSize
        {
            get { return snapshotSize; }
            set { snapshotSize = value; }
        }
        #endregion Properties

        #region Internal
        /// <summary>
        /// Takes the album out of its old list, then adds it to the new one unless it is already
        /// there. AlbumsList.ReadXml adds the album before calling this, and the Contains check
        /// keeps it from being listed twice. The argument must not be null.
        /// </summary>
        internal void SetAlbumsList(AlbumsList albumsList)
        {
            if (this.albumsList != albumsList)
            {
                if (this.albumsList != null)
                    this.albumsList.Remove(this);

                if (!albumsList.Contains(this))
                    albumsList.Add(this);

                this.albumsList = albumsList;
            }
        }

        /// <summary>
        /// Draws the snapshot: the album's first images as a grid of thumbnails (at most 2 by 2) on SnapshotSize.
        /// </summary>
        private void UpdateSnapshot()
        {
            Bitmap bitmap = new Bitmap(snapshotSize.Width, snapshotSize.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Transparent);
                // Example: with 3 images, count is 3, columns is 2 and rows is 2, so on 512x512
                // each cell is 256x256 and the fourth cell stays transparent. With 1 image there
                // is one full-size cell.
                int count = Math.Min(imagesList.Count, 4);
                int columns = count > 1 ? 2 : 1;
                int rows = count > 2 ? 2 : 1;
                Size cell = new Size(snapshotSize.Width / columns, snapshotSize.Height / rows);
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        Dranefen.Thumbnails.ThumbnailData data = Dranefen.Thumbnails.ThumbnailsManager.GetThumbnail(imagesList[i], cell);
                        // read through a stream: the thumbnail's path is written Windows-style, which GDI+ can't open on Mono
                        using (Stream stream = File.OpenRead(data.ThumbnailPath))
                        using (Image thumbnail = Image.FromStream(stream))
                        {
                            // Cells fill row by row. For i=2 with 2 columns, i%2 gives column 0
                            // and i/2 gives row 1, so with 256-pixel cells the cell starts at x=0,
                            // y=256.
                            Rectangle bounds = new Rectangle((i % columns) * cell.Width, (i / columns) * cell.Height, cell.Width, cell.Height);
                            // The smaller ratio keeps the aspect ratio. A 400x200 thumbnail in a
                            // 256x256 cell scales by min(0.64, 1.28)=0.64 to 256x128, and is
                            // centered with a vertical offset of (256-128)/2=64.
                            float scale = Math.Min((float)bounds.Width / thumbnail.Width, (float)bounds.Height / thumbnail.Height);
                            int width = (int)(thumbnail.Width * scale), height = (int)(thumbnail.Height * scale);
                            g.DrawImage(thumbnail, bounds.X + (bounds.Width - width) / 2, bounds.Y + (bounds.Height - height) / 2, width, height);
                        }
                    }
                    catch (Exception)
                    {
                        // an image that can't be read leaves its cell empty
                    }
                }
            }

            // The previous bitmap is disposed only after the new one has been fully drawn.
            if (snapshot != null)
                snapshot.Dispose();
            snapshot = bitmap;
            snapshotIsValid = true;
        }

        private void OnDataChanged(object sender, EventArgs e)
        {
            if (Changed != null)
                Changed(sender, e);
        }

        void IAlbumListHolder.OnClear()
        {
            ((IAlbumListHolder)this).OnListChanged();

            if (Cleared != null)
                Cleared(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shared by all list callbacks. It stamps dateModified and forces a redraw on the next
        /// Snapshot read, but it does not raise Changed.
        /// </summary>
        void IAlbumListHolder.OnListChanged()
        {
            dateModified = DateTime.Now;
            snapshotIsValid = false;
        }

        void IAlbumListHolder.OnImageAdded(string imagePath)
        {
            ((IAlbumListHolder)this).OnListChanged();

            if (ImageAdded != null)
                ImageAdded(this, new ImagePathEventArgs(imagePath));
        }

        void IAlbumListHolder.OnImageRemoved(string imagePath)
        {
            ((IAlbumListHolder)this).OnListChanged();

            if (ImageRemoved != null)
                ImageRemoved(this, new ImagePathEventArgs(imagePath));
        }
        #endregion Internal

        #region Implementation of IXmlSerializable

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The first Read steps from the album's start element into its children. The four fields
        /// must appear in the order WriteXml writes them, with element names from the same
        /// TextHelpers calls.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            reader.Read();

            title = reader.ReadElementString(TextHelpers.DecodeBase64Text("dABpAHQAbABlAA=="));
            description = reader.ReadElementString(TextHelpers.DecodeBase64Text("ZABlAHMAYwByAGkAcAB0AGkAbwBuAA=="));
            dateCreated = DateTime.Parse(reader.ReadElementString(TextHelpers.DecodeBase64Text("ZABhAHQAZQBjAHIAZQBhAHQAZQBkAA==")));
            dateModified = DateTime.Parse(reader.ReadElementString(TextHelpers.DecodeBase64Text("ZABhAHQAZQBtAG8AZABpAGYAaQBlAGQA")));
            // Each image added marks the album modified now; the loaded date is put back after them.
            DateTime loadedModified = dateModified;
            // Replaces any existing images. Each Add here calls back into this album, which is why
            // dateModified is saved before the loop and restored after it.
            imagesList = new AlbumImagesList(this);
            // Every element up to the album's end element is taken as an image path, whatever its
            // name.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                string path = reader.ReadElementString();
                imagesList.Add(path);
            }
            dateModified = loadedModified;
        }

        /// <summary>
        /// XmlSerializer writes the root element from the XmlRoot attribute, so this writes only
        /// the children. The dates are written with ToString and read back with DateTime.Parse in
        /// ReadXml.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteElementString(TextHelpers.DecodeBase64Text("dABpAHQAbABlAA=="), title);
            writer.WriteElementString(TextHelpers.DecodeBase64Text("ZABlAHMAYwByAGkAcAB0AGkAbwBuAA=="), description);
            writer.WriteElementString(TextHelpers.DecodeBase64Text("ZABhAHQAZQBjAHIAZQBhAHQAZQBkAA=="), dateCreated.ToString());
            writer.WriteElementString(TextHelpers.DecodeBase64Text("ZABhAHQAZQBtAG8AZABpAGYAaQBlAGQA"), dateModified.ToString());
            foreach (string path in imagesList)
                writer.WriteElementString(TextHelpers.DecodeBase64Text("aQBtAGEAZwBlAHAAYQB0AGgA"), path);
        } // WriteXml()

        #endregion
    }
}
