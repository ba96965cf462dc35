using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalbeTia
{
	/// <summary>
	/// A borderless form with a skinned caption and frame. The form's controls go into ContainerPanel,
	/// which fills the area inside the frame. SkinDesign holds the skin paths and base colours that the
	/// controls on the form inherit.
	/// </summary>
	public class SkinnedForm : Form
	{
		private const int FrameWidth = 5;
		private const int CaptionHeight = 27;

		private readonly Panel containerPanel;
		private readonly SkinDesignStructure skinDesign;
		private bool canClose = true;
		private bool canSize = true;
		private Font captionFont = new Font(SystemFonts.CaptionFont ?? SystemFonts.DefaultFont, FontStyle.Bold);
		private Point dragStart;
		private bool moving;
		private bool sizing;

		public SkinnedForm()
		{
			skinDesign = new SkinDesignStructure(this);
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			FormBorderStyle = FormBorderStyle.None;
			containerPanel = new Panel();
			containerPanel.Name = "ContainerPanel";
			containerPanel.Bounds = GetContainerPanelRectangle();
			Controls.Add(containerPanel);
		}

		/// <summary>Holds the form's controls.</summary>
		[Browsable(false)]
		public Panel ContainerPanel
		{
			get { return containerPanel; }
		}

		[Browsable(false)]
		public SkinDesignStructure SkinDesign
		{
			get { return skinDesign; }
		}

		/// <summary>Whether the caption shows a close box.</summary>
		[DefaultValue(true)]
		public bool CanClose
		{
			get { return canClose; }
			set
			{
				canClose = value;
				Invalidate();
			}
		}

		/// <summary>Whether the user can resize the form by its lower right corner.</summary>
		[DefaultValue(true)]
		public bool CanSize
		{
			get { return canSize; }
			set { canSize = value; }
		}

		public Font CaptionFont
		{
			get { return captionFont; }
			set
			{
				captionFont = value;
				Invalidate();
			}
		}

		/// <summary>The area inside the caption and the frame, in client coordinates.</summary>
		public Rectangle GetContainerPanelRectangle()
		{
			Size client = ClientSize;
			return new Rectangle(FrameWidth, CaptionHeight, Math.Max(0, client.Width - 2 * FrameWidth), Math.Max(0, client.Height - CaptionHeight - FrameWidth));
		}

		private Rectangle CloseBox
		{
			get { return new Rectangle(ClientSize.Width - FrameWidth - 18, (CaptionHeight - 16) / 2, 16, 16); }
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			if (containerPanel != null)
				containerPanel.Bounds = GetContainerPanelRectangle();
			base.OnLayout(levent);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			Invalidate();
			base.OnTextChanged(e);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			using (SolidBrush brush = new SolidBrush(skinDesign.BasicBaseColor))
				e.Graphics.FillRectangle(brush, ClientRectangle);
			Rectangle caption = new Rectangle(FrameWidth + 2, 0, ClientSize.Width - 2 * FrameWidth - 24, CaptionHeight);
			TextRenderer.DrawText(e.Graphics, Text, captionFont, caption, Color.White,
				TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			if (canClose)
			{
				Rectangle box = CloseBox;
				using (Pen pen = new Pen(Color.White, 2))
				{
					box.Inflate(-4, -4);
					e.Graphics.DrawLine(pen, box.Left, box.Top, box.Right, box.Bottom);
					e.Graphics.DrawLine(pen, box.Left, box.Bottom, box.Right, box.Top);
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				dragStart = e.Location;
				sizing = canSize && e.X >= ClientSize.Width - 2 * FrameWidth && e.Y >= ClientSize.Height - 2 * FrameWidth;
				moving = !sizing && e.Y < CaptionHeight && !(canClose && CloseBox.Contains(e.Location));
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (moving)
				Location = new Point(Left + e.X - dragStart.X, Top + e.Y - dragStart.Y);
			else if (sizing)
			{
				Size = new Size(Math.Max(MinimumSize.Width, Width + e.X - dragStart.X), Math.Max(MinimumSize.Height, Height + e.Y - dragStart.Y));
				dragStart = e.Location;
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			bool pressed = !moving && !sizing;
			moving = sizing = false;
			if (pressed && canClose && e.Button == MouseButtons.Left && CloseBox.Contains(e.Location))
			{
				DialogResult = DialogResult.Cancel;
				Close();
			}
			base.OnMouseUp(e);
		}

		/// <summary>
		/// The skin paths and base colours that the controls on the form inherit (SkinType and BaseColorType Inherit).
		/// </summary>
		public sealed class SkinDesignStructure
		{
			private readonly SkinnedForm form;
			private Color basicBaseColor = Color.FromArgb(70, 90, 120);

			internal SkinDesignStructure(SkinnedForm form)
			{
				this.form = form;
			}

			public readonly SkinDesignItem Panel = new SkinDesignItem();
			public readonly SkinDesignItem CheckBox = new SkinDesignItem();
			public readonly SkinDesignItem RadioButton = new SkinDesignItem();
			public readonly SkinDesignItem IconButton = new SkinDesignItem();
			public readonly SkinDesignItem VerticalTrackBar = new SkinDesignItem();

			/// <summary>The form's own colour (caption and frame); group box captions and background panels take it too.</summary>
			public Color BasicBaseColor
			{
				get { return basicBaseColor; }
				set
				{
					basicBaseColor = value;
					form.Invalidate(true);
				}
			}

			/// <summary>Gives the form and every inheriting control kind the colour.</summary>
			public void ApplyColorToAll(Color color)
			{
				Panel.BaseColor = CheckBox.BaseColor = RadioButton.BaseColor = IconButton.BaseColor = VerticalTrackBar.BaseColor = color;
				BasicBaseColor = color;
			}
		}

		/// <summary>Skin path and base colour for one kind of control; empty values keep the control's defaults.</summary>
		public sealed class SkinDesignItem
		{
			public string Path;
			public Color BaseColor = Color.Empty;
		}
	}
}
