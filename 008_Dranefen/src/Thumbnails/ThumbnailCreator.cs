using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Dranefen.General;

namespace Dranefen.Thumbnails
{
#if DUPLICATE_THUMBNAIL_ENUMS // declared in Enums.cs
	/// <summary>
	/// Specifies the method used in scaling the image.
	/// </summary>
	public enum ThumbnailFitTypes
	{
		/// <summary>
		/// Zoom. Keeps proportions of the image.
		/// </summary>
		ProportionalFit,
		/// <summary>
		/// Distort. Fills whole region by stretching image.
		/// </summary>
		StretchToFit,
		/// <summary>
		/// No resizing: images are resized only when they don't fit the region. Keeps proportions of the image.
		/// </summary>
		FitWithoutStretch,
		/// <summary>
		/// No resizing. Aligns original image on the thumbnail.
		/// </summary>
		NoResize,
	}
	/// <summary>
	/// Specifies vertical image align.
	/// </summary>
	public enum VerticalAlignmentTypes
	{
		/// <summary>
		/// Orients the image to the top of the thumbnail region.
		/// </summary>
		Top,
		/// <summary>
		/// Centers the image into the thumbnail region.
		/// </summary>
		Center,
		/// <summary>
		/// Orients the image to the bottom of the thumbnail region.
		/// </summary>
		Bottom,
	}
	/// <summary>
	/// Specifies horizontal image align.
	/// </summary>
	public enum HorizontalAlignmentTypes
	{
		/// <summary>
		/// Orients the image to the left of the thumbnail region.
		/// </summary>
		Left,
		/// <summary>
		/// Centers the image into the thumbnail region.
		/// </summary>
		Center,
		/// <summary>
		/// Orients the image to the right of the thumbnail region.
		/// </summary>
		Right,
	}
#endif

	/// <summary>
	/// Provides methods for creating thumbnails.
	/// </summary>
	public static class ThumbnailCreator
	{		
		public static Bitmap FromImage(Image sourceImage)
		{
			return FromImage(sourceImage, new ThumbnailAttributes(), 0);
		}			

		public static Bitmap FromImage(Image sourceImage, int frame)
		{
			return FromImage(sourceImage, new ThumbnailAttributes(), frame);
		}

		public static Bitmap FromImage(Image sourceImage, ThumbnailAttributes thumbnailAttributes)
		{
			return FromImage(sourceImage, thumbnailAttributes, 0);
		}

