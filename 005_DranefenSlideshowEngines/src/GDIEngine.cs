using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Dranefen.Thumbnails;

namespace Dranefen.Slideshow.Engines
{
	/// <summary>
	/// GDI+ based slideshow engine.
	/// </summary>
	public sealed class GDIEngine : ISlideshowEngine
	{
		SlideshowStage painter;
		/// <summary>
		/// Holdes cached thumbnails
		/// </summary>
		Dictionary<string, Bitmap> thumbCache = new Dictionary<string, Bitmap>();
		/// <summary>
		/// Holdes cache cleanup queue
		/// </summary>
		Queue<string> thumbQueue = new Queue<string>();
		ThumbnailFitTypes imageFitType = ThumbnailFitTypes.FitWithoutStretch;
		short thumbCacheMax = 10;

		#region ISlideshowEngine Properties
		public SlideshowStage PaintSurface
		{
			get { return painter; }
			set { painter = value; }
		}

		public ThumbnailFitTypes ImageFitType
		{
			get { return imageFitType; }
			set { imageFitType = value; }
		}

		public short MaximalImageCaching
		{
			get { return thumbCacheMax; }
			set { thumbCacheMax = value; }
		}

		#endregion

		#region ISlideshowEngine Members

		public void InitializeEngine()
		{
			PaintSurface.SetDoubleBuffer(true);
		}

		public void PrePaint(PaintEventArgs e)
		{
		}

		public void PaintBackground(PaintEventArgs e, Brush paintBrush)
		{
			e.Graphics.FillRectangle(paintBrush, PaintSurface.ClientRectangle);
		}

		public void PaintText(PaintEventArgs e,
			string text, Font font, Color color, PointF position,
			bool shadowed, Color shadowColor, Point shadowOffset,
			float zoom, float angle)
		{
            if (string.IsNullOrEmpty(text))
				return;

			// GDI+ options
			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

			if (angle != 0)
			{
				// coordinate system
				float x = PaintSurface.StageSize.Width * 0.5f;
				float y = PaintSurface.StageSize.Height * 0.5f;

				// translation
				PointF delta = new PointF(x, y);

				// translate coordinate system
				Matrix transform = e.Graphics.Transform;
				// Angle is in radians; 57.29578 converts to the degrees RotateAt expects. The text
				// is rotated about the stage centre.
				transform.RotateAt(angle * 57.29578f, delta);
				e.Graphics.Transform = transform;
			}

			// apply zoom, initial size is 15px on 800px
			font = new Font(font.Name,
				(font.Size * zoom) * (PaintSurface.Width / 800f),
				font.Style);

			// find displacement
			SizeF textSize = e.Graphics.MeasureString(text, font);
			SizeF areaSize = PaintSurface.StageSize;
			// Position is a fraction of the stage: 0 aligns the text to the left or top edge, 1 to
			// the right or bottom edge, 0.5 centres it. Example: stage 800 wide, text 200 wide, X
			// 0.5 gives 800*0.5 - 200*0.5 = 300.
			position = new PointF(
				(areaSize.Width * position.X) - (textSize.Width * position.X),
				(areaSize.Height * position.Y) - (textSize.Height * position.Y));

			// draw shadow
			if (shadowed)
			{
				position.X += shadowOffset.X;
				position.Y += shadowOffset.Y;
				e.Graphics.DrawString(text, font, new SolidBrush(shadowColor), position);
				position.X -= shadowOffset.X;
				position.Y -= shadowOffset.Y;
			}

			// draw text
			e.Graphics.DrawString(text, font, new SolidBrush(color), position);

			// Reset transform
			e.Graphics.ResetTransform();
		}

