using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;

namespace ZalbeTia
{
    /// <summary>
    /// Class containing all skin information.
    /// </summary>
    public sealed class SkinDataStructure
    {
        /// <summary>
        /// Dictionary holding the caching data for different base colors.
        /// </summary>
        private Dictionary<Color, ImagesStructure> cachedBaseColors = new Dictionary<Color, ImagesStructure>();

        /// <summary>
        /// Whether or not to use non-client area.
        /// </summary>
        public bool HasNCArea = true;

        /// <summary>
        /// Vertical textures wrap mode.
        /// </summary>
        public TextureWrapMode VerticalWrap = TextureWrapMode.Stretch;

        /// <summary>
        /// Horizontal textures wrap mode.
        /// </summary>
        public TextureWrapMode HorizontalWrap = TextureWrapMode.Stretch;

        /// <summary>
        /// Central texture wrap mode.
        /// </summary>
        public TextureWrapMode CenterWrap = TextureWrapMode.Stretch;

        /// <summary>
        /// XmlNode containing skin data.
        /// </summary>
        public XmlNode XmlData;

        /// <summary>
        /// XmlNode containing type data.
        /// </summary>
        public XmlNode TypeData;

        /// <summary>
        /// Bitmap containing entire skin.
        /// </summary>
        public Bitmap SkinBitmap;

        /// <summary>
        /// Image coordinates.
        /// </summary>
        public ImageCoords ImageCoords;

        /// <summary>
        /// Image filename.
        /// </summary>
        public string ImageFileName;

        /// <summary>
        /// Skin file path.
        /// </summary>
        public string SkinPath;
        
        /// <summary>
        /// Defines the time elapsed for the active image to become fully visible.
        /// </summary>
        public FadeTime ActiveTime = new FadeTime(100, 500);

        /// <summary>
        /// Defines the time elapsed for the focus image to become fully visible.
        /// </summary>
        public FadeTime FocusTime = new FadeTime(500, 1000);

        /// <summary>
        /// Defines the time elapsed for the hover image to become fully visible.
        /// </summary>
        public FadeTime HoverTime = new FadeTime(100, 1000);

        /// <summary>
        /// Whether or not a type has an active state.
        /// </summary>
        public bool ActiveAvailable;

        /// <summary>
        /// Whether or not a type has a hover state.
        /// </summary>
        public bool HoverAvailable;

        /// <summary>
        /// Whether or not a type has a focus state.
        /// </summary>
        public bool FocusAvailable;

        /// <summary>
        /// Whether or not to automatically colorize the base.
        /// </summary>
        public bool UseBaseColor;

        /// <summary>
        /// Default control size.
        /// </summary>
        public Size DefaultSize;

        /// <summary>
        /// Default control back color.
        /// </summary>
        public Color DefaultBackColor;

        /// <summary>
        /// Whether or not to show visual effects by default.
        /// </summary>
        public ExpandedBoolean DefaultShowEffects;

        /// <summary>
        /// Default base color.
        /// </summary>
        public Color DefaultBaseColor;

        /// <summary>
        /// Effect speed in frames per second.
        /// </summary>
        public byte EffectFPS;

        /// <summary>
        /// Whether or not to always use the normal state.
        /// </summary>
        public ExpandedBoolean DefaultNormalAlwaysOn;

        /// <summary>
        /// Default font.
        /// </summary>
        public Font DefaultFont;

        /// <summary>
        /// Default text alignment.
        /// </summary>
        public ContentAlignment DefaultTextAlign = ContentAlignment.MiddleCenter;

        /// <summary>
        /// Default text color.
        /// </summary>
        public Color DefaultForeColor;

        /// <summary>
        /// Whether or not to show shadows by default.
        /// </summary>
        public ExpandedBoolean DefaultShadowEnabled;

        /// <summary>
        /// Default shadow offset.
        /// </summary>
        public Point DefaultShadowOffset = new Point(1, 1);

        /// <summary>
        /// Default shadow color.
        /// </summary>
        public Color DefaultShadowColor = Color.FromArgb(100, Color.Black);

        /// <summary>
        /// Contains the state images.
        /// </summary>
        public ImagesStructure Base = new ImagesStructure();

