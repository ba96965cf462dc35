using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Dranefen.General
{
	/// <summary>
	/// Image helpers shared by the parts.
	/// </summary>
	public static class Imaging
	{
		public static ImageCodecInfo GetCodecFromFormat(ImageFormat format)
		{
			foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
			{
				if (codec.FormatID == format.Guid)
					return codec;
			}
			return null;
		}

		/// <summary>
		/// Gets the encoder whose extension list (such as "*.JPG;*.JPEG") holds the file's extension, or null.
		/// </summary>
		public static ImageCodecInfo GetCodecFromFilename(string filename)
		{
			string extension = Path.GetExtension(filename);
			if (string.IsNullOrEmpty(extension))
				return null;
			foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
			{
				foreach (string pattern in codec.FilenameExtension.Split(';'))
				{
					if (string.Equals(pattern.Trim().TrimStart('*'), extension, StringComparison.OrdinalIgnoreCase))
						return codec;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the encoder parameters for the best quality: full quality for JPEG, none (the encoder's own) for the others.
		/// </summary>
		public static EncoderParameters GetBestQualityParams(ImageCodecInfo codec)
		{
			if (codec != null && codec.FormatID == ImageFormat.Jpeg.Guid)
			{
				EncoderParameters parameters = new EncoderParameters(1);
				parameters.Param[0] = new EncoderParameter(Encoder.Quality, 100L);
				return parameters;
			}
			return new EncoderParameters(0);
		}

		/// <summary>
		/// Paints every pixel of the bitmap with the color. Each pixel keeps its own alpha, so the shape stays;
		/// with useColorAlpha the alpha is also scaled by the color's alpha.
		/// </summary>
		public static unsafe void FillColor(Bitmap bitmap, Color color, bool useColorAlpha)
		{
			Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
			BitmapData data = bitmap.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			try
			{
				for (int y = 0; y < data.Height; y++)
				{
					byte* p = (byte*)data.Scan0 + y * data.Stride;
					for (int x = 0; x < data.Width; x++, p += 4)
					{
						p[0] = color.B;
						p[1] = color.G;
						p[2] = color.R;
						if (useColorAlpha)
							p[3] = (byte)(p[3] * color.A / 255);
					}
				}
			}
			finally
			{
				bitmap.UnlockBits(data);
			}
		}

		/// <summary>
		/// Multiplies the image's alpha by the mask's alpha, pixel by pixel (the mask is used at pixel scale).
		/// </summary>
		public static unsafe void ApplyMask(Bitmap image, Bitmap mask)
		{
			Rectangle rect = new Rectangle(0, 0, Math.Min(image.Width, mask.Width), Math.Min(image.Height, mask.Height));
			BitmapData data = image.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			BitmapData maskData = mask.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			try
			{
				for (int y = 0; y < rect.Height; y++)
				{
					byte* p = (byte*)data.Scan0 + y * data.Stride;
					byte* m = (byte*)maskData.Scan0 + y * maskData.Stride;
					for (int x = 0; x < rect.Width; x++, p += 4, m += 4)
						p[3] = (byte)(p[3] * m[3] / 255);
				}
			}
			finally
			{
				mask.UnlockBits(maskData);
				image.UnlockBits(data);
			}
		}

		/// <summary>
		/// Converts RGB to hue (0-360), saturation (0-1) and value (0-1).
		/// </summary>
		public static void RGBtoHSV(byte r, byte g, byte b, out float h, out float s, out float v)
		{
			float red = r / 255f, green = g / 255f, blue = b / 255f;
			float max = Math.Max(red, Math.Max(green, blue));
			float min = Math.Min(red, Math.Min(green, blue));
			float delta = max - min;

			v = max;
			s = max == 0 ? 0 : delta / max;
			if (delta == 0)
				h = 0;
			else if (max == red)
				h = 60 * ((green - blue) / delta);
			else if (max == green)
				h = 60 * ((blue - red) / delta + 2);
			else
				h = 60 * ((red - green) / delta + 4);
			if (h < 0)
				h += 360;
		}

		/// <summary>
		/// Converts hue (0-360), saturation (0-1) and value (0-1) to RGB.
		/// </summary>
		public static void HSVtoRGB(float h, float s, float v, out byte r, out byte g, out byte b)
		{
			h = ((h % 360) + 360) % 360;
			float c = v * s;
			float x = c * (1 - Math.Abs((h / 60) % 2 - 1));
			float m = v - c;
			float red, green, blue;
			if (h < 60) { red = c; green = x; blue = 0; }
			else if (h < 120) { red = x; green = c; blue = 0; }
			else if (h < 180) { red = 0; green = c; blue = x; }
			else if (h < 240) { red = 0; green = x; blue = c; }
			else if (h < 300) { red = x; green = 0; blue = c; }
			else { red = c; green = 0; blue = x; }
			r = ToByte(red + m);
			g = ToByte(green + m);
			b = ToByte(blue + m);
		}

		private static byte ToByte(float value)
		{
			return (byte)Math.Max(0, Math.Min(255, Math.Round(value * 255)));
		}

		/// <summary>
		/// Gets the luminance (0-255) of a color.
		/// </summary>
		public static double GetPixelIntensity(byte r, byte g, byte b)
		{
			return (299 * r + 587 * g + 114 * b) / 1000.0;
		}

		/// <summary>
		/// Gets the luminance (0-255) of a pixel stored as blue, green, red.
		/// </summary>
		public static unsafe double GetPixelIntensity(byte* pixel)
		{
			return GetPixelIntensity(pixel[2], pixel[1], pixel[0]);
		}

		/// <summary>
		/// Copies the bitmap's active frame: a clone, which keeps the source's format, so its property items
		/// can be set again; an indexed one (which libgdiplus clones as it is, and which can't be locked for
		/// writing) into a new 32 bpp bitmap of the same size and resolution.
		/// </summary>
		public static unsafe Bitmap FastImageCopy(Bitmap source)
		{
			if ((source.PixelFormat & PixelFormat.Indexed) == 0)
				return source.Clone(new Rectangle(0, 0, source.Width, source.Height), PixelFormat.Format32bppArgb);
			Bitmap copy = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
			if (source.HorizontalResolution > 0 && source.VerticalResolution > 0)
				copy.SetResolution(source.HorizontalResolution, source.VerticalResolution);
			Rectangle rect = new Rectangle(0, 0, source.Width, source.Height);
			BitmapData from = source.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			BitmapData to = copy.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			try
			{
				for (int y = 0; y < rect.Height; y++)
					Buffer.MemoryCopy((byte*)from.Scan0 + y * from.Stride, (byte*)to.Scan0 + y * to.Stride, to.Stride, rect.Width * 4);
			}
			finally
			{
				copy.UnlockBits(to);
				source.UnlockBits(from);
			}
			return copy;
		}

		/// <summary>
		/// Gets the smallest rectangle that holds all the rectangles.
		/// </summary>
		public static Rectangle GetBoundingBox(Rectangle[] rectangles)
		{
			Rectangle bounds = rectangles[0];
			for (int i = 1; i < rectangles.Length; i++)
				bounds = Rectangle.Union(bounds, rectangles[i]);
			return bounds;
		}
	}
}
