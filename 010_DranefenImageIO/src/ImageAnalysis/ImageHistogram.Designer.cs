using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Dranefen.ImageIO.ImageAnalysis
{
	public partial class ImageHistogram
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.checkBoxValue = new CheckBox();
			this.checkBoxRed = new CheckBox();
			this.checkBoxGreen = new CheckBox();
			this.checkBoxBlue = new CheckBox();
			this.SuspendLayout();
			InitializeCheckBox(this.checkBoxValue, "checkBoxValue", "Value", 0);
			InitializeCheckBox(this.checkBoxRed, "checkBoxRed", "Red", 1);
			InitializeCheckBox(this.checkBoxGreen, "checkBoxGreen", "Green", 2);
			InitializeCheckBox(this.checkBoxBlue, "checkBoxBlue", "Blue", 3);
			this.Name = "ImageHistogram";
			this.Size = new Size(256, 256);
			this.Resize += new EventHandler(this.control_need_refresh);
			this.ResumeLayout(false);
		}

		private void InitializeCheckBox(CheckBox checkBox, string name, string text, int index)
		{
			checkBox.AutoSize = true;
			checkBox.BackColor = Color.Transparent;
			checkBox.Checked = true;
			checkBox.Location = new Point(4 + index * 60, 4);
			checkBox.Name = name;
			checkBox.TabIndex = index;
			checkBox.Text = text;
			checkBox.CheckedChanged += new EventHandler(this.histogram_visualisation_op_changed);
			this.Controls.Add(checkBox);
		}

		/// <summary>
		/// Counts the pixels per level: row 0 value (the brightest channel), rows 1 to 3 red, green
		/// and blue; then the probabilities and the lowest/highest used level and count per row.
		/// </summary>
		private void ComputeHistogramArrays(Bitmap sourceImage)
		{
			countHistogram = new long[4, 256];
			probabilityHistogram = new double[4, 256];
			maxValue = new long[4];
			minValue = new long[4];
			maxCount = new long[4];
			minCount = new long[4];

			Rectangle bounds = new Rectangle(0, 0, sourceImage.Width, sourceImage.Height);
			BitmapData data = sourceImage.LockBits(bounds, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			byte[] row = new byte[sourceImage.Width * 4];
			for (int y = 0; y < sourceImage.Height; y++)
			{
				Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row, 0, row.Length);
				for (int x = 0; x < row.Length; x += 4)
				{
					byte b = row[x], g = row[x + 1], r = row[x + 2];
					countHistogram[0, Math.Max(r, Math.Max(g, b))]++;
					countHistogram[1, r]++;
					countHistogram[2, g]++;
					countHistogram[3, b]++;
				}
			}
			sourceImage.UnlockBits(data);

			for (int channel = 0; channel < 4; channel++)
			{
				minValue[channel] = -1;
				minCount[channel] = long.MaxValue;
				for (int level = 0; level < 256; level++)
				{
					long count = countHistogram[channel, level];
					probabilityHistogram[channel, level] = count / (double)totalPixels;
					if (count > 0)
					{
						if (minValue[channel] < 0)
							minValue[channel] = level;
						maxValue[channel] = level;
					}
					maxCount[channel] = Math.Max(maxCount[channel], count);
					minCount[channel] = Math.Min(minCount[channel], count);
				}
			}
		}
	}
}
