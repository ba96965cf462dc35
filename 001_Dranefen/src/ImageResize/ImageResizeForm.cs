/*
 * Lets the user pick a new size for an image of a given original size, in either percent or
 * pixels. Edits in either numeric box are turned into pixels in resultSize, and while the aspect
 * lock is checked the other box follows. The updating flag is shared by all handlers: it is set
 * while code writes to the controls, so the change events this raises return at once instead of
 * recomputing. The two unit combos are kept in step, and switching units shows resultSize in the
 * new unit and swaps the box limits. Callers read ResultSize and IsModified.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using ZalbeTia;

namespace ImageResize
{
	internal sealed partial class ImageResizeForm : SkinnedForm
	{
		private IContainer components;
		private ZalbeTia.Button buttonOk;
		private System.Windows.Forms.Label labelWidth;
		private System.Windows.Forms.Label labelHeight;
		private System.Windows.Forms.NumericUpDown numericOutHeight;
		private System.Windows.Forms.NumericUpDown numericOutWidth;
		private ZalbeTia.CheckBox cbKeepAspect;
		private ZalbeTia.Button buttonCancel;
		private System.Windows.Forms.ComboBox comboWidthUnits;
		private System.Windows.Forms.ComboBox comboHeightUnits;
		private System.Windows.Forms.PictureBox pictureAspectLock;

		/// <summary>
		/// Re-entrancy guard: true while code itself is changing control values, so the
		/// ValueChanged and SelectedIndexChanged handlers skip their work.
		/// </summary>
		private bool updating;
		/// <summary>
		/// True when resultSize differs from originalSize in either dimension; updateModified
		/// recomputes it after each edit.
		/// </summary>
		private bool isModified;

		/// <summary>
		/// Percent limits for the boxes; both parts hold the same value because both sides scale by
		/// one factor.
		/// </summary>
		private Size maxPercent;
		private Size maxSize;

		private Size originalSize = Size.Empty;
		private Size resultSize = Size.Empty;

		/// <summary>
		/// Tracks whether the unit combos are at index 0 (percent); starts true, matching the
		/// indexes set in the constructor.
		/// </summary>
		private bool percentMode = true;

		/// <summary>
		/// Width divided by height; used only for the pixel-mode aspect lock.
		/// </summary>
		private float ratio = 1.0f;

        public ImageResizeForm(Size originalSize)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.originalSize = originalSize;
			this.resultSize = originalSize;

			// Held true so that setting Maximum and SelectedIndex below does not run the handlers
			// before the limits are ready.
			updating = true;

			// Height must be nonzero here, and both sides must be nonzero for the percent limits
			// below, where integer division by zero throws DivideByZeroException.
			this.ratio = (float)this.originalSize.Width/this.originalSize.Height;

			float maxWidth = Math.Min(this.originalSize.Width*5, 10000);
			float maxHeight =  Math.Min((this.originalSize.Height*5), 10000);

			// The smaller factor is used so both sides scale by the same amount and neither passes
			// 10000, unless the original already does; the factor is never below 1. For example,
			// 3000x1000 gives limits of 10000 and 5000, so the factor is
			// min(3.33, 5) = 3.33 and maxSize is 10000x3333.
			float factor = Math.Max(1.0f, Math.Min(maxWidth/this.originalSize.Width, maxHeight/this.originalSize.Height));

			this.maxSize = new Size((int)(this.originalSize.Width * factor), (int)(this.originalSize.Height * factor));

			// The percent limit is the same factor, truncated to a whole percent, so a percent
			// within it never gives more pixels than maxSize. For example, 3.33 gives 333.
			this.maxPercent = new Size((int)(factor*100), (int)(factor*100));

			// The boxes start in percent units, so they take the percent limits.
			this.numericOutWidth.Maximum = maxPercent.Width;
			this.numericOutHeight.Maximum = maxPercent.Height;

			this.comboWidthUnits.SelectedIndex = 0;
			this.comboHeightUnits.SelectedIndex = 0;

			updating = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void cbKeepAspect_Checked(object sender, EventArgs e)
		{
			if( cbKeepAspect.Checked )
			{
				// Both sides go back to the original size (100% or the original pixels), so the
				// lock starts from the original aspect ratio.
				updating = true;

				if( this.percentMode )
				{
					this.numericOutWidth.Value = 100;
					this.numericOutHeight.Value = 100;
				}
				else
				{
					this.numericOutWidth.Value = this.originalSize.Width;
					this.numericOutHeight.Value = this.originalSize.Height;
				}

				this.resultSize = this.originalSize;
				updateModified();

				this.pictureAspectLock.Visible = true;
				updating = false;
			}
			else
				pictureAspectLock.Visible = false;
		}

		private void numericOutWidth_ValueChanged(object sender, EventArgs e)
		{
			if( !updating )
			{
				updating = true;
				if( this.percentMode )
					resultSize.Width    = (int)Math.Round(this.originalSize.Width  * ((float)numericOutWidth.Value/100));
				else
					resultSize.Width    = (int)numericOutWidth.Value;

				if( cbKeepAspect.Checked )
				{
					if( this.percentMode )
					{
						// The same percent on both sides keeps the ratio, so the percent is copied
						// rather than recomputed.
						numericOutHeight.Value = numericOutWidth.Value;
						resultSize.Height = (int)Math.Round(this.originalSize.Height  * ((float)numericOutWidth.Value/100));
					}
					else
					{
						// For example, 640x480 gives a ratio of 1.333, so a width of 320 gives a
						// height of 240; the int cast truncates.
						resultSize.Height    = (int)((float)resultSize.Width / this.ratio);
						numericOutHeight.Value = resultSize.Height;
					}
				}

				// The flag is cleared before updateModified, which reads only the sizes and
				// touches no control.
				updating = false;
				updateModified();
			}
		}

		private void numericOutHeight_ValueChanged(object sender, EventArgs e)
		{
			if( !updating )
			{
				updating = true;

				if( this.percentMode )
					resultSize.Height   = (int)Math.Round(this.originalSize.Height  * ((float)numericOutHeight.Value/100));
				else
					resultSize.Height   = (int)numericOutHeight.Value;

				if( cbKeepAspect.Checked )
				{
					if( this.percentMode )
					{
						numericOutWidth.Value = numericOutHeight.Value;
						resultSize.Width    = (int)Math.Round(this.originalSize.Width  * ((float)numericOutHeight.Value/100));
					}
					else
					{
						// Width is height times ratio, truncated; 240 * 1.333 gives 320.
						resultSize.Width    = (int)((float)resultSize.Height * this.ratio);
						numericOutWidth.Value  = resultSize.Width;
					}
				}

				updating = false;
				updateModified();
			}
		}

		private void updateModified()
		{
			this.isModified = this.resultSize.Width != this.originalSize.Width || this.resultSize.Height != this.originalSize.Height;
		}

		private void resetSize_Click(object sender, EventArgs e)
		{
			// Keep the initial size
			this.resultSize = this.originalSize;
		}


		public Size ResultSize
		{
			// Always in pixels, whichever unit is shown.
			get { return this.resultSize; }
		}

		public bool IsModified
		{
			get { return this.isModified; }
		}

		private void comboUnits_SelectedIndexChanged(object sender, EventArgs e)
		{
			if( !updating )
			{
				updating = true;
				// Mirrors the changed combo onto the other; updating stops that assignment from
				// running this handler again.
				if (sender is ComboBox && (ComboBox)sender == comboWidthUnits)
					comboHeightUnits.SelectedIndex = comboWidthUnits.SelectedIndex;
				else
					comboWidthUnits.SelectedIndex = comboHeightUnits.SelectedIndex;

				percentMode = (comboWidthUnits.SelectedIndex == 0);

				// The maxima are set before the values, because NumericUpDown rejects a Value
				// outside Minimum and Maximum. For example, 320 of 640 pixels shows as 50.
				if (percentMode)
				{
					this.numericOutWidth.Maximum = this.maxPercent.Width;
					this.numericOutHeight.Maximum = this.maxPercent.Height;
					// A pixel size at the limit can round one percent above it.
					this.numericOutWidth.Value    = Math.Min((int)Math.Round((float)this.resultSize.Width/this.originalSize.Width*100), this.maxPercent.Width);
					this.numericOutHeight.Value   = Math.Min((int)Math.Round((float)this.resultSize.Height/this.originalSize.Height*100), this.maxPercent.Height);
				}
				else
				{
					this.numericOutWidth.Maximum = this.maxSize.Width;
					this.numericOutHeight.Maximum = this.maxSize.Height;
					this.numericOutWidth.Value    = this.resultSize.Width;
					this.numericOutHeight.Value   = this.resultSize.Height;
				}

				updating = false;
			}
		}

		private void trackBar1_Scroll(object sender, ScrollEventArgs e)
		{
			// Writing to the box raises its ValueChanged handler, so scrolling is handled like
			// typed input.
			numericOutWidth.Value = e.NewValue;
		}

		private void trackBar2_Scroll(object sender, ScrollEventArgs e)
		{
			numericOutHeight.Value = e.NewValue;
		}
	}
}
