/*
 * A Windows Forms control that tallies how many pixels of a bitmap fall on each of 256 levels, for
 * four series: value, red, green and blue. It draws the chosen series as overlaid bars into a
 * 256×256 bitmap and stretches that bitmap over the control when painting. LoadFromImage records
 * the pixel total, fills the count arrays, rebuilds the bitmap and requests a repaint. The
 * checkbox handler rebuilds the bitmap only once counts exist.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dranefen.ImageIO.ImageAnalysis
{
	public partial class ImageHistogram : UserControl
	{
		private System.ComponentModel.IContainer components;
		private CheckBox checkBoxRed;
		private CheckBox checkBoxGreen;
		private CheckBox checkBoxBlue;
		private CheckBox checkBoxValue;
		private Bitmap histogramImage;
		/// <summary>
		/// Indexed [series, level], with series 0 value, 1 red, 2 green, 3 blue, and level 0–255.
		/// </summary>
		private double[,] probabilityHistogram;
		private long[,] countHistogram;
		/// <summary>
		/// Indexed by series. maxCount sets the vertical scale of each series' bars.
		/// </summary>
		private long[] maxValue, maxCount, minValue, minCount;
		private long totalPixels;


		public ImageHistogram()
		{
			InitializeComponent();
		}

		public ImageHistogram(Bitmap sourceImage)
		{
			InitializeComponent();
			LoadFromImage(sourceImage);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();

			base.Dispose(disposing);
		}

		public double[,] ProbabilityHistogram
		{
			get { return probabilityHistogram; }
		}
		public long[,] CountHistogram
		{
			get { return countHistogram; }
		}
		public long[] MaxValue
		{
			get { return maxValue; }
		}
		public long[] MaxCount
		{
			get { return maxCount; }
		}
		public long[] MinValue
		{
			get { return minValue; }
		}
		public long[] MinCount
		{
			get { return minCount; }
		}
		public long TotalPixels
		{
			get { return totalPixels; }
		}

		public void LoadFromImage(Bitmap sourceImage)
		{
			totalPixels = sourceImage.Width * sourceImage.Height;
			ComputeHistogramArrays(sourceImage);
			RedrawHistogramImage();
			Invalidate();
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			// The whole 256×256 bitmap is scaled to the control's current size.
			if (histogramImage != null)
				e.Graphics.DrawImage(histogramImage, new Rectangle(0, 0, Width, Height), new Rectangle(0, 0, histogramImage.Width, histogramImage.Height), GraphicsUnit.Pixel);

			base.OnPaint(e);
		}

		/// <summary>
		/// Disposes the previous bitmap before replacing it. Series are drawn in the order value,
		/// red, green, blue, so later translucent bars lie over earlier ones.
		/// </summary>
		void RedrawHistogramImage()
		{
			if (histogramImage != null)
				histogramImage.Dispose();
			histogramImage = null;

			histogramImage = new Bitmap(256, 256, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics g = Graphics.FromImage(histogramImage);
			g.Clear(Color.White);

			if (checkBoxValue.Checked)
				DrawHistogramOnBitmapGraphics(g, 0);

			if (checkBoxRed.Checked)
				DrawHistogramOnBitmapGraphics(g, 1);

			if (checkBoxGreen.Checked)
				DrawHistogramOnBitmapGraphics(g, 2);

			if (checkBoxBlue.Checked)
				DrawHistogramOnBitmapGraphics(g, 3);

			g.Dispose();
		}

		void DrawHistogramOnBitmapGraphics(Graphics g, int ValueRGBIndex)
		{
			Color c = Color.Empty;
			switch(ValueRGBIndex)
			{
				case 0:
					c = Color.FromArgb(192,Color.Black); break;
				case 1:
					c = Color.FromArgb(192, Color.Red); break;	
				case 2:
					c = Color.FromArgb(192, Color.Green); break;	
				case 3:
					c = Color.FromArgb(192, Color.Blue); break;
			}

			float k;
			// Maps the series' maxCount to the full height. For example, a maxCount of 1000 gives
			// k 0.256, so a count of 500 draws a bar 128 pixels tall.
			k = histogramImage.Height / (float)maxCount[ValueRGBIndex];
			float scale;
			scale = histogramImage.Width / 256f;
			for (int i = 0, left = 0; i < 256; i++ )
			{
				// Right edges come from (i+1)*scale, so bars tile without gaps. At width 256 each
				// bar is one pixel wide.
				int right = (int)((i + 1) * scale);
				int top = (int)(countHistogram[ValueRGBIndex, i] * k);
				g.FillRectangle(new SolidBrush(c), Rectangle.FromLTRB(left, histogramImage.Height - top,
					right, histogramImage.Height));
				left = right;
			}
		}

		private void histogram_visualisation_op_changed(object sender, EventArgs e)
		{
			// Skips redrawing until counts have been loaded.
			if (countHistogram == null || maxCount == null)
				return;
			RedrawHistogramImage();
			Invalidate();
		}

		private void control_need_refresh(object sender, EventArgs e)
		{
			Invalidate();
		}
	}
}
