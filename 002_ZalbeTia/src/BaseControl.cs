using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml;

namespace ZalbeTia
{
	/// <summary>
	/// Base of the skinned controls. A control paints a nine-piece frame for its state (normal, hover,
	/// active, focus, pushed, disabled), tinted by its base colour, then its image and text.
	/// The skin data named by SkinPath (XML and bitmaps) is not shipped, so every skin is the plain one
	/// built here; ReadTypeData is the hook a skin's type data would reach.
	/// </summary>
	[ToolboxItem(false)]
	public abstract class BaseControl : ScrollableControl
	{
		/// <summary>Side of the plain check box and radio button glyphs.</summary>
		internal const int PlainGlyphSize = 13;

		private string skinPath;
		private SkinType skinType = SkinType.Inherit;
		private SkinType baseColorType = SkinType.Inherit;
		private Color baseColor = Color.Empty;
		private Color currentlyLoadedBaseColor = Color.Empty;
		private SkinDataStructure currentStructure;
		private bool initialSkinLoaded;
		private bool showText = true;
		private bool pushed;
		private bool enablePushState;
		private bool isMouseDown;
		private bool isHover;
		private ContentAlignment textAlign = ContentAlignment.MiddleCenter;
		private StringAlignment imageAlignment = StringAlignment.Near;
		private StringTrimming textTrimming = StringTrimming.EllipsisCharacter;
		private readonly StringFormat textFormat = new StringFormat(StringFormatFlags.NoWrap);
		private ExpandedBoolean effectsEnabled = ExpandedBoolean.Default;
		private ExpandedBoolean shadowEnabled = ExpandedBoolean.Default;
		private Color shadowColor = Color.Empty;
		private Point shadowOffset = new Point(1, 1);
		private Image image;

		/// <summary>Set by controls that draw their image and text themselves.</summary>
		internal bool PaintsOwnContent;

		protected BaseControl()
		{
			textFormat.Trimming = textTrimming;
			ApplyTextAlign(textAlign, textFormat);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.Selectable, true);
			LoadSkin();
		}

		#region Skin

		/// <summary>Skin path used when SkinPath is not set.</summary>
		protected virtual string DefaultSkinPath
		{
			get { return string.Empty; }
		}

		/// <summary>Base colour used when BaseColor is not set.</summary>
		protected virtual Color DefaultBaseColor
		{
			get { return CurrentStructure.DefaultBaseColor; }
		}

		public virtual string SkinPath
		{
			get { return string.IsNullOrEmpty(skinPath) ? DefaultSkinPath : skinPath; }
			set
			{
				skinPath = value;
				LoadSkin();
			}
		}

		[DefaultValue(SkinType.Inherit)]
		public SkinType SkinType
		{
			get { return skinType; }
			set
			{
				skinType = value;
				LoadSkin();
			}
		}

		[DefaultValue(SkinType.Inherit)]
		public SkinType BaseColorType
		{
			get { return baseColorType; }
			set
			{
				baseColorType = value;
				ApplyBaseColor(true);
			}
		}

		public virtual Color BaseColor
		{
			get { return baseColor.IsEmpty ? DefaultBaseColor : baseColor; }
			set
			{
				baseColor = value;
				ApplyBaseColor(false);
			}
		}

		[Browsable(false)]
		public SkinDataStructure CurrentStructure
		{
			get { return currentStructure; }
		}

		[Browsable(false)]
		public bool UseBaseColor
		{
			get { return currentStructure.UseBaseColor; }
		}

		[Browsable(false)]
		public Color CurrentlyLoadedBaseColor
		{
			get { return currentlyLoadedBaseColor; }
		}

		[Browsable(false)]
		public bool InitialSkinLoaded
		{
			get { return initialSkinLoaded; }
		}

		/// <summary>Loads the skin named by SkinPath; without skin data this is the plain skin.</summary>
		private void LoadSkin()
		{
			bool reload = initialSkinLoaded;
			currentStructure = CreatePlainSkin();
			currentStructure.SkinPath = SkinPath;
			initialSkinLoaded = true;
			ApplyBaseColor(true);
			if (reload)
				OnResize(EventArgs.Empty);
		}

