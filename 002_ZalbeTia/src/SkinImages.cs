using System;
using System.Drawing;

namespace ZalbeTia
{
	/// <summary>
	/// The nine pieces of a skinned frame: corners, edges and the centre.
	/// </summary>
	public sealed class ImagesStructure
	{
		public Bitmap TopLeft;
		public Bitmap Top;
		public Bitmap TopRight;
		public Bitmap Left;
		public Bitmap Center;
		public Bitmap Right;
		public Bitmap BottomLeft;
		public Bitmap Bottom;
		public Bitmap BottomRight;
	}

	/// <summary>
	/// A glyph drawn unscaled (a check mark, a radio dot): its base-colour layer, normal and disabled images.
	/// Until a skin supplies them they are plain placeholder dots.
	/// </summary>
	public sealed class SolidImageStructure : IDisposable
	{
		public Bitmap Base = Dot(Color.Transparent);
		public Bitmap Normal = Dot(Color.FromArgb(40, 40, 40));
		public Bitmap Disabled = Dot(Color.Gray);

		private static Bitmap Dot(Color color)
		{
			Bitmap bitmap = new Bitmap(BaseControl.PlainGlyphSize, BaseControl.PlainGlyphSize);
			using (Graphics g = Graphics.FromImage(bitmap))
			using (SolidBrush brush = new SolidBrush(color))
			{
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				g.FillEllipse(brush, 3.5f, 3.5f, BaseControl.PlainGlyphSize - 7, BaseControl.PlainGlyphSize - 7);
			}
			return bitmap;
		}

		public void Dispose()
		{
			if (Base != null) Base.Dispose();
			if (Normal != null) Normal.Dispose();
			if (Disabled != null) Disabled.Dispose();
		}
	}

	/// <summary>
	/// Where a skin's pieces lie in its bitmap (no skin bitmap is shipped, so nothing fills it yet).
	/// </summary>
	public sealed class ImageCoords
	{
	}
}
