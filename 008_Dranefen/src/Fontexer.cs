/*
 * Draws a list of text entries onto bitmaps. Callers fill the live list from Texts with
 * TextProperties entries. GetTextImage renders them onto a new transparent bitmap, GetTextStream
 * turns that bitmap into a PNG stream, and FillTextImage paints them over an existing bitmap. Each
 * entry can draw an offset shadow before its main text. List order is paint order, so later
 * entries cover earlier ones.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using System.Windows.Forms;

using System.IO;
using System.Net.NetworkInformation;
using System.Drawing.Text;
using System.Drawing;
using System.Drawing.Imaging;

using Dranefen.Cultures;
using System.Management;

namespace Dranefen
{
    /// <summary>
    /// Summary description for Fontexer.
    /// </summary>
    public sealed class Fontexer
    {
        #region Private Fields

        /// <summary>
        /// Holds the entries to draw. Texts returns this same list, so entries a caller adds there
        /// are the ones that get rendered.
        /// </summary>
        private List<TextProperties> _textList = new List<TextProperties>();

        #endregion

        #region Public Fields

        /// <summary>
        /// Default font
        /// </summary>
        public static Font DefaultFont;

        /// <summary>
        /// Default color
        /// </summary>
        public static Color DefaultColor;

        /// <summary>
        /// Default shadow color
        /// </summary>
        public static Color DefaultShadowColor;

        /// <summary>
        /// Text rendering hint
        /// </summary>
        public TextRenderingHint TextRenderingHint = TextRenderingHint.AntiAlias;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Fontexer()
        {
        }

        /// <summary>
        /// Runs before any static member of Fontexer is first read, including the reads made by
        /// TextProperties field initializers, so those defaults are already set when an entry is
        /// created.
        /// </summary>
        static Fontexer()
        {            
            // TextProperties copies these defaults when each entry is built. Changing DefaultFont
            // or DefaultColor later affects only entries created after the change.
            DefaultFont = new Font("Arial", 20);
            DefaultColor = Color.Black;
            DefaultShadowColor = Color.Black;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Sets up a Dranefen.Fontexer.TextProperties object
        /// </summary>
        public sealed class TextProperties
        {
            #region Public Fields

            /// <summary>
            /// Holds the text of the tags
            /// </summary>
            public string Text;

            /// <summary>
            /// Holds the font
            /// </summary>
            public Font Font = DefaultFont;

            /// <summary>
            /// Holds the text color
            /// </summary>
            public Color Color = DefaultColor;

            /// <summary>
            /// Indicates the text is shadowed
            /// </summary>
            public bool Shadowed = true;

            /// <summary>
            /// Shadow offset
            /// </summary>
            public Point ShadowOffset = new Point(2, 2);

            /// <summary>
            /// Shadow color
            /// </summary>
            public Color ShadowColor = DefaultShadowColor;

            /// <summary>
            /// Text area
            /// </summary>
            public RectangleF TextArea = new RectangleF();

            /// <summary>
            /// Text format
            /// </summary>
            public StringFormat TextFormat = new StringFormat();

            #endregion

            #region Constructors
            /// <summary>
            /// Every other constructor chains to this one, so each entry starts left-aligned,
            /// vertically centred and trimmed with an ellipsis.
            /// </summary>
            public TextProperties()
            {
                TextFormat.Alignment = StringAlignment.Near;
                TextFormat.LineAlignment = StringAlignment.Center;
                TextFormat.Trimming = StringTrimming.EllipsisCharacter;
            }

            /// <summary>
            /// Runs after the parameterless constructor, so these arguments replace the static
            /// defaults while the preset format stays in place.
            /// </summary>
            public TextProperties(string text, Font font, Color color) : this()
            {
                Text = text;
                Font = font;
                Color = color;
            }

            public TextProperties(string text, Font font, Color color,
                RectangleF textArea) : this(text, font, color)
            {
                TextArea = textArea;
            }

            /// <summary>
            /// The caller's format replaces the preset one after the chain has run. Its alignment
            /// and trimming are then used exactly as the caller set them.
            /// </summary>
            public TextProperties(string text, Font font, Color color,
                RectangleF textArea, StringFormat textFormat) : this(text, font, color,
                textArea)
            {
                TextFormat = textFormat;
            }

            static TextProperties()
            {
            }
            #endregion
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the live list, not a copy. Adding, removing or reordering entries changes what
        /// the next render draws.
        /// </summary>
        public List<TextProperties> Texts
        {
            get { return _textList; }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Draws every entry in list order onto a new bitmap of the given size. Width and height
        /// must be positive or the Bitmap constructor throws.
        /// </summary>
        public Bitmap GetTextImage(Size imageSize)
        {
            // A bitmap created this way is 32-bit ARGB and starts fully transparent. Pixels that
            // no text covers therefore stay transparent.
            Bitmap bmp = new Bitmap(imageSize.Width, imageSize.Height);
            Graphics g = Graphics.FromImage(bmp);

            g.TextRenderingHint = TextRenderingHint;

            foreach (TextProperties properties in Texts)
            {
                // The shadow is drawn before the main text so the text paints over it. For
                // example, TextArea at (10,5) with ShadowOffset (2,2) puts the shadow at (12,7)
                // with the same width and height.
                if (properties.Shadowed)
                {
                    g.DrawString(properties.Text, properties.Font, new SolidBrush(
                        properties.ShadowColor), new RectangleF(
                            properties.TextArea.X + properties.ShadowOffset.X,
                            properties.TextArea.Y + properties.ShadowOffset.Y,
                            properties.TextArea.Size.Width,
                            properties.TextArea.Size.Height),
                            properties.TextFormat);
                }

                // The main text always draws in TextArea, whether or not the entry is shadowed.
                g.DrawString(properties.Text, properties.Font,
                    new SolidBrush(properties.Color),
                    properties.TextArea, properties.TextFormat);
            }
            return bmp;
        }

        /// <summary>
        /// Renders the entries with GetTextImage and returns them as PNG data in a new memory
        /// stream, which the caller then owns.
        /// </summary>
        public Stream GetTextStream(Size imageSize)
        {
            Bitmap image = GetTextImage(imageSize);

            MemoryStream ms = new MemoryStream();
            image.Save(ms, ImageFormat.Png);
            // Rewinds the stream after the save. Otherwise a reader would start at the end and get
            // no bytes.
            ms.Position = 0;

            return ms;
        }

        /// <summary>
        /// Same drawing as GetTextImage, but onto the caller's bitmap. Existing pixels are not
        /// cleared, so the text lands on whatever the bitmap already shows.
        /// </summary>
        public void FillTextImage(Bitmap targetBitmap)
        {
            Graphics g = Graphics.FromImage(targetBitmap);
            g.TextRenderingHint = TextRenderingHint;

            foreach (TextProperties properties in Texts)
            {
                if (properties.Shadowed)
                {
                    g.DrawString(properties.Text, properties.Font, new SolidBrush(
                        properties.ShadowColor), new RectangleF(
                        properties.TextArea.X + properties.ShadowOffset.X,
                        properties.TextArea.Y + properties.ShadowOffset.Y,
                        properties.TextArea.Size.Width,
                        properties.TextArea.Size.Height),
                        properties.TextFormat);
                }

                g.DrawString(properties.Text, properties.Font,
                    new SolidBrush(properties.Color),
                    properties.TextArea, properties.TextFormat);
            }
        }
        #endregion
    }
}