		/// <summary>
		/// Reads the type-specific part of the skin data; derived controls read their own glyphs here.
		/// </summary>
		protected virtual void ReadTypeData(XmlNode typeData)
		{
			currentStructure.TypeData = typeData;
		}

		/// <summary>
		/// Reads a glyph's images from the skin data. The skin data format is not shipped, so the glyph keeps
		/// its plain placeholder images.
		/// </summary>
		protected void ReadSolidImageData(XmlNode data, SolidImageStructure structure)
		{
		}

		/// <summary>Tints a base-colour layer in place.</summary>
		protected void ApplyColorToBase(Bitmap image, Color color)
		{
			if (image != null && !color.IsEmpty)
				Dranefen.General.Imaging.FillColor(image, color, false);
		}

		/// <summary>Takes over a new base colour: the tinted frame comes from the skin's cache on the next paint.</summary>
		protected virtual void ApplyBaseColor(bool force)
		{
			if (force || BaseColor != currentlyLoadedBaseColor)
			{
				currentlyLoadedBaseColor = BaseColor;
				Invalidate();
			}
		}

		/// <summary>
		/// The plain skin: flat frames in greys, a light face, a blue edge for hover, focus and pushed.
		/// Check boxes and radio buttons get a glyph box; labels and track bars no frame.
		/// </summary>
		private SkinDataStructure CreatePlainSkin()
		{
			SkinDataStructure s = new SkinDataStructure();
			s.DefaultBaseColor = Color.Empty;
			s.DefaultForeColor = SystemColors.ControlText;
			// Containers and displays keep one look; what the user presses or selects lights up.
			bool passive = this is Panel || this is Label || this is Header || this is PictureBox || this is ProgressBar || this is TrackBarBase;
			s.HoverAvailable = s.ActiveAvailable = s.FocusAvailable = !passive;
			s.UseBaseColor = true;
			s.HorizontalWrap = s.VerticalWrap = s.CenterWrap = TextureWrapMode.Tile;
			bool glyph = this is CheckBox || this is RadioButton;
			bool bare = this is Label || this is TrackBarBase;
			Color face = Color.FromArgb(236, 236, 236), edge = Color.FromArgb(150, 150, 150), blue = Color.FromArgb(90, 130, 190);
			if (glyph)
			{
				s.HasNCArea = false;
				s.CenterWrap = TextureWrapMode.None;
				FillPlain(s.Normal, Color.White, edge, true);
				FillPlain(s.Hover, Color.White, blue, true);
				FillPlain(s.Active, Color.FromArgb(220, 228, 240), blue, true);
				FillPlain(s.Focus, Color.White, blue, true);
				FillPlain(s.Pushed, Color.FromArgb(220, 228, 240), blue, true);
				FillPlain(s.Disabled, face, Color.Silver, true);
				FillPlain(s.Base, Color.FromArgb(50, Color.White), Color.Transparent, true);
			}
			else
			{
				Color line = bare ? Color.Transparent : edge;
				Color fill = bare ? Color.Transparent : face;
				FillPlain(s.Normal, fill, line, false);
				FillPlain(s.Hover, bare ? fill : Color.FromArgb(244, 246, 250), bare ? line : blue, false);
				FillPlain(s.Active, bare ? fill : Color.FromArgb(210, 220, 236), bare ? line : blue, false);
				FillPlain(s.Focus, fill, bare ? line : blue, false);
				FillPlain(s.Pushed, bare ? fill : Color.FromArgb(210, 220, 236), bare ? line : blue, false);
				FillPlain(s.Disabled, bare ? fill : Color.FromArgb(244, 244, 244), bare ? line : Color.Silver, false);
				FillPlain(s.Base, bare ? Color.Transparent : Color.FromArgb(60, Color.White), Color.Transparent, false);
			}
			return s;
		}

