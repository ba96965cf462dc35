using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Dranefen.General;
using Dranefen.Thumbnails;

namespace ZalbeTia {
	/// <summary>Encapsulates source of the image, its properties and drawing methods</summary>
	public sealed class GraphicImage : IDisposable {

		#region Variables

		/// <summary>Source of the image</summary>
		private string _ImagePath;

		/// <summary>Caption to display below image</summary>
		private string _Caption = string.Empty;

		/// <summary>Specifies whether cursor is currently hovering the image</summary>
		private bool _IsHover;

		/// <summary>Specifies whether image is currently dragged</summary>
		private bool _IsDragged;

		/// <summary>Specifies whether image is visible in the image list</summary>
		private bool _Visible = true;

		/// <summary>Reference to parent image list</summary>
		private ImagesFlowPanel _Parent;

		/// <summary>Backup variable for image caption's color</summary>
		private Color _CaptionColor = Color.Empty;

		/// <summary>Image drawn on the image list</summary>
		private Bitmap _Image;

		/// <summary>Image's tag</summary>
		public object Tag;

		/// <summary>Custom bitmap, which image was created from</summary>
		private Bitmap _ImageBitmap;

		/// <summary>Location of the image</summary>
		private Point _Location;

		/// <summary>Height of image's caption or 0 if default</summary>
		private int _CaptionHeight;

		/// <summary>Height of separator below the image or 0 if default</summary>
		private int _SeparatorHeight;		

		/// <summary>Format of image caption or <b>null</b> if default</summary>
		private StringFormat _CaptionFormat;
		#endregion Variables

		#region Constructors

		/// <summary>Initializes a new instance of the GraphicImage class</summary>
		/// <param name="parent">Image's parent ImageList</param>
		/// <param name="imagePath">Source of the image</param>
		public GraphicImage(ImagesFlowPanel parent, string imagePath) {
			_Parent = parent;
			UpdateImage(imagePath);
		}

		/// <summary>Initializes a new instance of the GraphicImage class</summary>
		/// <param name="parent">Image's parent ImageList</param>
		/// <param name="image">Image to use as source</param>
		public GraphicImage(ImagesFlowPanel parent, Bitmap image) {
			_Parent = parent;
			UpdateImage(image);
		}

		#endregion Constructors

		#region Properties

		/// <summary>Gets or sets the path to an image file</summary>
		/// <returns>Path to source of the image</returns>
		public string Path {
			get {
				return _ImagePath;
			}
			set {
				UpdateImage(value);
			}
		}

		/// <summary>Height of image's caption or 0 if default</summary>
		public int CaptionHeight {
			get {
				// Zero stands for "use the list's value", so a height of exactly 0 cannot be set
				// on a single image.
				return _CaptionHeight == 0 ? Parent.ImageCaptionHeight : _CaptionHeight;
			}
			set {
				_CaptionHeight = value;
			}
		}
		/// <summary>Height of separator below the image or 0 if global</summary>
		public int SeparatorHeight {
			get {
				// Like CaptionHeight, a stored 0 falls back to the list's ImageSeparatorHeight.
				return _SeparatorHeight == 0 ? Parent.ImageSeparatorHeight : _SeparatorHeight;
			}
			set {
				_SeparatorHeight = value;
			}
		}

		/// <summary>Gets or sets image caption format or <b>null</b> if global</summary>
		public StringFormat CaptionFormat {
			get {
				// Reads _Parent directly, so calling this after Dispose, which clears _Parent,
				// throws.
				return _CaptionFormat == null ? _Parent.ImageCaptionFormat : _CaptionFormat;
			}
			set {
				_CaptionFormat = value;
			}
		}
		/// <summary>Gets or sets the value indicating whether the image is visible</summary>
		public bool Visible {
			get {
				return _Visible;
			}
			set {
				_Visible = value;
				// Every change makes the parent reposition all of its images, even when the value
				// did not change.
				Parent.RepositionImages();
			}
		}
		/// <summary>Gets the reference to the image's parent image list</summary>
		public ImagesFlowPanel Parent {
			get {
				return _Parent;
			}
		}

		/// <summary>Gets the image</summary>
		public Bitmap Image {
			get {
				return _Image;
			}
		}
		/// <summary>Gets the base colour of the parent image list</summary>
		public Color BaseColor {
			get {
				return _Parent.BaseColor;
			}
		}

		/// <summary>The value indicating whether the image is selected</summary>
		public bool Selected {
			get {
				// Each read searches the parent's selection, so it costs time proportional to the
				// selection size.
				return Parent.Selection.Contains(this);
			}
		}

