/*
 * Panel whose background is the current BackgroundImage drawn at natural size on the left, with
 * the image's rightmost pixel column repeated across the rest of the width. Setting the image
 * caches that column in a one-pixel-wide bitmap and resizes the panel, whose height is then held
 * at the image height. OnPaintBackground fills with BackColor first, which comes from the skin
 * design when the panel sits on a SkinnedForm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZalbeTia;
using Dranefen.Skin;

namespace ZalbeTia {
	/// <summary>
	/// Has special background painting functions.
	/// </summary>
	public sealed class BackgroundPanel: System.Windows.Forms.Panel {
		private Bitmap bb;
		
		/// <summary>
		/// Default property override.
		/// </summary>
		public override Color BackColor {
			get {
				Form frm = FindForm();
				if (frm!=null&&frm is SkinnedForm)
					return ((SkinnedForm)frm).SkinDesign.BasicBaseColor;
				else
					return base.BackColor;
			}
			set {
				base.BackColor = value;
			}
		}

		/// <summary>
		/// Background image override.
		/// </summary>
		public override Image BackgroundImage {
			get {
				return base.BackgroundImage;
			}
			set {
				base.BackgroundImage = value;
				if (value != null) {
					// The strip is cut from the image's last column, e.g. a 200x40 image yields a
					// 1x40 bitmap taken from x = 199.
					bb = new Bitmap(1, BackgroundImage.Height);
					using (Graphics gr = Graphics.FromImage(bb)) {
						gr.DrawImage(BackgroundImage, new Rectangle(0, 0, 1, BackgroundImage.Height),
							new Rectangle(BackgroundImage.Width - 1, 0, 1, BackgroundImage.Height), GraphicsUnit.Pixel);
					}
					OnResize(EventArgs.Empty);
				} else
					bb = null;
			}
		}

		/// <summary>
		/// BackgroundPanel constructor.
		/// </summary>
		public BackgroundPanel() {
			SetStyle(ControlStyles.ResizeRedraw|ControlStyles.AllPaintingInWmPaint|ControlStyles.OptimizedDoubleBuffer, true);
		}

		/// <summary>
		/// Paints the background.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			e.Graphics.FillRectangle(new SolidBrush(BackColor), this.ClientRectangle);

			if (BackgroundImage != null) {
				e.Graphics.DrawImageUnscaled(BackgroundImage, new Point(0, 0));
				using (TextureBrush imgbr = new TextureBrush(bb)) {
					// The texture brush tiles the strip from the image's right edge to the panel's
					// width; only the BackColor fill covers anything below the image height.
					e.Graphics.FillRectangle(imgbr, new Rectangle(BackgroundImage.Width, 0, this.Width - BackgroundImage.Width, BackgroundImage.Height));
				}
			}
		}
		
		/// <summary>
		/// OnResize method.
		/// </summary>
		protected override void OnResize(EventArgs eventargs)
		{
			if (BackgroundImage != null && Size.Height != BackgroundImage.Size.Height)
				Height = BackgroundImage.Size.Height;
			base.OnResize(eventargs);
		}

		/// <summary>
		/// Dispose method.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (bb != null)
					bb.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