		/// <summary>
		/// Returns null for a null source and a 1x1 bitmap for a non-positive target size.
		/// Selecting a frame changes the caller's image state.
		/// </summary>
		public static Bitmap FromImage(Image sourceImage, ThumbnailAttributes thumbnailAttributes, int frame)
		{
			if(sourceImage == null)
				return null;

			if(frame > 0)
			{
				// Only the first frame dimension is used; an out-of-range frame leaves the current
				// frame active.
				var dimension = new FrameDimension(sourceImage.FrameDimensionsList[0]);
				var frameCount = sourceImage.GetFrameCount(dimension);
				if(frame < frameCount)
					sourceImage.SelectActiveFrame(dimension, frame);
			}

			Size thumbnailSize = thumbnailAttributes.Size;
			if(thumbnailSize.Width <= 0 || thumbnailSize.Height <= 0)
				return new Bitmap(1, 1);

			Bitmap thumbnailBitmap = null;						
			// Source pixels per thumbnail pixel; e.g. 400 wide into 100 gives 4.
			float wThumbnailScale = (float)sourceImage.Width / (float)thumbnailSize.Width;
			float hThumbnailScale = (float)sourceImage.Height / (float)thumbnailSize.Height;

			// Without empty regions the proportional thumbnail shrinks to the image's shape, e.g.
			// 400x200 into 128x128 gives 128x64.
			if(!thumbnailAttributes.LeaveEmptyRegions && thumbnailAttributes.FitType == ThumbnailFitTypes.ProportionalFit)
			{
				// vertical resize
				if((float)sourceImage.Width / (float)sourceImage.Height > (float)thumbnailSize.Width / thumbnailSize.Height)
					thumbnailSize.Height = (int)(sourceImage.Height / wThumbnailScale);
				else // horizontal resize
					thumbnailSize.Width = (int)(sourceImage.Width / hThumbnailScale);
			}
			// Recomputed because the target size may have just shrunk.
			wThumbnailScale = (float)sourceImage.Width / (float)thumbnailSize.Width;
			hThumbnailScale = (float)sourceImage.Height / (float)thumbnailSize.Height;

			// A very thin image can round a dimension down to 0 here.
			if(thumbnailSize.Width <= 0 || thumbnailSize.Height <= 0)
				return new Bitmap(1, 1);
			thumbnailBitmap = new Bitmap(thumbnailSize.Width, thumbnailSize.Height);

			// Matching the source DPI makes DrawImage scale by pixels instead of physical size
			// while drawing. A source without a resolution (JPEG with aspect-only density under
			// Mono) keeps the new bitmap's.
			if (sourceImage.HorizontalResolution > 0 && sourceImage.VerticalResolution > 0)
				thumbnailBitmap.SetResolution(sourceImage.HorizontalResolution, sourceImage.VerticalResolution);

			int nx = 0, ny = 0;
			Size sourceSize = Size.Empty;

			using(Graphics g = Graphics.FromImage(thumbnailBitmap))
			{
				g.InterpolationMode = thumbnailAttributes.InterpolationMode;
				if(thumbnailAttributes.BackgroundBrush != null)
					g.FillRectangle(thumbnailAttributes.BackgroundBrush, new Rectangle(default(Point), thumbnailSize));

				switch(thumbnailAttributes.FitType)
				{
					case ThumbnailFitTypes.StretchToFit:
						g.DrawImage(sourceImage, new Rectangle(default(Point), thumbnailSize));
						break;
					// Crops a centered region of the source's shorter side, shaped like the
					// thumbnail, and scales it to fill. E.g. source 400x300, thumbnail 128x64:
					// crop 300x150.
					case ThumbnailFitTypes.FitWithoutStretch:
						int minDimension = sourceImage.Width < sourceImage.Height ? sourceImage.Width : sourceImage.Height;
						int maxThumbnailDimension = thumbnailSize.Width > thumbnailSize.Height ? thumbnailSize.Width : thumbnailSize.Height;
						int cropWidth = minDimension * thumbnailSize.Width / maxThumbnailDimension;
						int cropHeight = minDimension * thumbnailSize.Height / maxThumbnailDimension;

						switch(thumbnailAttributes.HorizontalAlignment)
						{
							case HorizontalAlignmentTypes.Center:
								nx = (sourceImage.Width - cropWidth) / 2;
								break;
							case HorizontalAlignmentTypes.Right:
								nx = sourceImage.Width - cropWidth;
								break;
						}

						switch(thumbnailAttributes.VerticalAlignment)
						{
							case VerticalAlignmentTypes.Center:
								ny = (sourceImage.Height - cropHeight) / 2;
								break;
							case VerticalAlignmentTypes.Bottom:
								ny = sourceImage.Height - cropHeight;
								break;
						}
						
						g.DrawImage(sourceImage,
							new Rectangle(new Point(0, 0), new Size(thumbnailSize.Width, thumbnailSize.Height)),
							new Rectangle(new Point(nx, ny), new Size(cropWidth, cropHeight)),
							GraphicsUnit.Pixel);
						break;
					// Draws at original size; a negative offset means the image is larger and gets
					// clipped.
					case ThumbnailFitTypes.NoResize:
						switch(thumbnailAttributes.HorizontalAlignment)
						{
							case HorizontalAlignmentTypes.Right:
								nx = thumbnailSize.Width - sourceImage.Width;
								break;
							case HorizontalAlignmentTypes.Center:
								nx = (thumbnailSize.Width - sourceImage.Width) / 2;
								break;
						}

						switch(thumbnailAttributes.VerticalAlignment)
						{
							case VerticalAlignmentTypes.Bottom:
								ny = thumbnailSize.Height - sourceImage.Height;
								break;
							case VerticalAlignmentTypes.Center:
								ny = (thumbnailSize.Height - sourceImage.Height) / 2;
								break;
						}
						
						g.DrawImageUnscaled(sourceImage, new Point(nx, ny));
						break;
					default:
						// Proportional fit: scale by the ratio of the limiting side, rounded up so
						// no gap is left at the edge.
						sourceSize = new Size();
						float normalizedAspect = (float)thumbnailSize.Width / (float)thumbnailSize.Height;
						if(normalizedAspect > (float)sourceImage.Width / (float)sourceImage.Height)
							sourceSize = new Size((int)Math.Ceiling((double)(sourceImage.Width / hThumbnailScale)),
								(int)Math.Ceiling((double)(sourceImage.Height / hThumbnailScale)));
						else
							sourceSize = new Size((int)Math.Ceiling((double)(sourceImage.Width / wThumbnailScale)),
								(int)Math.Ceiling((double)(sourceImage.Height / wThumbnailScale)));

						// Here nx holds the vertical offset and ny the horizontal one, hence
						// Point(ny, nx) below.
						switch(thumbnailAttributes.VerticalAlignment)
						{
							case VerticalAlignmentTypes.Bottom:
								nx = thumbnailSize.Height - sourceSize.Height;
								break;
							case VerticalAlignmentTypes.Center:
								nx = (thumbnailSize.Height - sourceSize.Height) / 2;
								break;
						}
						
						switch(thumbnailAttributes.HorizontalAlignment)
						{
							case HorizontalAlignmentTypes.Right:
								ny = thumbnailSize.Width - sourceSize.Width;
								break;
							case HorizontalAlignmentTypes.Center:
								ny = (thumbnailSize.Width - sourceSize.Width) / 2;
								break;
						}
						
						Point p = new Point(ny, nx);
						g.DrawImage(sourceImage, new Rectangle(p, sourceSize));
						break;
				}

				// Patterns are stretched over the whole thumbnail in the order they were added.
				if(thumbnailAttributes.Patterns.Count > 0)
				{
					foreach(Bitmap pattern in thumbnailAttributes.Patterns)
						if(pattern != null)
							g.DrawImage(pattern, 0, 0, thumbnailSize.Width, thumbnailSize.Height);
				}
			}

			// A fixed 96 DPI on output gives callers a predictable resolution whatever the source
			// had.
			thumbnailBitmap.SetResolution(96, 96);

			return thumbnailBitmap;
		}