		/// <summary>Returns painted image border color</summary>
		public Color BorderColor {
			get {
				return Parent.ImageBorderColor;
			}
		}

		/// <summary>Gets or sets the image's location</summary>
		public Point Location {
			get {
				return _Location;
			}
			set {
				_Location = value;
			}
		}

		/// <summary>Gets or sets the image's caption</summary>
		/// <returns>Text representation of image's caption</returns>
		public string Caption {
			get {
				return _Caption;
			}
			set {
				_Caption = value;
			}
		}
		/// <summary>Gets the Font of caption to display below the image</summary>
		public Font Font {
			get {
				return _Parent.Font;
			}
		}

		/// <summary>Gets or sets the colour of the image's caption or <see cref="Color.Empty"/> if global</summary>
		public Color CaptionColor {
			get {
				// Color.Empty marks "use the list's colour"; no other colour value can be used to
				// request the fallback.
				if(_CaptionColor == Color.Empty)
					return _Parent.ImageCaptionColor;
				return _CaptionColor;
			}
			set {
				_CaptionColor = value;
			}
		}
		/// <summary>Gets or sets the value indicating whether cursor is currently hovering the image</summary>
		public bool IsHover {
			get {
				return _IsHover;
			}
			set {
				_IsHover = value;
			}
		}
		/// <summary>Gets or sets the value indicating whether the image is dragged</summary>
		public bool IsDragged {
			get {
				return _IsDragged;
			}
			set {
				_IsDragged = value;
			}
		}

		#endregion Properties

		#region Public Methods

		/// <summary>Generates new thumbnail</summary>
		public void UpdateImage() {
			var attr = new ThumbnailAttributes();
			attr.Size = _Parent.ImageSize;
			// The brush is handed to the attributes object and is expected to be released by
			// attr.Dispose below.
			attr.BackgroundBrush = new SolidBrush(_Parent.BackColor);
			attr.FitType = _Parent.ImageFitType;

			// A bitmap source takes priority over the path, so setting Path has no effect while a
			// bitmap source is set.
			if (_ImageBitmap != null)
				_Image = ThumbnailCreator.FromImage(_ImageBitmap, attr);
			else
				_Image = ThumbnailCreator.FromFile(_ImagePath, attr);
			
			// The mask is applied before the border is drawn, so the border image stays on top of
			// the clipped thumbnail.
			if(Parent.UsePaintedBorder) {
				
				IGraphicImagesListHolder i = Parent;
				// The mask and border images are used at pixel scale, so they have to match the
				// thumbnail size.
				Imaging.ApplyMask(_Image, i.BorderMaskImage);
				using(var gr = Graphics.FromImage(_Image))
					gr.DrawImageUnscaled(i.BorderImage, new Point());
			}

			attr.Dispose();

			Parent.Invalidate();
		}

		/// <summary>Gets the image and updates it</summary>
		/// <param name="imagePath">Source file to create thumbnail from</param>
		public void UpdateImage(string imagePath) {
			_ImagePath = imagePath;
			UpdateImage();
		}

		/// <summary>Generates new thumbnail from given image</summary>
		/// <param name="image">Source image to generate thumbnail from</param>
		public void UpdateImage(Bitmap image) {
			// This does not copy the bitmap; the caller keeps ownership, and Dispose only drops
			// this reference.
			_ImageBitmap = image;
			UpdateImage();
		}

		/// <summary>Draws the thumbnail in its cell.</summary>
		internal void DrawThumbnailImage(PaintEventArgs e, Point p, Size r) {
			DrawThumbnailImage(e, p, r, 1);
		}

		/// <summary>Draws the thumbnail with an opacity (the dragged image).</summary>
		internal void DrawThumbnailImage(PaintEventArgs e, Point p, Size r, float opacity) {
			DrawThumbnailImage(e, p, r, opacity, 0);
		}

