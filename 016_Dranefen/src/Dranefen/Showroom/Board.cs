/*
 * Keeps one showroom board: a set of thumbnails laid out page by page (a "level" is one page of
 * Rows × Columns thumbnails), plus background and title bitmaps that are turned into Direct3D 9
 * textures by encoding them to PNG in memory. Grid size comes from the board size in the owning
 * BoardCollection, the ThumbsArea padding and the thumbnail size plus spacing. The current level
 * is always clamped by SetThumbnailsLevel, which reports changes to the ShowroomBase and can
 * reposition the thumbnails. Selection, focus, device and scene access all go through the
 * ShowroomBase passed to the constructor. GetState writes a list of strings in a fixed order that
 * SetState reads back.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Imaging;
using Dranefen.General;
using SlimDX;
using SlimDX.Direct3D9;
using Cameras;
using Commands;
using Bindings;

namespace Dranefen.Showroom
{
    public sealed class Board : Item, IDisposable
    {
        /// <summary>
        /// Created in the constructor with this board as its owner, so it is never null while the
        /// board lives.
        /// </summary>
        private ThumbnailCollection thumbnails;
        private Bitmap backgroundImage;
        private Bitmap textImage;
        private Texture backgroundTexture;
        /// <summary>
        /// Built from backgroundImage by DisposeBackgroundTempTexture and swapped under no lock.
        /// </summary>
        private Texture tempBackgroundTexture;
        /// <summary>
        /// Set back to 0 whenever BackgroundImage is assigned.
        /// </summary>
        public short BackgroundAlpha;
        private Texture textTexture;
        private ShowroomBase showroom;
        private PositioningTypes positioningType;
        /// <summary>
        /// Index of the page of thumbnails now shown; -1 is used only briefly to force a change in
        /// SetThumbnailsLevel.
        /// </summary>
        private int thumbnailsLevel;
        private object identifier;
        private ItemTypes type = ItemTypes.Board;
        private int backgroundFadeInterval = 20;
        private Color color = Color.DarkGray;
        private float thumbnailWidth = 1.4f;
        private float thumbnailHeight = 1.4f;
        private float thumbnailDepth = 0.05f;
        private float xSpacing = 0.1f;
        private float ySpacing = 0.1f;
        private float zSpacing = 0.1f;
        private byte thumbnailsRows = 1;
        private byte thumbnailsColumns = 1;
        /// <summary>
        /// Fractions of the board size kept free around the thumbnails: left 0.05, top 0.18, right
        /// 0.05, bottom 0.05.
        /// </summary>
        private ThumbnailsPadding thumbsArea = new ThumbnailsPadding(0.05f, 0.18f, 0.05f, 0.05f);
        public string Title = String.Empty;
        public string Subtitle = String.Empty;
        public Size ThumbnailsArea = new Size(9, 7);

        public Board(ShowroomBase showroom)
        {
            this.showroom = showroom;

            this.thumbnails = new ThumbnailCollection(this);
        }

        public int BackgroundFadeInterval
        {
            get { return this.backgroundFadeInterval; }
            set { this.backgroundFadeInterval = value; }
        }

        public override Color Color
        {
            get { return this.color; }
            set { this.color = value; }
        }

        public ShowroomBase Showroom
        {
            get { return this.showroom; }
        }

        public Device Device
        {
            get { return this.Showroom.Device; }
        }

        internal Room GetScene()
        {
            return this.Showroom.Scene.GetCurrentRoom();
        }

        public BoardCollection BoardCollection
        {
            get { return this.Showroom.Boards; }
        }

        public override ItemTypes Type
        {
            get { return this.type; }
        }

        /// <summary>
        /// Position of this board in the showroom's BoardCollection, found by IndexOf on each read.
        /// </summary>
        public override int Index
        {
            get { return this.BoardCollection.IndexOf(this); }
        }

        public Bitmap BackgroundImage
        {
            get { return this.backgroundImage; }
            set
            {
                // Called before the field changes, so it works from the bitmap stored until now.
                this.DisposeBackgroundTempTexture();
                this.backgroundImage = value;
                this.BackgroundAlpha = 0;
            }
        }

        public Bitmap TextImage
        {
            get { return this.textImage; }
            set { this.textImage = value; }
        }

        public ThumbnailCollection Thumbnails
        {
            get { return this.thumbnails; }
        }

        public byte Rows
        {
            get { return this.thumbnailsRows; }
            set
            {
                // Setting the level to -1 first makes the call below always count as a change, so
                // the level event fires and the thumbnails are repositioned even when the level
                // stays 0.
                this.thumbnailsRows = value;
                this.thumbnailsLevel = -1;
                this.SetThumbnailsLevel(0);
            }
        }

        public byte Columns
        {
            get { return this.thumbnailsColumns; }
            set
            {
                this.thumbnailsColumns = value;
                this.thumbnailsLevel = -1;
                this.SetThumbnailsLevel(0);
            }
        }

        public bool Focused
        {
            // The casts to Object make this a reference comparison; with no collection the board
            // is never focused.
            get { return (this.BoardCollection != null ? (Object)this == (Object)this.BoardCollection.FocusedBoard : false); }
        }

        public ThumbnailsPadding ThumbsArea
        {
            get { return this.thumbsArea; }
            set { this.thumbsArea = value; }
        }

        public object Identifier
        {
            get { return this.identifier; }
            set { this.identifier = value; }
        }

        public float ThumbnailWidth
        {
            get { return this.thumbnailWidth; }
            set { this.thumbnailWidth = value; }
        }

        public float ThumbnailHeight
        {
            get { return this.thumbnailHeight; }
            set { this.thumbnailHeight = value; }
        }

        public float ThumbnailDepth
        {
            get { return this.thumbnailDepth; }
            set { this.thumbnailDepth = value; }
        }

        public float XSpacing
        {
            get { return this.xSpacing; }
            set { this.xSpacing = value; }
        }

        public float YSpacing
        {
            get { return this.ySpacing; }
            set { this.ySpacing = value; }
        }

        public float ZSpacing
        {
            get { return this.zSpacing; }
            set { this.zSpacing = value; }
        }

        public bool InBoardCollection
        {
            get { return this.BoardCollection.Contains(this); }
        }

        public int ThumbnailsLevel
        {
            get { return this.thumbnailsLevel; }
        }

        public int MaxThumbnailsLevel
        {
            // Float division then truncation gives the last page index: 10 thumbnails on a 3 × 3
            // grid give (10 - 1) / 9 = 1, so levels 0 and 1; with no thumbnails (-1) / 9 truncates
            // to 0.
            get { return (int)((float)(this.Thumbnails.Count - 1) / (this.Columns * this.Rows)); }
        }

        public Texture BackgroundTexture
        {
            get { return this.backgroundTexture; }
        }

        public Texture TempBackgroundTexture
        {
            get { return this.tempBackgroundTexture; }
        }

        public Texture TextTexture
        {
            get { return this.textTexture; }
        }

        public PositioningTypes PositioningType
        {
            get { return this.positioningType; }
            set
            {
                // Assigning the same value does nothing; a new type recomputes the grid and
                // repositions the thumbnails.
                if (this.positioningType != value)
                {
                    this.positioningType = value;
                    this.AutoRowsColumns();
                    this.Thumbnails.Reposition();
                }
            }
        }

        public void NextThumbnailLevel()
        {
            this.SetThumbnailsLevel(this.ThumbnailsLevel + 1);
        }

        public void PreviousThumbnailLevel()
        {
            this.SetThumbnailsLevel(this.ThumbnailsLevel - 1);
        }

        public void SetThumbnailsLevel(int level)
        {
            this.SetThumbnailsLevel(level, true);
        }

        /// <summary>
        /// Clamps level to 0..MaxThumbnailsLevel, so Next and Previous at either end leave the
        /// level as it is. The event and the optional reposition run only when the stored level
        /// actually changes.
        /// </summary>
        public void SetThumbnailsLevel(int level, bool reposition)
        {
            if (level < 0) level = 0;
            else if (level > this.MaxThumbnailsLevel) level = this.MaxThumbnailsLevel;

            bool changed = (this.thumbnailsLevel != level);

            this.thumbnailsLevel = level;

            if (changed)
            {
                this.Showroom.OnThumbnailsLevelChanged(this, new BoardEventArgs(this));

                if (reposition) this.Thumbnails.Reposition(true);
            }
        }

        /// <summary>
        /// Fits as many whole thumbnail cells as the padded board area holds. Example: BoardWidth
        /// 10 with left and right padding 0.05 leaves 9, and 9 / (1.4 + 0.1) = 6 columns;
        /// BoardHeight 7 with top plus bottom 0.23 leaves 5.39, and 5.39 / 1.5 = 3.59, truncated to
        /// 3 rows.
        /// </summary>
        public void AutoRowsColumns()
        {
            int count = this.Rows * this.Columns;
            float width = (1f - (this.ThumbsArea.Left + this.ThumbsArea.Right)) * this.BoardCollection.BoardWidth;
            float height = (1f - this.ThumbsArea.Vertical) * this.BoardCollection.BoardHeight;
            SizeF s = new SizeF((float)width, height);

            float mra = s.Width / (this.thumbnailWidth + this.xSpacing);
            float mri = s.Height / (this.thumbnailHeight + this.ySpacing);

            // At least one row and one column, even when a single thumbnail does not fit.
            if (mri < 1) mri = 1;
            if (mra < 1) mra = 1;
            // Writes the fields, not Rows and Columns, so the setters' level reset and reposition
            // do not run here.
            this.thumbnailsColumns = (byte)mra;
            this.thumbnailsRows = (byte)mri;

            int l = thumbnailsLevel;
            // Re-clamps the current level to the new MaxThumbnailsLevel without repositioning;
            // callers such as the PositioningType setter reposition afterwards.
            this.SetThumbnailsLevel(l, false);

            // Raised only when the number of thumbnails per level differs from before, e.g. 6 × 3
            // = 18 against an earlier 9.
            if (this.Rows * this.Columns != count)
                this.Showroom.OnThumbnailsInLevelCountChanged(this, new BoardEventArgs(this));
        }

        /// <summary>
        /// For every non-null thumbnail, asks each item selector slot of the scene context to
        /// update its selection for that thumbnail.
        /// </summary>
        public void ClearThumbnailsAnimation()
        {
            for (int i = 0; i < this.Thumbnails.Count; i++)
            {
                Thumbnail t = this.Thumbnails[i];
                if (t != null)
                {
                    for (int j = 0; j < this.BoardCollection.GetSceneContext().Slots.Count; j++)
                    {
                        ItemSelector selector = this.BoardCollection.GetSceneContext().Slots.GetSlot(j);
                        selector.UpdateSelection(t);
                    }
                }
            }
        }

        public void SelectThumbnailsInRectangle(Rectangle screenRectangle, bool notOperation)
        {
            this.SetSelectionInRectangle(screenRectangle, true, notOperation);
        }
        public void DeselectThumbnailsInRectangle(Rectangle screenRectangle)
        {
            this.SetSelectionInRectangle(screenRectangle, false, false);
        }
        /// <summary>
        /// Only thumbnails with Alpha above 0 that lie inside the screen rectangle are touched.
        /// notOperation toggles each one; otherwise notSelected true selects and false deselects.
        /// </summary>
        private void SetSelectionInRectangle(Rectangle screenRectangle, bool notSelected, bool notOperation)
        {
            if (this.Thumbnails != null)
            {
                for (int i = 0; i < this.Thumbnails.Count; i++)
                {
                    Thumbnail t = this.Thumbnails[i];

                    if (t.Alpha > 0 && t.InScreenRectangle(screenRectangle))
                    {
                        if (notOperation)
                        {
                            if (t.Selected)
                                t.Deselect();
                                
                            else
                                t.Select();
                        }

                        else if (notSelected)
                            t.Select();

                        else
                            t.Deselect();
                    }
                }
            }
        }

        /// <summary>
        /// With no background bitmap the temporary texture is released and set to null. Otherwise a
        /// new texture without alpha is built from the bitmap and replaces the old one only after
        /// creation succeeds; any exception is swallowed, leaving the previous texture in place.
        /// </summary>
        private void DisposeBackgroundTempTexture()
        {
            if (this.backgroundImage == null)
            {
                Memory.DisposeObject(this.tempBackgroundTexture);
                this.tempBackgroundTexture = null;
            }

            else
            {
                try
                {
                    MemoryStream m = new MemoryStream();

                    this.backgroundImage.Save(m, ImageFormat.Png);
                    m.Position = 0;

                    ShowroomBase s = this.Showroom;
                    Device d;
                    if ((d = s.Device) != null)
                    {
                        // Width and height 0 take the size from the PNG stream; one mip level,
                        // managed pool, no filtering and no color key.
                        Texture t = Texture.FromStream(this.Device, m, 0, 0,
                            1, Usage.None, Format.R8G8B8, Pool.Managed, Filter.None, Filter.None, 0);
                        Memory.DisposeObject(this.tempBackgroundTexture);
                        this.tempBackgroundTexture = t;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Converts TextImage at once into the title texture, by way of an in-memory PNG, so the
        /// caller may dispose the image right after. The old texture is released; with no image
        /// or no device the board has no title texture.
        /// </summary>
        public void UpdateTextTexture()
        {
            // Built before taking the lock, so the lock is held only while the textures are
            // swapped.
            Texture texture = null;
            if (this.textImage != null && this.Device != null)
            {
                using (MemoryStream m = new MemoryStream())
                {
                    this.textImage.Save(m, ImageFormat.Png);
                    m.Position = 0;
                    texture = Texture.FromStream(this.Device, m, 0, 0,
                        1, Usage.None, Format.A8R8G8B8, Pool.Managed, Filter.None, Filter.None, 0);
                }
            }

            // DrawBoard reads the title texture under the same lock.
            lock (this.Showroom.cacheLock)
            {
                Memory.DisposeObject(this.textTexture);
                this.textTexture = texture;
            }

            // Asks the showroom to redraw so the new title texture is shown.
            this.Showroom.UpdateScene();
        }

        /// <summary>
        /// Selected is set each time, but the showroom list, the selection event and the redraw
        /// happen only when the board was not yet in SelectedBoards. The event is raised only while
        /// positionEnabled is true on the collection.
        /// </summary>
        public void Select()
        {
            Board board = this;

            this.Selected = true;

            if (!this.Showroom.SelectedBoards.IsBoardInList(ref board))
            {
                this.Showroom.SelectedBoards.Add(ref board);

                if (this.BoardCollection.positionEnabled) this.Showroom.OnBoardsSelectionChanged(this, EventArgs.Empty);
                this.Showroom.UpdateScene();
            }
        }

        /// <summary>
        /// Mirror of Select: the list removal, event and redraw happen only when the board was in
        /// SelectedBoards.
        /// </summary>
        public void Deselect()
        {
            Board board = this;

            this.Selected = false;

            if (this.Showroom.SelectedBoards.IsBoardInList(ref board))
            {
                this.Showroom.SelectedBoards.Remove(ref board);

                if (this.BoardCollection.positionEnabled) this.Showroom.OnBoardsSelectionChanged(this, EventArgs.Empty);
                this.Showroom.UpdateScene();
            }
        }

        public void Focus()
        {
            // Skips the collection call when this board already holds the focus.
            if (!this.Focused) this.BoardCollection.Focus(this);
        }

        /// <summary>
        /// Reads entries in the order GetState writes them: thumbnail width, height, depth, level,
        /// X, Y and Z spacing, then the focus flag. Fewer than eight entries or text that does not
        /// parse throws, leaving the properties set so far changed; null changes nothing.
        /// </summary>
        public void SetState(List<string> parameters)
        {
            if (parameters == null)
                return;

            int pi = 0;

            this.ThumbnailWidth = Single.Parse(parameters[pi++]);
            this.ThumbnailHeight = Single.Parse(parameters[pi++]);
            this.ThumbnailDepth = Single.Parse(parameters[pi++]);

            // Rows and columns come from the new sizes and the spacing already on the board, since
            // the spacing entries are read later. This must run before the level is set so the
            // level is clamped against the new grid.
            this.AutoRowsColumns();

            this.SetThumbnailsLevel(int.Parse(parameters[pi++]), false);

            this.XSpacing = Single.Parse(parameters[pi++]);
            this.YSpacing = Single.Parse(parameters[pi++]);
            this.ZSpacing = Single.Parse(parameters[pi++]);

            if (Boolean.Parse(parameters[pi++]))
                this.Focus();

            // One reposition at the end covers the level and spacing just set, since
            // SetThumbnailsLevel was told not to reposition.
            this.Thumbnails.Reposition();
        }

        /// <summary>
        /// Numbers are written with ToString and read back with Single.Parse, both using the
        /// current culture, so a saved state parses back in the same culture.
        /// </summary>
        public List<string> GetState()
        {
            List<string> list = new List<string>();

            list.Add(this.ThumbnailWidth.ToString());
            list.Add(this.ThumbnailHeight.ToString());
            list.Add(this.ThumbnailDepth.ToString());
            list.Add(this.ThumbnailsLevel.ToString());
            list.Add(this.XSpacing.ToString());
            list.Add(this.YSpacing.ToString());
            list.Add(this.ZSpacing.ToString());
            list.Add(this.Focused.ToString());

            // A fixed ninth entry closes the list; SetState reads only the first eight.
            list.Add(Utilities.FromBase64Unicode("ZQBuAGQAbwBmAHAAYQByAGEAbQBlAHQAZQByAHMA"));

            return list;
        }

        /// <summary>
        /// Releases the thumbnails, both bitmaps and all three textures through
        /// Memory.DisposeObject.
        /// </summary>
        public void Dispose()
        {
            Memory.DisposeObject(this.thumbnails);
            Memory.DisposeObject(this.tempBackgroundTexture);
            Memory.DisposeObject(this.backgroundImage);
            Memory.DisposeObject(this.textImage);
            Memory.DisposeObject(this.backgroundTexture);
            Memory.DisposeObject(this.textTexture);
        }

        /// <summary>
        /// Padding given as fractions of the board size, each side kept within 0..1.
        /// </summary>
        public class ThumbnailsPadding
        {
            float top;
            float bottom;
            float left;
            float right;
            SizeF size;

            static public readonly ThumbnailsPadding Empty;

            public ThumbnailsPadding()
            {
                this.All = 0;
            }
            public ThumbnailsPadding(float all)
            {
                this.All = all;
            }
            public ThumbnailsPadding(float left, float top, float right, float bottom)
            {
                this.Left = left;
                this.Top = top;
                this.Right = right;
                this.Bottom = bottom;
            }

            public float All
            {
                get
                {
                    // Returns the common value when all four sides are equal, and -1 when they
                    // differ.
                    if (this.top == this.bottom && this.left == this.right && this.left == this.top)
                        return this.top;

                    else return -1;
                }
                set
                {
                    // A value outside 0..1 is ignored and the sides keep their values; Size is
                    // recomputed either way. The same rule holds for each single side below.
                    if (value >= 0 && value <= 1)
                        this.top = this.bottom = this.left = this.right = value;

                    this.UpdateSize();
                }
            }
            public float Bottom
            {
                get { return this.bottom; }
                set
                {
                    if (value >= 0 && value <= 1)
                        this.bottom = value;

                    this.UpdateSize();
                }
            }
            public float Horizontal
            {
                get { return this.left + this.right; }
            }
            public float Left
            {
                get { return this.left; }
                set
                {
                    if (value >= 0 && value <= 1)
                        this.left = value;

                    this.UpdateSize();
                }
            }
            public float Right
            {
                get { return this.right; }
                set
                {
                    if (value >= 0 && value <= 1)
                        this.right = value;

                    this.UpdateSize();
                }
            }
            /// <summary>
            /// Width is Left + Right and height is Top + Bottom, recomputed by every setter.
            /// </summary>
            public SizeF Size
            {
                get { return this.size; }
            }
            public float Top
            {
                get { return this.top; }
                set
                {
                    if (value >= 0 && value <= 1)
                        this.top = value;

                    this.UpdateSize();
                }
            }
            public float Vertical
            {
                get { return this.top + this.bottom; }
            }

            private void UpdateSize()
            {
                this.size = new SizeF(this.Horizontal, this.Vertical);
            }

            public override string ToString()
            {
                // Formats the four sides in the order left, top, right, bottom.
                return String.Format(Utilities.FromBase64Unicode("VABoAHUAbQBiAG4AYQBpAGwAcwBQAGEAZABkAGkAbgBnADoAIABMAGUAZgB0ADoAIAB7ADAAfQAsACAAVABvAHAAOgB7ADEAfQAsACAAUgBpAGcAaAB0ADoAewAyAH0ALAAgAEIAbwB0AHQAbwBtADoAewAzAH0A"),
                    this.left, this.top, this.right, this.bottom);
            }
        }

        /// <summary>
        /// Chosen layout for the thumbnails; setting it through PositioningType recomputes the grid
        /// and repositions them.
        /// </summary>
        public enum PositioningTypes
        {
            Board,
            Circle,
            Cards
        }
    }
}