		private static void FillPlain(ImagesStructure images, Color face, Color edge, bool glyph)
		{
			int side = 2;
			images.TopLeft = Plain(side, side, edge);
			images.Top = Plain(side, side, edge);
			images.TopRight = Plain(side, side, edge);
			images.Left = Plain(side, side, edge);
			images.Right = Plain(side, side, edge);
			images.BottomLeft = Plain(side, side, edge);
			images.Bottom = Plain(side, side, edge);
			images.BottomRight = Plain(side, side, edge);
			if (glyph)
			{
				images.Center = Plain(PlainGlyphSize, PlainGlyphSize, face);
				using (Graphics g = Graphics.FromImage(images.Center))
				using (Pen pen = new Pen(edge))
					g.DrawRectangle(pen, 0, 0, PlainGlyphSize - 1, PlainGlyphSize - 1);
			}
			else
				images.Center = Plain(side, side, face);
		}

		private static Bitmap Plain(int width, int height, Color color)
		{
			Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(bitmap))
				g.Clear(color);
			return bitmap;
		}

		#endregion

		#region Appearance properties

		[DefaultValue(true)]
		public bool ShowText
		{
			get { return showText; }
			set
			{
				showText = value;
				Invalidate();
			}
		}

		[DefaultValue(false)]
		public virtual bool Pushed
		{
			get { return pushed; }
			set
			{
				pushed = value;
				Invalidate();
			}
		}

		[DefaultValue(false)]
		public virtual bool EnablePushState
		{
			get { return enablePushState; }
			set { enablePushState = value; }
		}

		[DefaultValue(ContentAlignment.MiddleCenter)]
		public virtual ContentAlignment TextAlign
		{
			get { return textAlign; }
			set
			{
				textAlign = value;
				ApplyTextAlign(value, textFormat);
				Invalidate();
			}
		}

		[DefaultValue(StringAlignment.Near)]
		public virtual StringAlignment ImageAlignment
		{
			get { return imageAlignment; }
			set
			{
				imageAlignment = value;
				Invalidate();
			}
		}

		[DefaultValue(StringTrimming.EllipsisCharacter)]
		public virtual StringTrimming TextTrimming
		{
			get { return textTrimming; }
			set
			{
				textTrimming = value;
				textFormat.Trimming = value;
				Invalidate();
			}
		}

		[DefaultValue(ExpandedBoolean.Default)]
		public virtual ExpandedBoolean EffectsEnabled
		{
			get { return effectsEnabled; }
			set { effectsEnabled = value; }
		}

		/// <summary>Whether text gets a shadow; Default takes the skin's choice.</summary>
		[DefaultValue(ExpandedBoolean.Default)]
		public ExpandedBoolean ShadowEnabled
		{
			get { return shadowEnabled == ExpandedBoolean.Default ? currentStructure.DefaultShadowEnabled : shadowEnabled; }
			set
			{
				shadowEnabled = value;
				Invalidate();
			}
		}

		public Color ShadowColor
		{
			get { return shadowColor.IsEmpty ? currentStructure.DefaultShadowColor : shadowColor; }
			set
			{
				shadowColor = value;
				Invalidate();
			}
		}

		public Point ShadowOffset
		{
			get { return shadowOffset; }
			set
			{
				shadowOffset = value;
				Invalidate();
			}
		}

		[DefaultValue(null)]
		public virtual Image Image
		{
			get { return image; }
			set
			{
				image = value;
				Invalidate();
			}
		}

		public virtual AutoSizeMode AutoSizeMode
		{
			get { return GetAutoSizeMode(); }
			set { SetAutoSizeMode(value); }
		}

		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				Invalidate();
			}
		}

		/// <summary>The control's state as painted; setting Pushed or Normal pushes or releases it.</summary>
		internal ControlStates cs
		{
			get
			{
				if (!Enabled) return ControlStates.Disabled;
				if (isMouseDown && isHover) return ControlStates.Active;
				if (pushed) return ControlStates.Pushed;
				if (isHover) return ControlStates.Hover;
				return Focused ? ControlStates.Focused : ControlStates.Normal;
			}
			set
			{
				if (value == ControlStates.Pushed || value == ControlStates.Normal)
				{
					pushed = value == ControlStates.Pushed;
					Invalidate();
				}
			}
		}

		[Browsable(false)]
		public bool IsMouseDown
		{
			get { return isMouseDown; }
		}

		#endregion

		#region Layout

		/// <summary>The area inside the frame.</summary>
		public Rectangle GetClientRectangle()
		{
			Rectangle r = ClientRectangle;
			if (!currentStructure.HasNCArea)
				return r;
			ImagesStructure n = currentStructure.Normal;
			return new Rectangle(r.X + n.Left.Width, r.Y + n.Top.Height,
				Math.Max(0, r.Width - n.Left.Width - n.Right.Width), Math.Max(0, r.Height - n.Top.Height - n.Bottom.Height));
		}

		/// <summary>The skin's default size of the control (the designer's reset).</summary>
		internal Size bf()
		{
			return currentStructure.DefaultSize.IsEmpty ? DefaultSize : currentStructure.DefaultSize;
		}

		/// <summary>Sizes the control so the area inside the frame gets the given size.</summary>
		public void SetClientSize(Size size)
		{
			ImagesStructure n = currentStructure.Normal;
			if (currentStructure.HasNCArea)
				size = new Size(size.Width + n.Left.Width + n.Right.Width, size.Height + n.Top.Height + n.Bottom.Height);
			Size = size;
		}

		#endregion

		#region Painting

		/// <summary>The images of the current state.</summary>
		private ImagesStructure StateImages
		{
			get
			{
				if (!Enabled)
					return currentStructure.Disabled;
				if (isMouseDown && isHover && currentStructure.ActiveAvailable)
					return currentStructure.Active;
				if (pushed)
					return currentStructure.Pushed;
				if (isHover && currentStructure.HoverAvailable)
					return currentStructure.Hover;
				if (Focused && currentStructure.FocusAvailable && GetStyle(ControlStyles.Selectable) && TabStop)
					return currentStructure.Focus;
				return currentStructure.Normal;
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			ClearNonClientBackground(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			ImagesStructure images = StateImages;
			OnNonClientPaint(e);
			DrawControl(e, images, 1f);
			if (UseBaseColor && !BaseColor.IsEmpty && !OwnBackColor)
				DrawControl(e, currentStructure.GetColoredBase(BaseColor), 1f);

			Rectangle inner = GetClientRectangle();
			Image image = Image;
			if (PaintsOwnContent)
			{
				base.OnPaint(e);
				return;
			}
			if (image != null)
			{
				int x = inner.X + 2;
				if (imageAlignment == StringAlignment.Center)
					x = inner.X + (inner.Width - image.Width) / 2;
				else if (imageAlignment == StringAlignment.Far)
					x = inner.Right - image.Width - 2;
				e.Graphics.DrawImage(image, x, inner.Y + (inner.Height - image.Height) / 2, image.Width, image.Height);
				if (imageAlignment == StringAlignment.Near)
					inner = Rectangle.FromLTRB(Math.Min(x + image.Width + 2, inner.Right), inner.Top, inner.Right, inner.Bottom);
				else if (imageAlignment == StringAlignment.Far)
					inner = Rectangle.FromLTRB(inner.Left, inner.Top, Math.Max(x - 2, inner.Left), inner.Bottom);
			}
			if (showText)
				DrawText(e, inner);
			base.OnPaint(e);
		}

		/// <summary>
		/// Clears the control's area before the frame is drawn: a skinned parent shows through (its frame and
		/// tint), any other parent gives its colour.
		/// </summary>
		protected virtual void ClearNonClientBackground(PaintEventArgs pevent)
		{
			if (Parent is BaseControl)
			{
				System.Drawing.Drawing2D.GraphicsState state = pevent.Graphics.Save();
				pevent.Graphics.TranslateTransform(-Left, -Top);
				PaintEventArgs parentArgs = new PaintEventArgs(pevent.Graphics, Bounds);
				InvokePaintBackground(Parent, parentArgs);
				InvokePaint(Parent, parentArgs);
				pevent.Graphics.Restore(state);
			}
			else
				ClearNonClientBackground(pevent, Parent != null ? Parent.BackColor : BackColor);
		}

		protected void ClearNonClientBackground(PaintEventArgs pevent, Color color)
		{
			using (SolidBrush brush = new SolidBrush(color))
				pevent.Graphics.FillRectangle(brush, ClientRectangle);
		}

		/// <summary>Paints the frame (the non-client part of the skin).</summary>
		protected virtual void OnNonClientPaint(PaintEventArgs pevent)
		{
			DrawControlNonClient(pevent, StateImages, 1f);
		}

		/// <summary>Answers a non-client hit test; the skinned frame is client area here.</summary>
		protected virtual void OnWMNonClientHitTest(ref Message m)
		{
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 0x0202)   // WM_LBUTTONUP: the press is over before Click is raised.
				isMouseDown = false;
			base.WndProc(ref m);
			if (m.Msg == 0x0084)   // WM_NCHITTEST
				OnWMNonClientHitTest(ref m);
		}

		/// <summary>Draws the frame's corners and edges.</summary>
		protected virtual void DrawControlNonClient(PaintEventArgs pevent, ImagesStructure images, float transparency)
		{
			if (!currentStructure.HasNCArea || images.TopLeft == null)
				return;
			Graphics g = pevent.Graphics;
			int w = Width, h = Height;
			TextureWrapMode horizontal = currentStructure.HorizontalWrap, vertical = currentStructure.VerticalWrap;
			using (ImageAttributes attributes = Attributes(transparency))
			{
				Draw(g, images.TopLeft, new Rectangle(0, 0, images.TopLeft.Width, images.TopLeft.Height), attributes, TextureWrapMode.Stretch);
				Draw(g, images.TopRight, new Rectangle(w - images.TopRight.Width, 0, images.TopRight.Width, images.TopRight.Height), attributes, TextureWrapMode.Stretch);
				Draw(g, images.BottomLeft, new Rectangle(0, h - images.BottomLeft.Height, images.BottomLeft.Width, images.BottomLeft.Height), attributes, TextureWrapMode.Stretch);
				Draw(g, images.BottomRight, new Rectangle(w - images.BottomRight.Width, h - images.BottomRight.Height, images.BottomRight.Width, images.BottomRight.Height), attributes, TextureWrapMode.Stretch);
				Draw(g, images.Top, Rectangle.FromLTRB(images.TopLeft.Width, 0, w - images.TopRight.Width, images.Top.Height), attributes, horizontal);
				Draw(g, images.Bottom, Rectangle.FromLTRB(images.BottomLeft.Width, h - images.Bottom.Height, w - images.BottomRight.Width, h), attributes, horizontal);
				Draw(g, images.Left, Rectangle.FromLTRB(0, images.TopLeft.Height, images.Left.Width, h - images.BottomLeft.Height), attributes, vertical);
				Draw(g, images.Right, Rectangle.FromLTRB(w - images.Right.Width, images.TopRight.Height, w, h - images.BottomRight.Height), attributes, vertical);
			}
		}

		/// <summary>A panel whose BackColor was set to another colour than its skin's shows that colour.</summary>
		private bool OwnBackColor
		{
			get { return this is Panel && BackColor != ((Panel)this).GetPanelBackColor(); }
		}

		/// <summary>Draws the centre piece: stretched over the area inside the frame, or unscaled at the top left.</summary>
		protected virtual void DrawControl(PaintEventArgs pevent, ImagesStructure images, float transparency)
		{
			if (images.Center == null)
				return;
			if (OwnBackColor)
			{
				using (SolidBrush brush = new SolidBrush(BackColor))
					pevent.Graphics.FillRectangle(brush, GetClientRectangle());
				return;
			}
			using (ImageAttributes attributes = Attributes(transparency))
			{
				if (currentStructure.CenterWrap == TextureWrapMode.None)
					Draw(pevent.Graphics, images.Center, new Rectangle(Point.Empty, images.Center.Size), attributes, TextureWrapMode.Stretch);
				else
					Draw(pevent.Graphics, images.Center, GetClientRectangle(), attributes, currentStructure.CenterWrap);
			}
		}

		private static ImageAttributes Attributes(float transparency)
		{
			ImageAttributes attributes = new ImageAttributes();
			attributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
			if (transparency < 1f)
			{
				ColorMatrix matrix = new ColorMatrix();
				matrix.Matrix33 = transparency;
				attributes.SetColorMatrix(matrix);
			}
			return attributes;
		}

		/// <summary>Draws a piece over the target: tiled from the target's corner, or stretched.</summary>
		private static void Draw(Graphics g, Bitmap piece, Rectangle target, ImageAttributes attributes, TextureWrapMode wrap)
		{
			if (piece == null || target.Width <= 0 || target.Height <= 0)
				return;
			if (wrap == TextureWrapMode.Tile)
			{
				using (TextureBrush brush = new TextureBrush(piece, new Rectangle(Point.Empty, piece.Size), attributes))
				{
					brush.TranslateTransform(target.X, target.Y);
					g.FillRectangle(brush, target);
				}
			}
			else
				g.DrawImage(piece, target, 0, 0, piece.Width, piece.Height, GraphicsUnit.Pixel, attributes);
		}

		/// <summary>Draws the control's text in the given area.</summary>
		protected void DrawText(PaintEventArgs pevent, Rectangle location)
		{
			DrawText(Text, pevent, location, Enabled ? ForeColor : SystemColors.GrayText, Font);
		}

		protected virtual void DrawText(string text, PaintEventArgs pevent, Rectangle location, Color textColor, Font font)
		{
			DrawText(text, pevent, location, textColor, font, textFormat);
		}

		/// <summary>The format the text is drawn with (alignment from TextAlign, trimming from TextTrimming).</summary>
		protected StringFormat TextFormat
		{
			get { return textFormat; }
		}

		/// <summary>Sets a format's alignment from a content alignment.</summary>
		protected void ApplyTextAlign(ContentAlignment align, StringFormat format)
		{
			// ContentAlignment: each row holds Left, Center, Right as 1, 2, 4 shifted by 4 bits per row.
			int value = (int)align;
			format.Alignment = (value & 0x111) != 0 ? StringAlignment.Near : (value & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Far;
			format.LineAlignment = value < 0x10 ? StringAlignment.Near : value < 0x100 ? StringAlignment.Center : StringAlignment.Far;
		}

		protected void DrawText(string text, PaintEventArgs pevent, Rectangle location, Color textColor, Font font, StringFormat format)
		{
			if (string.IsNullOrEmpty(text) || location.Width <= 0 || location.Height <= 0)
				return;
			// A mnemonic "&" underlines the next letter while keyboard cues are shown, else it is hidden ("&&" draws one "&").
			format.HotkeyPrefix = ShowKeyboardCues ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.Hide;
			if (ShadowEnabled == ExpandedBoolean.True)
			{
				Rectangle shadow = location;
				shadow.Offset(shadowOffset);
				using (SolidBrush brush = new SolidBrush(ShadowColor))
					pevent.Graphics.DrawString(text, font, brush, shadow, format);
			}
			using (SolidBrush brush = new SolidBrush(textColor))
				pevent.Graphics.DrawString(text, font, brush, location, format);
		}

		#endregion

		#region State

		protected override void OnMouseEnter(EventArgs e)
		{
			isHover = true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			isHover = false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				isMouseDown = true;
				if (CanSelect)
					Focus();
				Invalidate();
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			isMouseDown = false;
			Invalidate();
			base.OnMouseUp(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			Invalidate();
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			Invalidate();
			base.OnLostFocus(e);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			Invalidate();
			base.OnEnabledChanged(e);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			// Inherited skin settings come from the form the control now sits on.
			ApplyBaseColor(false);
			base.OnParentChanged(e);
		}

		#endregion
	}
}