		/// <summary>Draws the thumbnail with an opacity, turned by an angle (the stack of dragged images).</summary>
		internal void DrawThumbnailImage(PaintEventArgs e, Point p, Size r, float opacity, float rotationAngle) {
			// Point.Empty works as a "do not draw" value, so an image placed exactly at (0, 0) is
			// never painted.
			if(opacity <= 0 || p == Point.Empty)
				return;

			// The rotation is applied to the shared Graphics and stays in effect until
			// ResetTransform at the end of the method.
			if(rotationAngle != 0) {
				System.Drawing.Drawing2D.Matrix matr = null;

				matr = e.Graphics.Transform;
				matr.RotateAt(rotationAngle, new PointF(p.X + r.Width, p.Y + r.Height));
				e.Graphics.Transform = matr;
				matr.Dispose();
			}

			// If this returns early after a rotation, the rotated transform stays on e.Graphics
			// and also applies to later drawing.
			if(r.Width <= 0 || r.Height <= 0)
				return;

			IGraphicImagesListHolder holder = Parent;

			// The image uses the list's scaled size, while the frame uses r, shrunk by 1 so a 1
			// pixel pen stays inside r.
			Rectangle imageRect = new Rectangle(p, _Parent.ScaledImageSize);
			Rectangle frameRect = new Rectangle(p, new Size(r.Width - 1, r.Height - 1));

			var ima = new ImageAttributes();

			if(opacity < 1) {
				var colorMatrix = new ColorMatrix();
				// Matrix33 scales alpha; for example an opacity of 0.5 draws the thumbnail at half
				// transparency.
				colorMatrix.Matrix33 = (float)opacity;
				ima.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

				e.Graphics.DrawImage(Image, imageRect, 0, 0, this.Image.Width, this.Image.Height, GraphicsUnit.Pixel, ima);
			} else
				e.Graphics.DrawImage(Image, imageRect);

			// The caption starts below the image plus the separator and is as wide as the whole
			// cell.
			Rectangle captionLoC = new Rectangle(p.X, p.Y + imageRect.Height + SeparatorHeight, r.Width, CaptionHeight);

			if(!IsDragged) {
				bool isSelected = Selected;
				// Multiple mode toggles against the selection in progress (XOR), Range mode adds
				// to it (OR), and lasso mode shows only the current selection.
				if(Parent.SelectionType == SelectionTypes.Multiple)
					isSelected = Selected ^ holder.CurrentSelection.Contains(this);
				else if(Parent.SelectionType == SelectionTypes.Range)
					isSelected = Selected | holder.CurrentSelection.Contains(this);
				else if(Parent.IsLassoing)
					isSelected = holder.CurrentSelection.Contains(this);

				if(isSelected) {
					#region Selection
					if(Parent.UsePaintedBorder)
						e.Graphics.DrawImage(holder.SelectedBorderImage, imageRect);
					else {
						// This pen is not disposed, unlike the pens in the other branches.
						var pen = new Pen(Color.FromArgb((int)(opacity * 255), BaseColor), 1f);
						e.Graphics.DrawRectangle(pen, frameRect);
					}
					#endregion Selection
				} else if(!IsHover && !Parent.UsePaintedBorder) {
	                using (var pen = new Pen(Color.FromArgb((int)(opacity * 255), BorderColor), 1f)) {
	                    e.Graphics.DrawRectangle(pen, frameRect);
	                }
				}
				#region Hover
				if(IsHover) {
					if(Parent.UsePaintedBorder)
						e.Graphics.DrawImage(holder.HoverBorderImage, imageRect);
					else {
						// The fill uses a fixed alpha of 40 that does not follow opacity; only the
						// outline fades.
						using(var brush = new SolidBrush(Color.FromArgb(40, BaseColor)))
							e.Graphics.FillRectangle(brush, frameRect);
	                    using (var pen = new Pen(Color.FromArgb((int)(opacity * 255), BaseColor), 1f)) {
	                        e.Graphics.DrawRectangle(pen, frameRect);
	                    }
	                }
				}
				#endregion Hover

				// The keyboard focus frame goes around the caption area, not around the image.
				if(this == Parent.KeyboardFocusedImage)
					e.Graphics.DrawRectangle(Parent.KeyboardFocusPen, captionLoC);
			}

			#region Caption
			if(_Parent.ShowImageCaption && !IsDragged)
				e.Graphics.DrawString(Caption, Font, new SolidBrush(CaptionColor), captionLoC, CaptionFormat);

			#endregion Caption
			e.Graphics.ResetTransform();
			ima.Dispose();
		}


		/// <summary>Adds the framework element to the current selection</summary>
		public void Select() {
			if(!Parent.Selection.Contains(this))
				Parent.Selection.Add(this);
		}
		/// <summary>Removes the framework element from the current selection</summary>
		public void Deselect() {
			if(Parent.Selection.Contains(this))
				Parent.Selection.Remove(this);
        }
        /// <summary>Disposes non-managed resourcces</summary>
        public void Dispose() {
			// After this the image cannot use any property that reads Parent; _ImageBitmap is
			// dropped but not disposed because the caller owns it.
			_Parent = null;
			if(_Image != null)
				_Image.Dispose();
			if(_CaptionFormat != null)
				_CaptionFormat.Dispose();
			_ImageBitmap = null;
        }
        #endregion Public Methods
    }
}