		public static Bitmap FromFile(string imagePath)
		{
			return FromFile(imagePath, new ThumbnailAttributes(), 0, true);
		}

		public static Bitmap FromFile(string imagePath, int frame)
		{
			return FromFile(imagePath, new ThumbnailAttributes(), frame, true);
		}

		public static Bitmap FromFile(string imagePath, ThumbnailAttributes thumbnailAttributes)
		{
			return FromFile(imagePath, thumbnailAttributes, 0, true);
		}

		public static Bitmap FromFile(string imagePath, ThumbnailAttributes thumbnailAttributes, int frame)
		{
			return FromFile(imagePath, thumbnailAttributes, frame, true);
		}

		public static Bitmap FromFile(string imagePath, ThumbnailAttributes thumbnailAttributes, bool fast)
		{
			return FromFile(imagePath, thumbnailAttributes, 0, fast);
		}

		public static Bitmap FromFile(string imagePath, ThumbnailAttributes thumbnailAttributes, int frame, bool fast)
		{
			Bitmap image = null;
			Bitmap thumbnail = null;

			try
			{				
				// When fast is true, image data is not validated on load, which is quicker. Any
				// load or draw error is swallowed and null is returned.
				using(FileStream imageFile = File.OpenRead(imagePath))
				{
					// A non-Bitmap image becomes null here, and FromImage then returns null.
					image = Image.FromStream(imageFile, true, !fast) as Bitmap;
					thumbnail = FromImage(image, thumbnailAttributes, frame);
				}
			}
			catch {}
			finally
			{
				// The source is always disposed; the thumbnail is a separate bitmap.
				Memory.DisposeObject(image);
			}

			if(thumbnail != null)
				return thumbnail;

			return null;
		}
	}
}