		public void PaintImage(PaintEventArgs e,
			string imagePath, Point position,
			int alpha, float zoom, float angle)
		{
			// cache if needed
			PreProcessImage(imagePath);

			// safe check
			if (!thumbCache.ContainsKey(imagePath))
				return;
			// A null thumbnail is cached as it stands and simply skipped, so a file that cannot be
			// loaded is not retried on every frame.
			if (thumbCache[imagePath] == null)
				return;

			// Image attributes alpha
			ImageAttributes imageAttrib = new ImageAttributes();
			Bitmap image = thumbCache[imagePath];
			if (alpha != 255)
			{
				ColorMatrix colorMatrix = new ColorMatrix();
				// Matrix33 scales the alpha channel, so alpha 128 draws the picture at about half
				// opacity. Alpha 255 leaves the attributes empty.
				colorMatrix.Matrix33 = alpha / 255f;
				imageAttrib.SetColorMatrix(
					colorMatrix,
					ColorMatrixFlag.Default,
					ColorAdjustType.Bitmap);
			}

			if (angle != 0)
			{
				// translate coordinate system
				PointF delta = new PointF(image.Width * 0.5f, image.Height * 0.5f);
				Matrix transform = e.Graphics.Transform;
				// Rotates about the picture's own centre measured from the origin, not from the
				// drawing position.
				transform.RotateAt(angle * 57.29578f, delta);
				e.Graphics.Transform = transform;
			}

			// Eliminate edge chipping when zooming
			imageAttrib.SetWrapMode(WrapMode.TileFlipXY);
			// Shifts the top-left corner up and left by half the size gained from zooming, so the
			// zoom grows about the picture's centre. Example: a 400px wide picture at zoom 1.5
			// gains 200px and moves 100px left.
			position = new Point(
				(int)(position.X - ((image.Width * zoom - image.Width) * 0.5f)),
				(int)(position.Y - ((image.Height * zoom - image.Height) * 0.5f)));

			// initialize arguments
			Rectangle destRect = new Rectangle(position,
				new Size(
					(int)(image.Width * zoom),
					(int)(image.Height * zoom)));

			// draw bitmap
			e.Graphics.DrawImage(image,
				destRect, 0, 0, image.Width, image.Height,
				GraphicsUnit.Pixel, imageAttrib);

			// Reset transform
			e.Graphics.ResetTransform();
		}

		public void PostPaint(PaintEventArgs e)
		{

		}

		public void FinalizeEngine()
		{
			ClearResources();
			// After this, PreProcessImage and PaintImage can no longer be called on this engine.
			this.thumbCache = null;
		}

		/// <summary>
		/// Just prepares image for painting.
		/// </summary>
		/// <param name="imagePath"></param>
		public void PreProcessImage(string imagePath)
		{
			if (!thumbCache.ContainsKey(imagePath))
			{
				// Create attributes
				ThumbnailAttributes ta = new ThumbnailAttributes(
					PaintSurface.StageSize,
					imageFitType);
				ta.BackgroundBrush = PaintSurface.BackgroundBrush;

				// Create thumbnail & Add to cache
				thumbCache.Add(imagePath,
					ThumbnailCreator.FromFile(
						imagePath, ta));

				//Add to queue
				thumbQueue.Enqueue(imagePath);

				// See if there is queueing problem
				// Evicts in insertion order, oldest first, so the cache never holds more than
				// thumbCacheMax entries after an add. The picture just added is never dropped when
				// the limit is at least 1.
				if (thumbCache.Count > thumbCacheMax)
				{
					string oldest = thumbQueue.Dequeue();
					if (thumbCache.ContainsKey(oldest))
						if (thumbCache[oldest] != null)
						{
							thumbCache[oldest].Dispose();
							thumbCache[oldest] = null;
						}
					thumbCache.Remove(oldest);
				}
			}
		}

		/// <summary>
		/// Reprocesses all resources - usefull when using for example 
		/// PreferredGraphicsSize = (screen x 0.75) and we would like to make transition to fullscreen view.
		/// </summary>
		public void ReprocessResources()
		{
			// Hold our collection
			if (this.thumbCache != null)
			{
				// Copies the keys first, because the loop removes and re-adds entries and a
				// dictionary cannot change while it is enumerated.
				string[] forDeletion = new string[thumbCache.Count];
				thumbCache.Keys.CopyTo(forDeletion, 0);
				for (int n = 0; n < forDeletion.Length;n++)
				{
					string one = forDeletion[n];
					if (thumbCache.ContainsKey(one))
						if (thumbCache[one] != null)
						{
							thumbCache[one].Dispose();
							thumbCache[one] = null;
						}
					thumbCache.Remove(one);
					// Keeps the queue the same length as the cache, because PreProcessImage
					// enqueues the key again right after this.
					thumbQueue.Dequeue();
					PreProcessImage(one);
				}
			}
		}

		public void ClearResources()
		{
			if (this.thumbCache != null)
			{
				foreach (KeyValuePair<string, Bitmap> one in this.thumbCache)
					if (one.Value != null)
						one.Value.Dispose();

				// The queue is emptied with the cache, so it holds no keys that are no longer in
				// the cache.
				this.thumbCache.Clear();
				this.thumbQueue.Clear();
			}
		}

		#endregion

		#region IEngine Members


		void ISlideshowEngine.OnFullScreenModeChanged()
		{
			
		}

		#endregion
	}
}