        /// <summary>
        /// Contains the state images.
        /// </summary>
        public ImagesStructure Normal = new ImagesStructure();

        /// <summary>
        /// Contains the state images.
        /// </summary>
        public ImagesStructure Hover = new ImagesStructure();

        /// <summary>
        /// Contains the state images.
        /// </summary>
        public ImagesStructure Active = new ImagesStructure();

        /// <summary>
        /// Contains the state images.
        /// </summary>
        public ImagesStructure Focus = new ImagesStructure();

        /// <summary>
        /// Contains the state images.
        /// </summary>
        public ImagesStructure Pushed = new ImagesStructure();

        /// <summary>
        /// Contains the state images.
        /// </summary>
        public ImagesStructure Disabled = new ImagesStructure();

        /// <summary>
        /// Provides caching for base colors.
        /// </summary>
        /// <param name="baseColor">Base color to use.</param>
        /// <returns>Images structure containing the images with the specified base color.</returns>
        public ImagesStructure GetColoredBase(Color baseColor)
        {
            // The cache is keyed on Color, whose equality compares the stored value and its name
            // or known-colour flags, so Color.Red and Color.FromArgb(255, 0, 0) are cached as two
            // separate entries even though they paint the same. Entries are never removed, so
            // every distinct colour passed in keeps its own set of bitmaps for the life of this
            // object.
            if (!this.cachedBaseColors.ContainsKey(baseColor))
            {
                // A fresh structure is filled from clones so that FillColor never touches the
                // shared Base images; the untinted Base must stay intact because every later
                // colour starts from it.
                ImagesStructure newStructure = new ImagesStructure();
                // Without a non-client area only the centre piece is tinted, and the eight edge
                // and corner fields of the cached structure stay at whatever ImagesStructure gives
                // them by default. Callers reading edges from the result must check HasNCArea the
                // same way.
                if (this.HasNCArea)
                {
                    // Each piece is cloned before it is tinted, because FillColor works on the
                    // bitmap it is handed. Clone() on a Bitmap returns object, so the as-cast is
                    // what turns it back into a Bitmap.
                    newStructure.Bottom = Base.Bottom.Clone() as Bitmap;
                    Dranefen.General.Imaging.FillColor(newStructure.Bottom, baseColor, false);
                    newStructure.BottomLeft = Base.BottomLeft.Clone() as Bitmap;
                    Dranefen.General.Imaging.FillColor(newStructure.BottomLeft, baseColor, false);
                    newStructure.BottomRight = Base.BottomRight.Clone() as Bitmap;
                    Dranefen.General.Imaging.FillColor(newStructure.BottomRight, baseColor, false);
                    newStructure.Left = Base.Left.Clone() as Bitmap;
                    Dranefen.General.Imaging.FillColor(newStructure.Left, baseColor, false);
                    newStructure.Right = Base.Right.Clone() as Bitmap;
                    Dranefen.General.Imaging.FillColor(newStructure.Right, baseColor, false);
                    newStructure.Top = Base.Top.Clone() as Bitmap;
                    Dranefen.General.Imaging.FillColor(newStructure.Top, baseColor, false);
                    newStructure.TopLeft = Base.TopLeft.Clone() as Bitmap;
                    Dranefen.General.Imaging.FillColor(newStructure.TopLeft, baseColor, false);
                    newStructure.TopRight = Base.TopRight.Clone() as Bitmap;
                    Dranefen.General.Imaging.FillColor(newStructure.TopRight, baseColor, false);
                }

                // The centre is tinted whatever HasNCArea says, so Base.Center must always be set
                // before this method runs, even for skins without edges.
                newStructure.Center = Base.Center.Clone() as Bitmap;
                Dranefen.General.Imaging.FillColor(newStructure.Center, baseColor, false);

                // The entry is added only after every piece has been built. If a Clone or
                // FillColor call throws partway, nothing is cached and the next call for that
                // colour starts over. Changing HasNCArea or Base afterwards does not refresh
                // entries already stored.
                this.cachedBaseColors.Add(baseColor, newStructure);
            }

            // Every caller asking for the same colour gets the same instance, so the returned
            // bitmaps are shared and must not be disposed or changed by the caller.
            return this.cachedBaseColors[baseColor];
        }
    }
}
