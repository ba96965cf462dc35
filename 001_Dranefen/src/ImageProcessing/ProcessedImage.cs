using System.Drawing;
using System.Drawing.Imaging;
using Dranefen.Editor.ToggleStates;
using Dranefen.Editor.ViewModes;
using Dranefen.General;
using Dranefen.ImageIO.Exif;

namespace ImageProcessing
{
	/// <summary>Represents the properties used to define a single image editing session.</summary>
	internal struct		ProcessedImage
	{
		/// <summary>Gets a fully initialized empty session instance.</summary>
		public static readonly ProcessedImage	Empty;

		//////////////////////////////////////////////////////////////
		#region Fields

		/// <summary>Gets or sets the bitmap hosted by the current session.</summary>
		public Bitmap						ResultBitmap;
		/// <summary>Gets or sets the bounding region of the edited image parts.</summary>
		public Rectangle					Bounds;
		/// <summary>Gets or sets the regions of the edited image.</summary>
		public Rectangle[]					Regions;
		/// <summary>Gets or sets the original size of the edited image.</summary>
		public Size							OriginalSize;
		/// <summary>Gets or sets the title used for message boxes.</summary>
		public string						Name;
		/// <summary>Gets or sets the editing operation type represented by the current session.</summary>
		public ToggleState					Operation;
		/// <summary>Gets or sets the mode passed with the metadata editing operation.</summary>
		public ViewMode						MetadataSource;
		/// <summary>Gets or sets the Exif tags used by the current editing operation.</summary>
		public ExifTag[]					Tags;

		#endregion

		#region Methods

		static ProcessedImage()
		{
		}
		/// <summary>Creates a session instance used for the image cropping operation.</summary>
		/// <param name="bitmap">The source bitmap.</param>
		/// <param name="regions">The parts of the bitmap to be copied during the image cropping operation.</param>
		/// <param name="name">The title defined for all message box instances.</param>
		public static ProcessedImage				CreateCrop(Bitmap bitmap, Rectangle[] regions, string name)
		{
			ProcessedImage	image = default(ProcessedImage);

			if (regions == null || regions.Length == 0)
			{
				regions = new Rectangle[] { new Rectangle(0, 0, bitmap.Width, bitmap.Height) };
			}
			image.Bounds = Imaging.GetBoundingBox(regions);
			Bitmap	cropped = new Bitmap(image.Bounds.Width, image.Bounds.Height, bitmap.PixelFormat);
			CopyRegions(bitmap, cropped, regions, image.Bounds);
			image.Operation = ToggleState.Off;
			image.ResultBitmap = cropped;
			image.Regions = regions;
			image.OriginalSize = bitmap.Size;
			image.Name = name;
			return image;
		}
		/// <summary>Creates a session instance used for the image metadata editing operation.</summary>
		/// <param name="tags">The <see cref="Dranefen.ImageIO.Exif.ExifTag" /> array that contains the Exif tags of the operation.</param>
		/// <param name="properties">The <see cref="System.Drawing.Imaging.PropertyItem" /> array that contains
		/// the properties to be stored. Can be a null reference.</param>
		/// <param name="source">The mode stored with the session.</param>
		/// <param name="name">The title defined for all message box instances.</param>
		/// <exception cref="System.OutOfMemoryException">Out of memory.</exception>
		public static ProcessedImage			CreateWithMetadata(ExifTag[] tags, PropertyItem[] properties, ViewMode source, string name)
		{
			ProcessedImage	image;
			
			image = default(ProcessedImage);
			image.Operation = ToggleState.On;
			image.Regions = null;
			image.OriginalSize = Size.Empty;
			image.Name = name;
			image.MetadataSource = source;
			image.Tags = tags;
			if (properties != null)
			{
				image.ResultBitmap = new Bitmap(1, 1, PixelFormat.Format32bppArgb);
				ExifEditor editor = new ExifEditor(image.ResultBitmap);
				foreach (PropertyItem property in properties)
				{
					if (property == null)
					{
						continue;
					}
					editor.SetProperty(property.Type, property.Id, property.Value);
				}
			}
			return image;
		}
		/// <summary>Copies the pixels of the specified source regions into a target drawing surface, offset by the bounding rectangle.</summary>
		/// <param name="source">The source drawing surface.</param>
		/// <param name="target">The target drawing surface.</param>
		/// <param name="regions">An array of rectangles that define source clipping regions.</param>
		/// <param name="bounds">The rectangle whose location is subtracted from the target coordinates.</param>
		public static unsafe void					CopyRegions(Bitmap source, Bitmap target, Rectangle[] regions, Rectangle bounds)
		{
			BitmapData	sourceData = source.LockBits(new Rectangle(Point.Empty, source.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			BitmapData	targetData = target.LockBits(new Rectangle(Point.Empty, target.Size), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

			try
			{
				byte*	sourcePointer = (byte*)(void*)sourceData.Scan0;
				byte*	targetPointer = (byte*)(void*)targetData.Scan0;
				uint*	sourcePixel;
				uint*	targetPixel;

				for (int i = 0; i < regions.Length; i++)
				{
					for (int x = regions[i].Left; x < regions[i].Right; x++)
					{
						for (int y = regions[i].Top; y < regions[i].Bottom; y++)
						{
							sourcePixel = (uint*)(sourcePointer + y * sourceData.Stride + x * 4);
							targetPixel = (uint*)(targetPointer + (y - bounds.Top) * targetData.Stride + (x - bounds.Left) * 4);
							*targetPixel = *sourcePixel;
						}
					}
				}
			}
			finally
			{
				source.UnlockBits(sourceData);
				target.UnlockBits(targetData);
			}
		}
		/// <summary>Copies the pixels of a source drawing surface, offset by the bounding rectangle, back into the specified regions of a target drawing surface.</summary>
		/// <param name="source">The source bitmap.</param>
		/// <param name="target">The target bitmap.</param>
		/// <param name="regions">An array of rectangles that define target regions.</param>
		/// <param name="bounds">The rectangle whose location is subtracted from the source coordinates.</param>
		public static unsafe void					PasteRegions(Bitmap source, Bitmap target, Rectangle[] regions, Rectangle bounds)
		{
			BitmapData	sourceData = source.LockBits(new Rectangle(Point.Empty, source.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			BitmapData	targetData = target.LockBits(new Rectangle(Point.Empty, target.Size), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

			try
			{
				byte*	sourcePointer = (byte*)(void*)sourceData.Scan0;
				byte*	targetPointer = (byte*)(void*)targetData.Scan0;
				uint*	sourcePixel;
				uint*	targetPixel;

				for (int i = 0; i < regions.Length; i++)
				{
					for (int x = regions[i].Left; x < regions[i].Right; x++)
					{
						for (int y = regions[i].Top; y < regions[i].Bottom; y++)
						{
							sourcePixel = (uint*)(sourcePointer + (y - bounds.Top) * sourceData.Stride + (x - bounds.Left) * 4);
							targetPixel = (uint*)(targetPointer + y * targetData.Stride + x * 4);
							*targetPixel = *sourcePixel;
						}
					}
				}
			}
			finally
			{
				source.UnlockBits(sourceData);
				target.UnlockBits(targetData);
			}
		}
		/// <summary>Deinitializes the current editing session.</summary>
		public void									ReleaseBitmap()
		{
			if (ResultBitmap != null)
			{
				ResultBitmap.Dispose();
			}
			Regions = null;
			ResultBitmap = null;
		}

		#endregion
	}
}
