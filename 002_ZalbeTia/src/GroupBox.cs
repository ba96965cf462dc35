/*
 * A Panel that draws a rounded border with a text caption set into its top edge, with an optional
 * offset shadow behind the border and behind the caption. The border shape is cached in two
 * GraphicsPath fields that RedrawPath rebuilds on resize, margin change and changes to caption
 * height, radius, thickness or shadow offset. Pen colours and widths are cached separately and
 * updated by BorderRedraw. OnPaint strokes the cached paths, then measures the caption and blanks
 * a rectangle of back colour over the border line before drawing the text. The constructor calls
 * both builders so that pens and paths are ready before the first paint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Dranefen.General;
using ZalbeTia;

namespace ZalbeTia
{
    /// <summary>
    /// Represents a Microsoft Windows Panel control.
    /// </summary>
    public sealed class GroupBox : Panel
    {
        /// <summary>
        /// Stays null until the CaptionFont getter first runs and substitutes cfDefault.
        /// </summary>
        private Font CaptionFont_i = null;
        /// <summary>
        /// Right caption margin behind CaptionRightMargin; OnPaint subtracts it from the width the
        /// caption may use.
        /// </summary>
        private int _cRight;
        private bool BorderShadowed_i = false, CaptionShadowed_i = false;
        /// <summary>
        /// RoundedRectPath is the visible outline, stroked with CaptionPen. BorderPath is the same
        /// rectangle moved by BorderShadowOffset and is stroked with BorderPen only when
        /// BorderShadowed is set. RedrawPath replaces both objects rather than editing them.
        /// </summary>
        GraphicsPath RoundedRectPath = new GraphicsPath();
        GraphicsPath BorderPath = new GraphicsPath();
        /// <summary>
        /// BorderRedraw gives BorderPen the shadow colour and CaptionPen the border colour; both
        /// get the border thickness as their width.
        /// </summary>
        Pen BorderPen = new Pen(Color.LightGray);
        /// <summary>
        /// Shared by both caption DrawString calls; only the TextTrimming setter changes its
        /// Trimming.
        /// </summary>
        StringFormat sFormat = new StringFormat();
        #region Temp
        private Color CaptionColor_i = Color.Black;
        /// <summary>
        /// The border's top edge sits at half this height, so the caption is centred on that line;
        /// for example, 10 puts the border 5 pixels down.
        /// </summary>
        private int CaptionHeight_i = 10;
        private int BorderRadius_i = 5;
        private Color BorderColor_i = Color.LightGray;
        private int BorderThickness_i = 1;
        private Pen CaptionPen = new Pen(Color.Black);
        private TextRenderingHint TextRenderingHint_i = TextRenderingHint.ClearTypeGridFit;
        private int CaptionLeftMargin_i = 5;
        /// <summary>
        /// Alpha 50 out of 255 makes a faint, translucent black shadow.
        /// </summary>
        private Color BorderShadowColor_i = Color.FromArgb(50, Color.Black);
        private Point BorderShadowOffset_i = new Point(1, 1);
        private Color CaptionShadowColor_i = Color.FromArgb(50, Color.Black);
        private Point CaptionShadowOffset_i = new Point(1, 1);
        /// <summary>
        /// Inherit makes CaptionColor follow the hosting SkinnedForm's skin.
        /// </summary>
        private SkinType CaptionColorType_i = SkinType.Inherit;
        private StringTrimming TextTrimming_i = StringTrimming.Character;
        #endregion
        private readonly Font cfDefault = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);

        /// <summary>
        /// Initializes a new instance of the GroupBox class. 
        /// </summary>
        public GroupBox()
        {
            // ResizeRedraw repaints the whole control when it is resized, and double buffering
            // avoids flicker while the border and caption are redrawn.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // Pens are set up first; RedrawPath then builds the paths and invalidates the control.
            BorderRedraw();
            RedrawPath();
        }

        /// <summary>
        /// Returns the skin's BasicBaseColor only when the caption type is Inherit, the control
        /// sits on a SkinnedForm, and that colour is not Empty. In every other case it returns
        /// black, including before the control is placed on a form, where FindForm yields null and
        /// the type test fails.
        /// </summary>
        private Color GetForegroundColor()
        {
            if (CaptionColorType_i == SkinType.Inherit && this.FindForm() is SkinnedForm)
            {
                if (((SkinnedForm)this.FindForm()).SkinDesign.BasicBaseColor != Color.Empty)
                    return ((SkinnedForm)this.FindForm()).SkinDesign.BasicBaseColor;
                return Color.Black;
            }
            return Color.Black;
        }

        #region Properties

        [DefaultValue(typeof(Font), "Tahoma, 8.25pt, style=Bold")]
        public Font CaptionFont
        {
            get
            {
                if (CaptionFont_i == null) CaptionFont_i = cfDefault;
                return CaptionFont_i;
            }
            set { CaptionFont_i = value; Invalidate(); }
        }
        [DefaultValue(typeof(Color), "50,50,50")]
        public Color CaptionColor
        {
            get
            {
                // Custom with a colour set returns that colour. Custom with Color.Empty calls
                // GetForegroundColor, which then returns black because the type is not Inherit.
                // Any other type resolves the colour through the skin.
                switch (CaptionColorType)
                {
                    case SkinType.Custom:
                        if (CaptionColor_i != Color.Empty) return CaptionColor_i;
                        return GetForegroundColor();
                    case SkinType.Inherit: return GetForegroundColor();
                    default: return GetForegroundColor();
                }
            }
            set { CaptionColor_i = value; Invalidate(); }
        }
        [DefaultValue(10)]
        public int CaptionHeight { get { return CaptionHeight_i; } set { CaptionHeight_i = value; RedrawPath(); } }
        [DefaultValue(5)]
        public int BorderRadius { get { return BorderRadius_i; } set { BorderRadius_i = value; RedrawPath(); } }
        [DefaultValue(typeof(Color), "LightGray")]
        public Color BorderColor { get { return BorderColor_i; } set { BorderColor_i = value; BorderRedraw(); } }
        [DefaultValue(1)]
        public int BorderThickness { get { return BorderThickness_i; } set { BorderThickness_i = value; BorderRedraw(); RedrawPath(); } }
        [DefaultValue(5)]
        public int CaptionLeftMargin { get { return CaptionLeftMargin_i; } set { CaptionLeftMargin_i = value; Invalidate(); } }
        [DefaultValue(0)]
        public int CaptionRightMargin { get { return _cRight; } set { _cRight = value; Invalidate(); } }
        [DefaultValue(false)]
        public bool BorderShadowed { get { return BorderShadowed_i; } set { BorderShadowed_i = value; Invalidate(); } }
        [DefaultValue(typeof(Color), "50, 0, 0, 0")]
        public Color BorderShadowColor { get { return BorderShadowColor_i; } set { BorderShadowColor_i = value; BorderRedraw(); } }
        [DefaultValue(typeof(Point), "1, 1")]
        public Point BorderShadowOffset { get { return BorderShadowOffset_i; } set { BorderShadowOffset_i = value; RedrawPath(); } }
        [DefaultValue(false)]
        public bool CaptionShadowed { get { return CaptionShadowed_i; } set { CaptionShadowed_i = value; Invalidate(); } }
        [DefaultValue(typeof(Color), "50, 0, 0, 0")]
        public Color CaptionShadowColor { get { return CaptionShadowColor_i; } set { CaptionShadowColor_i = value; Invalidate(); } }
        [DefaultValue(typeof(Point), "1, 1")]
        public Point CaptionShadowOffset { get { return CaptionShadowOffset_i; } set { CaptionShadowOffset_i = value; Invalidate(); } }
        [DefaultValue(SkinType.Inherit)]
        public SkinType CaptionColorType { get { return CaptionColorType_i; } set { CaptionColorType_i = value; Invalidate(); } }
        [DefaultValue(StringTrimming.Character)]
        public StringTrimming TextTrimming { get { return TextTrimming_i; } set { TextTrimming_i = value; sFormat.Trimming = value; Invalidate(); } }
        [DefaultValue(typeof(TextRenderingHint), "ClearTypeGridFit")]
        public TextRenderingHint TextRenderingHint { get { return TextRenderingHint_i; } set { TextRenderingHint_i = value; Invalidate(); } }

        /// <summary>
        /// Re-exposes Text to the designer and repaints whenever it changes, because the caption is
        /// drawn from it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Bindable(true), Browsable(true)]
        public override string Text
        { 
            get 
            { 
                return base.Text; 
            }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }
        #endregion
        /// <summary>
        /// Margin insets the border rectangle, so the paths are rebuilt.
        /// </summary>
        protected override void OnMarginChanged(EventArgs e)
        {
            RedrawPath();
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            pevent.Graphics.TextRenderingHint = TextRenderingHint_i;
            pevent.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // The shadow is stroked first so the border line is drawn over it.
            if (BorderShadowed_i)
                pevent.Graphics.DrawPath(BorderPen, BorderPath);
            pevent.Graphics.DrawPath(CaptionPen, RoundedRectPath);
            SizeF stringSize = pevent.Graphics.MeasureString(Text, CaptionFont);
            // Rounds the measured size up so the blanked rectangle covers the whole text.
            Size captionSize = new Size((int)Math.Ceiling(stringSize.Width), (int)Math.Ceiling(stringSize.Height));
            Rectangle captionSpace = default(Rectangle);
            // The caption starts past the corner curve plus the left margin; for example, radius 5
            // and margin 5 give X = 10.
            captionSpace.X = BorderRadius_i + CaptionLeftMargin_i;
            // Centres the text on the border line. For example, caption height 10, text height 14
            // and top margin 3 give 5 - 7 + 3 = 1; the int cast truncates toward zero.
            int vv = (int)(CaptionHeight_i * 0.5f - captionSize.Height * 0.5f + this.Margin.Top);
            captionSpace.Y = vv;
            // For example, width 200, radius 5, left margin 5 and right margin 0 give 185; longer
            // text is clipped to that width and trimmed according to sFormat.
            int available = this.ClientRectangle.Width - BorderRadius_i * 2 - CaptionLeftMargin_i - _cRight;
            int w = (captionSize.Width < available) ? captionSize.Width : available;
            captionSpace.Width = w;
            captionSpace.Height = captionSize.Height;
            // Skips all caption drawing when the control is too narrow to leave any positive
            // width.
            if (captionSpace.Width > 0 && captionSpace.Height > 0)
            {
                // Covers the segment of border line behind the caption so the text appears cut
                // into the frame.
                pevent.Graphics.FillRectangle(new SolidBrush(BackColor), captionSpace);
                if (CaptionShadowed_i)
                {
                    // Shifts the rectangle temporarily for the shadow and restores it afterwards,
                    // so the main text lands at the unshifted spot on top.
                    captionSpace.X += CaptionShadowOffset_i.X;
                    captionSpace.Y += CaptionShadowOffset_i.Y;
                    pevent.Graphics.DrawString(Text, CaptionFont, new SolidBrush(CaptionShadowColor_i), (RectangleF)captionSpace, sFormat);
                    captionSpace.X -= CaptionShadowOffset_i.X;
                    captionSpace.Y -= CaptionShadowOffset_i.Y;
                }
                pevent.Graphics.DrawString(Text, CaptionFont, new SolidBrush(CaptionColor), (RectangleF)captionSpace, sFormat);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            // Lets the base class finish its resize handling before the paths are rebuilt for the
            // new client size.
            base.OnResize(e);
            RedrawPath();
        }

        /// <summary>
        /// Releases the paths, string format, caption font and caption pen only on explicit
        /// disposal; the finalizer path runs just the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (BorderPath != null) BorderPath.Dispose();
                if (RoundedRectPath != null) RoundedRectPath.Dispose();
                if (sFormat != null) sFormat.Dispose();
                if (CaptionFont_i != null) CaptionFont_i.Dispose();
                if (CaptionPen != null) CaptionPen.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// For example, a 200x100 client area with caption height 10, margin 3 on every side,
        /// thickness 1 and no shadow gives the rectangle (3, 8, 192, 87). The width goes 199 - 7,
        /// the height 94 - 7, and the Y value 5 + 3 + 0, because half of thickness 1 truncates to
        /// 0.
        /// </summary>
        private void RedrawPath()
        {
            Rectangle bounds = this.ClientRectangle;

            bounds.Width -= 1;
            bounds.Height = bounds.Height - ((int)(CaptionHeight_i * 0.5f) + 1);

            bounds.Y += (int)(CaptionHeight_i * 0.5f);
            Padding padding = this.Margin;
            bounds.X += (padding.Left + (int)(BorderThickness_i * 0.5f));
            bounds.Y += padding.Top + (int)(BorderThickness_i * 0.5f);
            bounds.Width = bounds.Width - (padding.Horizontal + BorderThickness_i);
            bounds.Height = bounds.Height - (this.Margin.Vertical + BorderThickness_i);
            // Shrinks the rectangle so the shadow copy, once moved by its offset, still fits
            // inside the client area.
            if (BorderShadowed_i)
            {
                bounds.Width = bounds.Width - BorderShadowOffset_i.X;
                bounds.Height = bounds.Height - BorderShadowOffset_i.Y;
            }

            RoundedRectPath = Geometry.GetRoundedRectangle(bounds, BorderRadius_i);
            // The shadow path is always built with the offset, even when no shadow is shown,
            // because OnPaint decides whether to stroke it.
            bounds.X += BorderShadowOffset_i.X;
            bounds.Y += BorderShadowOffset_i.Y;
            BorderPath = Geometry.GetRoundedRectangle(bounds, BorderRadius_i);
            Invalidate();
        }

        /// <summary>
        /// Both pens share the border thickness as their width; only their colours differ.
        /// </summary>
        private void BorderRedraw()
        {
            CaptionPen.Color = BorderColor_i;
            float borderPenW = BorderThickness_i;
            BorderPen.Width = borderPenW;
            CaptionPen.Width = borderPenW;
            BorderPen.Color = BorderShadowColor_i;
            Invalidate();
        }
    }
}
