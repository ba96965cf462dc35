using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZalbeTia
{
	/// <summary>
	/// A zoomable image viewer: fits or zooms the image, pans it by dragging (or with ScrollOffset),
	/// shows an overview of the visible part (the image tracker) and lets the user draw a
	/// rectangular selection in image coordinates.
	/// </summary>
	public class AdvancedPictureBox : Control
	{
		/// <summary>
		/// Autofit fits the image to the view and keeps fitting it when the view is resized;
		/// BestFit fits it once; ShrinkToFit fits only an image larger than the view; Bicubic shows
		/// it at its own size.
		/// </summary>
		public enum FitTypes
		{
			Autofit,
			Bicubic,
			ShrinkToFit,
			BestFit
		}

		/// <summary>
		/// Kinds of selection the editor offers with this viewer.
		/// </summary>
		public enum SelectionTypes
		{
			None,
			Cropping,
			All,
			SelectionFromRectangle
		}

		private const int TrackerSize = 100;

		private Image image;
		private Bitmap resampledImage;
		private Bitmap trackerImage;
		private float zoom = 1f;
		private bool autoFit;
		private Point scrollOffset;
		private bool showImageTracker;

		private Region selection = new Region(RectangleF.Empty);
		private bool allowSelection;
		private bool drawSelection = true;
		private bool resetSelectionOnSameLocation = true;
		private bool isSelecting;
		private bool isSelectionMoving;
		private bool isPanning;
		private GraphicsPath lastSelection = new GraphicsPath();
		private Point selectionOffset;
		private Point mouseDownLocation;
		private Point mouseDownScrollOffset;

		public AdvancedPictureBox()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.Selectable, true);
			BackColor = Color.White;
		}

		public event EventHandler ZoomChanged;

		#region Properties
		[DefaultValue(null)]
		public Image Image
		{
			get { return image; }
			set
			{
				image = value;
				UpdateImageTracker();
				if (autoFit)
					Fit(FitTypes.Autofit);
				else
				{
					ClampScrollOffset();
					SetResampledImage();
				}
				Invalidate();
			}
		}

		/// <summary>
		/// Scale of the shown image (1 = its own size).
		/// </summary>
		[DefaultValue(1f)]
		public float Zoom
		{
			get { return zoom; }
			set
			{
				autoFit = false;
				SetZoom(value);
			}
		}

		/// <summary>
		/// How far the shown image is scrolled (pixels of the view).
		/// </summary>
		[Browsable(false)]
		public Point ScrollOffset
		{
			get { return scrollOffset; }
			set
			{
				scrollOffset = value;
				ClampScrollOffset();
				Invalidate();
			}
		}

		/// <summary>
		/// Shows an overview of the image with the visible part marked, while the image is larger
		/// than the view.
		/// </summary>
		[DefaultValue(false)]
		public bool ShowImageTracker
		{
			get { return showImageTracker; }
			set
			{
				showImageTracker = value;
				Invalidate();
			}
		}

		/// <summary>
		/// The selection, in image coordinates.
		/// </summary>
		[Browsable(false)]
		public Region Selection
		{
			get { return selection; }
			set
			{
				selection = value ?? new Region(RectangleF.Empty);
				Invalidate();
			}
		}

		/// <summary>
		/// The rectangles the selection is made of, in image coordinates.
		/// </summary>
		[Browsable(false)]
		public RectangleF[] SelectionRectangles
		{
			get
			{
				using (Matrix matrix = new Matrix())
					return selection.GetRegionScans(matrix);
			}
		}

		/// <summary>
		/// Lets a drag with the left button draw (or move) the selection instead of panning.
		/// </summary>
		[DefaultValue(false)]
		public bool AllowSelection
		{
			get { return allowSelection; }
			set { allowSelection = value; }
		}

		/// <summary>
		/// Draws the outline of the selection over the image.
		/// </summary>
		[DefaultValue(true)]
		public bool DrawSelection
		{
			get { return drawSelection; }
			set
			{
				drawSelection = value;
				Invalidate();
			}
		}

		/// <summary>
		/// A click without a drag clears the selection.
		/// </summary>
		[DefaultValue(true)]
		public bool ResetSelectionOnSameLocation
		{
			get { return resetSelectionOnSameLocation; }
			set { resetSelectionOnSameLocation = value; }
		}

		/// <summary>True while a selection is drawn or moved with the mouse.</summary>
		[Browsable(false)]
		public bool IsSelecting
		{
			get { return isSelecting; }
		}

		/// <summary>True while the selection is moved with the mouse.</summary>
		[Browsable(false)]
		public bool IsSelectionMoving
		{
			get { return isSelectionMoving; }
		}

		/// <summary>
		/// The selection being drawn (or the one being moved, before the move), in image
		/// coordinates.
		/// </summary>
		[Browsable(false)]
		public GraphicsPath LastSelection
		{
			get { return lastSelection; }
		}

		/// <summary>
		/// How far the selection being moved has been dragged (pixels of the view).
		/// </summary>
		[Browsable(false)]
		public Point SelectionOffset
		{
			get { return selectionOffset; }
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Sets the zoom by the fit type.
		/// </summary>
		public void Fit(FitTypes fitType)
		{
			if (image == null)
			{
				autoFit = fitType == FitTypes.Autofit;
				return;
			}

			float fit = Math.Min((float)ClientSize.Width / image.Width, (float)ClientSize.Height / image.Height);
			if (fit <= 0)
				fit = 1f;

			switch (fitType)
			{
				case FitTypes.Bicubic:
					SetZoom(1f);
					break;
				case FitTypes.ShrinkToFit:
					SetZoom(Math.Min(1f, fit));
					break;
				default:
					SetZoom(fit);
					break;
			}
			autoFit = fitType == FitTypes.Autofit;
		}

		/// <summary>
		/// Keeps a copy of the image resampled (bicubic) at the current zoom, drawn instead of
		/// scaling the image on each paint; a changed image (a new frame) calls it again. At actual
		/// size too: the copy is 32-bit, and under Mono a 24-bit image larger than the view drawn
		/// unscaled on the screen shows nothing (cairo sends it to the X server by shared memory).
		/// </summary>
		public void SetResampledImage()
		{
			if (resampledImage != null)
			{
				resampledImage.Dispose();
				resampledImage = null;
			}
			if (image == null)
				return;

			Size size = ShownSize;
			if (size.Width <= 0 || size.Height <= 0 || (long)size.Width * size.Height > 64L * 1024 * 1024)
				return;

			resampledImage = new Bitmap(size.Width, size.Height);
			using (Graphics g = Graphics.FromImage(resampledImage))
			{
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.PixelOffsetMode = PixelOffsetMode.HighQuality;
				g.DrawImage(image, new Rectangle(Point.Empty, size));
			}
			Invalidate();
		}

		/// <summary>
		/// Rebuilds the overview of the image tracker from the image.
		/// </summary>
		public void UpdateImageTracker()
		{
			if (trackerImage != null)
			{
				trackerImage.Dispose();
				trackerImage = null;
			}
			if (image == null)
				return;

			float scale = Math.Min((float)TrackerSize / image.Width, (float)TrackerSize / image.Height);
			Size size = new Size(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
			trackerImage = new Bitmap(size.Width, size.Height);
			using (Graphics g = Graphics.FromImage(trackerImage))
			{
				g.InterpolationMode = InterpolationMode.HighQualityBilinear;
				g.DrawImage(image, new Rectangle(Point.Empty, size));
			}
			Invalidate();
		}

		/// <summary>
		/// Converts a rectangle of the image to view coordinates.
		/// </summary>
		public Rectangle ImageToScreen(Rectangle rectangle)
		{
			Point origin = ImageOrigin;
			return new Rectangle(
				origin.X + (int)Math.Round(rectangle.X * zoom),
				origin.Y + (int)Math.Round(rectangle.Y * zoom),
				(int)Math.Round(rectangle.Width * zoom),
				(int)Math.Round(rectangle.Height * zoom));
		}

		/// <summary>
		/// Converts a point of the view to image coordinates.
		/// </summary>
		public PointF ScreenToImage(Point point)
		{
			Point origin = ImageOrigin;
			return new PointF((point.X - origin.X) / zoom, (point.Y - origin.Y) / zoom);
		}
		#endregion

		#region Layout
		/// <summary>Size of the image at the current zoom.</summary>
		private Size ShownSize
		{
			get
			{
				if (image == null)
					return Size.Empty;
				return new Size((int)Math.Round(image.Width * zoom), (int)Math.Round(image.Height * zoom));
			}
		}

		/// <summary>
		/// Where the image's top left corner is drawn: centred while it fits, else moved by the
		/// scroll offset.
		/// </summary>
		private Point ImageOrigin
		{
			get
			{
				Size shown = ShownSize;
				int x = shown.Width <= ClientSize.Width ? (ClientSize.Width - shown.Width) / 2 : -scrollOffset.X;
				int y = shown.Height <= ClientSize.Height ? (ClientSize.Height - shown.Height) / 2 : -scrollOffset.Y;
				return new Point(x, y);
			}
		}

		private void SetZoom(float value)
		{
			if (value < 0.01f)
				value = 0.01f;
			if (value == zoom && resampledImage != null)
				return;

			// The point in the middle of the view stays in the middle.
			PointF center = ScreenToImage(new Point(ClientSize.Width / 2, ClientSize.Height / 2));
			zoom = value;
			scrollOffset = new Point((int)(center.X * zoom - ClientSize.Width / 2), (int)(center.Y * zoom - ClientSize.Height / 2));
			ClampScrollOffset();
			SetResampledImage();
			Invalidate();

			if (ZoomChanged != null)
				ZoomChanged(this, EventArgs.Empty);
		}

		private void ClampScrollOffset()
		{
			Size shown = ShownSize;
			int maxX = Math.Max(0, shown.Width - ClientSize.Width);
			int maxY = Math.Max(0, shown.Height - ClientSize.Height);
			scrollOffset = new Point(Math.Max(0, Math.Min(maxX, scrollOffset.X)), Math.Max(0, Math.Min(maxY, scrollOffset.Y)));
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (autoFit)
				Fit(FitTypes.Autofit);
			else
				ClampScrollOffset();
		}
		#endregion

		#region Painting
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			if (image != null)
			{
				Point origin = ImageOrigin;
				Size shown = ShownSize;
				if (resampledImage != null && resampledImage.Size == shown)
					g.DrawImageUnscaled(resampledImage, origin);
				else
				{
					g.InterpolationMode = zoom > 1f ? InterpolationMode.NearestNeighbor : InterpolationMode.HighQualityBilinear;
					g.PixelOffsetMode = PixelOffsetMode.Half;
					g.DrawImage(image, new Rectangle(origin, shown));
				}

				if (drawSelection)
					PaintSelection(g);

				if (showImageTracker && trackerImage != null && (shown.Width > ClientSize.Width || shown.Height > ClientSize.Height))
					PaintImageTracker(g, shown);
			}
			base.OnPaint(e);
		}

		private void PaintSelection(Graphics g)
		{
			using (Pen pen = new Pen(Color.White, 1f))
			using (Pen dash = new Pen(Color.Black, 1f))
			{
				dash.DashStyle = DashStyle.Dash;
				foreach (RectangleF rectangle in isSelecting && !isSelectionMoving ? new RectangleF[] { lastSelection.GetBounds() } : SelectionRectangles)
				{
					Rectangle shown = ImageToScreen(Rectangle.Round(rectangle));
					if (isSelectionMoving)
						shown.Offset(selectionOffset);
					if (shown.Width <= 0 || shown.Height <= 0)
						continue;
					g.DrawRectangle(pen, shown);
					g.DrawRectangle(dash, shown);
				}
			}
		}

		private void PaintImageTracker(Graphics g, Size shown)
		{
			Rectangle bounds = new Rectangle(ClientSize.Width - trackerImage.Width - 8, ClientSize.Height - trackerImage.Height - 8, trackerImage.Width, trackerImage.Height);
			g.DrawImageUnscaled(trackerImage, bounds.Location);
			g.DrawRectangle(Pens.Gray, bounds);

			float scale = (float)trackerImage.Width / shown.Width;
			Point origin = ImageOrigin;
			Rectangle visible = new Rectangle(
				bounds.X + (int)(Math.Max(0, -origin.X) * scale),
				bounds.Y + (int)(Math.Max(0, -origin.Y) * scale),
				(int)(Math.Min(shown.Width, ClientSize.Width) * scale),
				(int)(Math.Min(shown.Height, ClientSize.Height) * scale));
			g.DrawRectangle(Pens.Red, visible);
		}
		#endregion

		#region Mouse
		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			mouseDownLocation = e.Location;
			mouseDownScrollOffset = scrollOffset;

			if (e.Button == MouseButtons.Left && image != null)
			{
				if (allowSelection)
				{
					isSelecting = true;
					PointF start = ScreenToImage(e.Location);
					isSelectionMoving = selection.IsVisible(start);
					selectionOffset = Point.Empty;
					lastSelection.Reset();
					if (isSelectionMoving)
						foreach (RectangleF rectangle in SelectionRectangles)
							lastSelection.AddRectangle(rectangle);
					else
						lastSelection.AddRectangle(new RectangleF(start, SizeF.Empty));
				}
				else
					isPanning = true;
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (isPanning)
				ScrollOffset = new Point(mouseDownScrollOffset.X - (e.X - mouseDownLocation.X), mouseDownScrollOffset.Y - (e.Y - mouseDownLocation.Y));
			else if (isSelecting)
			{
				if (isSelectionMoving)
					selectionOffset = new Point(e.X - mouseDownLocation.X, e.Y - mouseDownLocation.Y);
				else
				{
					PointF start = ScreenToImage(mouseDownLocation);
					PointF end = ScreenToImage(e.Location);
					lastSelection.Reset();
					lastSelection.AddRectangle(RectangleF.FromLTRB(Math.Min(start.X, end.X), Math.Min(start.Y, end.Y), Math.Max(start.X, end.X), Math.Max(start.Y, end.Y)));
				}
				Invalidate();
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (isSelecting)
			{
				if (e.Location == mouseDownLocation)
				{
					if (resetSelectionOnSameLocation)
						selection.MakeEmpty();
				}
				else if (isSelectionMoving)
				{
					using (Matrix move = new Matrix())
					{
						move.Translate(selectionOffset.X / zoom, selectionOffset.Y / zoom);
						selection.Transform(move);
					}
				}
				else
					selection = new Region(lastSelection);

				isSelecting = false;
				isSelectionMoving = false;
				selectionOffset = Point.Empty;
				Invalidate();
			}
			isPanning = false;
			base.OnMouseUp(e);
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (resampledImage != null)
					resampledImage.Dispose();
				if (trackerImage != null)
					trackerImage.Dispose();
				lastSelection.Dispose();
				selection.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
