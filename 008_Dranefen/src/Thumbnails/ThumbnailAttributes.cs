using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Dranefen.Thumbnails
{
	/// <summary>
	/// Settings for one thumbnail run; disposing it also disposes the background brush and every
	/// pattern bitmap.
	/// </summary>
	public sealed class ThumbnailAttributes : IDisposable
	{
		public Size Size = new Size(128, 128);
		public ThumbnailFitTypes FitType = ThumbnailFitTypes.ProportionalFit;
		public VerticalAlignmentTypes VerticalAlignment = VerticalAlignmentTypes.Center;
		public HorizontalAlignmentTypes HorizontalAlignment = HorizontalAlignmentTypes.Center;
		public Brush BackgroundBrush = new SolidBrush(Color.White);
		public BitmapCollection Patterns = new BitmapCollection();
		public InterpolationMode InterpolationMode = InterpolationMode.High;
		public bool LeaveEmptyRegions = true;

		/// <summary>
		/// Paths already added through FastAddPattern, so the same file is not rendered and added
		/// twice.
		/// </summary>
		private string[] fastAddPatterns = new string[0];

		public ThumbnailAttributes()
		{
		}

		public ThumbnailAttributes(Size size, ThumbnailFitTypes fitType)
		{
			this.Size = size;
			this.FitType = fitType;
		}

		/// <summary>
		/// This is a faster way to add patterns which prevents tham from being processed for each image (but only once!).
		/// Do NOT use this if you use different size for each image.
		/// Do NOT use this more then once for the same image with the same parameters!
		/// You may use later on Add* methods instead.
		/// </summary>
		public void FastAddPattern(string patternPath)
		{
			// The temporary attributes are disposed right after the pattern is rendered, which
			// also disposes their default white brush.
			using(ThumbnailAttributes patternAttributes = new ThumbnailAttributes())
			{
				FastAddPattern(patternPath, patternAttributes);
			}
		}

		/// <summary>
		/// This is a faster way to add patterns which prevents tham from being processed for each image (but only once!).
		/// Do NOT use this if you use different size for each image.
		/// Do NOT use this more then once for the same image with the same parameters!
		/// </summary>
		public void FastAddPattern(string patternPath, ThumbnailAttributes patternAttributes)
		{
			// A path already added is skipped; bitmap overloads have no such check and add every
			// call.
			if(Array.IndexOf(fastAddPatterns, patternPath) >= 0)
				return;

			// The pattern is rendered once at this thumbnail size with no background, so it stays
			// transparent and can be drawn over each thumbnail without rescaling.
			patternAttributes.Size = this.Size;
			patternAttributes.BackgroundBrush = null;

			// Growing by one each time is fine for the few patterns expected.
			Array.Resize(ref fastAddPatterns, fastAddPatterns.Length + 1);
			fastAddPatterns[fastAddPatterns.Length - 1] = patternPath;
			
			// If the file cannot be read, FromFile returns null and a null entry is added.
			this.Patterns.Add(ThumbnailCreator.FromFile(patternPath, patternAttributes));
		}

		/// <summary>
		/// This is a faster way to add patterns which prevents tham from being processed for each image (but only once!).
		/// In other words, the better use of this method is to call it once before processing of the current image file.
		/// Do NOT use this if you use different size for each image.
		/// Do NOT use this more then once for the same image with the same parameters!
		/// You may use later on Add* methods instead.
		/// </summary>
		public void FastAddPattern(Bitmap patternBitmap)
		{
			using(ThumbnailAttributes patternAttributes = new ThumbnailAttributes())
			{
				FastAddPattern(patternBitmap, patternAttributes);
			}
		}

		/// <summary>
		/// This is a faster way to add patterns which prevents tham from being processed for each image (but only once!).
		/// In other words, the better use of this method is to call it once before processing of the current image file.
		/// Do NOT use this if you use different size for each image.
		/// Do NOT use this more then once for the same image with the same parameters!
		/// </summary>
		public void FastAddPattern(Bitmap patternBitmap, ThumbnailAttributes patternAttributes)
		{
			patternAttributes.Size = this.Size;
			patternAttributes.BackgroundBrush = null;

			this.Patterns.Add(ThumbnailCreator.FromImage(patternBitmap, patternAttributes));
		}

		public void ClearPatterns()
		{
			this.Patterns.Clear();
			// Resetting the path list lets the same files be fast-added again after clearing.
			this.fastAddPatterns = new string[0];
		}

		public void Dispose()
		{
			if(this.BackgroundBrush != null)
				BackgroundBrush.Dispose();
			if(this.Patterns != null)
				Patterns.Dispose();
			// Nulling the path list makes a later FastAddPattern by path throw.
			this.fastAddPatterns = null;
		}
	}
}
