using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZalbeTia
{
	/// <summary>Whether a task panel shows its content or only its caption.</summary>
	public enum TaskPanelState
	{
		Expanded,
		Collapsed
	}

	/// <summary>
	/// A panel with a caption strip (Text) that collapses to the strip and expands again when the strip is
	/// clicked. Task panels are stacked by a TaskPanelGroup.
	/// </summary>
	[ToolboxItem(true)]
	public class TaskPanel : Panel
	{
		private const int CaptionHeight = 24;
		private TaskPanelState state = TaskPanelState.Expanded;
		private int expandedHeight;

		public TaskPanel()
		{
			MinimumSize = new Size(0, CaptionHeight);
		}

		[DefaultValue(TaskPanelState.Expanded)]
		public TaskPanelState State
		{
			get { return state; }
			set
			{
				if (value == state)
					return;
				state = value;
				if (state == TaskPanelState.Collapsed)
				{
					expandedHeight = Height;
					Height = MinimumSize.Height;
				}
				else if (expandedHeight > 0)
					Height = expandedHeight;
				Invalidate();
			}
		}

		/// <summary>The content sits below the caption strip.</summary>
		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle r = base.DisplayRectangle;
				return new Rectangle(r.X, r.Y + CaptionHeight, r.Width, Math.Max(0, r.Height - CaptionHeight));
			}
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			base.OnPaint(pevent);
			Rectangle caption = new Rectangle(0, 0, Width, CaptionHeight);
			using (SolidBrush brush = new SolidBrush(Color.FromArgb(40, Color.Black)))
				pevent.Graphics.FillRectangle(brush, caption);
			using (Font bold = new Font(Font, FontStyle.Bold))
				TextRenderer.DrawText(pevent.Graphics, Text, bold, Rectangle.Inflate(caption, -6, 0), ForeColor,
					TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			Bitmap arrow = state == TaskPanelState.Expanded ? Dranefen.Skin.Skin.Skin_Graphics_ControlHider_Up : Dranefen.Skin.Skin.Skin_Graphics_ControlHider_Down;
			pevent.Graphics.DrawImage(arrow, Width - arrow.Width - 6, (CaptionHeight - arrow.Height) / 2, arrow.Width, arrow.Height);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && e.Y < CaptionHeight)
				State = state == TaskPanelState.Expanded ? TaskPanelState.Collapsed : TaskPanelState.Expanded;
			base.OnMouseClick(e);
		}
	}

	/// <summary>
	/// A group of task panels that is not docked: it stacks its panels top-down and takes their height.
	/// </summary>
	[ToolboxItem(true)]
	[Designer(typeof(Design.GroupDesigner))]
	public sealed class FloatingTaskPanelGroup : Panel
	{
		protected override void OnLayout(LayoutEventArgs levent)
		{
			int top = Padding.Top;
			foreach (Control control in Controls)
			{
				if (!control.Visible)
					continue;
				control.SetBounds(Padding.Left, top, Width - Padding.Horizontal, control.Height);
				top += control.Height + Padding.Top;
			}
			Height = top;
			base.OnLayout(levent);
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			e.Control.Resize += delegate { PerformLayout(); };
			base.OnControlAdded(e);
		}

		/// <summary>Design time: outlines the group, which has no frame of its own.</summary>
		internal void DrawDesignTimeBorder()
		{
			TaskPanelGroup.DrawDesignTimeBorder(this);
		}
	}
}
