/*
 * Paints a picture inside the skinned frame, with an optional caption strip at the bottom. OnPaint
 * shrinks the client area by 2 pixels on each side, draws the caption and takes its height off the
 * area, then scales the picture to fit or crop, aligns it and clips drawing to what is left. Each
 * setter calls Invalidate so a change repaints at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Dranefen.Thumbnails;

namespace ZalbeTia
{
	/// <summary>
	/// A skinned frame showing a picture, fitted or cropped, with an optional caption below it.
	/// </summary>
	[ToolboxItem(true)]
	public class PictureBox : BaseControl
	{
		/// <summary>How the picture fills its area.</summary>
		public enum ImageFitTypes
		{
			/// <summary>Whole picture, scaled to fit, proportions kept.</summary>
			Fit,
			/// <summary>Fills the area, proportions kept; the overflow is cropped around the centre.</summary>
			centerCrop
		}

		private HorizontalAlignmentTypes pictureHorizontalAlignment = HorizontalAlignmentTypes.Center;
		private VerticalAlignmentTypes pictureVerticalAlignment = VerticalAlignmentTypes.Center;
		private ImageFitTypes pictureWrap = ImageFitTypes.Fit;
		private int separatorHeight;
		/// <summary>
		/// An empty size has height 0, so no caption area is reserved even when text is shown.
		/// </summary>
		private Size textBoxSize = Size.Empty;

		public PictureBox()
		{
			TabStop = false;
			TextAlign = ContentAlignment.MiddleCenter;
			PaintsOwnContent = true;
		}

		protected override string DefaultSkinPath
		{
			get { return "Skin_Data_PictureBox"; }
		}

		public HorizontalAlignmentTypes PictureHorizontalAlignment
		{
			get { return pictureHorizontalAlignment; }
			set { pictureHorizontalAlignment = value; Invalidate(); }
		}

		public VerticalAlignmentTypes PictureVerticalAlignment
		{
			get { return pictureVerticalAlignment; }
			set { pictureVerticalAlignment = value; Invalidate(); }
		}

		[DefaultValue(ImageFitTypes.Fit)]
		public ImageFitTypes PictureWrap
		{
			get { return pictureWrap; }
			set { pictureWrap = value; Invalidate(); }
		}

		/// <summary>Space between the picture and the caption.</summary>
		[DefaultValue(0)]
		public int SeparatorHeight
		{
			get { return separatorHeight; }
			set { separatorHeight = value; Invalidate(); }
		}

		/// <summary>Size of the caption area under the picture.</summary>
		public Size TextBoxSize
		{
			get { return textBoxSize; }
			set { textBoxSize = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Image picture = Image;
			bool showCaption = ShowText;

			Rectangle area = GetClientRectangle();
			area.Inflate(-2, -2);
			Rectangle caption = Rectangle.Empty;
			if (showCaption && !string.IsNullOrEmpty(Text) && textBoxSize.Height > 0)
			{
				// The caption is centred across the bottom of the area; with an area 100 wide and
				// a caption 60 wide it starts 20 pixels in.
				caption = new Rectangle(area.X + (area.Width - textBoxSize.Width) / 2, area.Bottom - textBoxSize.Height, textBoxSize.Width, textBoxSize.Height);
				// Math.Max keeps the height from going negative when caption plus separator are
				// taller than the area; a height of 0 then makes the next check skip the picture.
				area.Height = Math.Max(0, area.Height - textBoxSize.Height - separatorHeight);
				DrawText(e, caption);
			}
			if (picture == null || area.Width <= 0 || area.Height <= 0)
				return;

			// For an area of 100x50 and a 200x200 picture, Fit takes min(0.5, 0.25) = 0.25 and
			// draws 50x50, while centerCrop takes 0.5 and draws 100x100.
			float scale = Math.Min((float)area.Width / picture.Width, (float)area.Height / picture.Height);
			if (pictureWrap == ImageFitTypes.centerCrop)
				scale = Math.Max((float)area.Width / picture.Width, (float)area.Height / picture.Height);
			Size size = new Size((int)(picture.Width * scale), (int)(picture.Height * scale));
			int x = area.X, y = area.Y;
			// Left and Top alignments keep the area origin; in crop mode the offsets go negative,
			// so centred overflow falls evenly on both sides.
			if (pictureHorizontalAlignment == HorizontalAlignmentTypes.Center) x += (area.Width - size.Width) / 2;
			else if (pictureHorizontalAlignment == HorizontalAlignmentTypes.Right) x += area.Width - size.Width;
			if (pictureVerticalAlignment == VerticalAlignmentTypes.Center) y += (area.Height - size.Height) / 2;
			else if (pictureVerticalAlignment == VerticalAlignmentTypes.Bottom) y += area.Height - size.Height;

			// Save and Restore keep the clip and interpolation mode from carrying over to any
			// painting after this.
			GraphicsState state = e.Graphics.Save();
			e.Graphics.SetClip(area);
			e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			e.Graphics.DrawImage(picture, new Rectangle(new Point(x, y), size));
			e.Graphics.Restore(state);
		}
	}
}
