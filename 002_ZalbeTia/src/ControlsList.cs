/*
 * A scrolling panel that stacks its visible child controls top to bottom. Each child is stretched
 * to the panel's client width, and children are separated by VerticalSpacing pixels. Adding a
 * child hooks its SizeChanged event, and optionally the MouseWheel events of it and its
 * descendants, so any resize re-stacks the list and a wheel turn anywhere inside it scrolls the
 * panel. m_SizeChanged is a guard shared by ResizeControls and OnClientSizeChanged, because
 * setting child widths raises SizeChanged and would otherwise re-enter ResizeControls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ZalbeTia
{
	/// <summary>
	/// A generic control list
	/// </summary>
	public sealed partial class ControlsList : System.Windows.Forms.Panel
	{
		private System.ComponentModel.IContainer components = null;

		public ControlsList(): base()
		{
			InitializeComponent();
			// Win32 SB_HORZ (0) with ESB_DISABLE_BOTH (3) disables both arrows of the horizontal
			// bar, and the next call hides it, so only vertical scrolling remains. Reading Handle
			// here forces the window handle to be created.
			EnableScrollBar(this.Handle, 0, 3);
			bool x = ShowScrollBar(this.Handle, 0, false);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ControlsList
			// 
			this.AutoScroll = true;
			this.Name = "";
			this.ResumeLayout(false);

		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			ResizeControls();
			base.OnLayout(levent);
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			AddControl(e.Control);
			ResizeControls();
			base.OnControlAdded(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// When the wheel is off, this returns before base.OnMouseWheel, so the panel's own
			// MouseWheel event is not raised either.
			if (!this.MouseWheelOn)
				return;
			
			// Scroll values should respect to Maximum and Minimum
			if (e.Delta > 0)
			{
				if (this.VerticalScroll.Value == this.VerticalScroll.Minimum)
					return;
			}
			else if (e.Delta < 0)
			{
				if (this.VerticalScroll.Value == this.VerticalScroll.Maximum)
					return;
			}

			// A wheel notch is 120, so the value moves by whole notches times the system scroll
			// lines. For example, Value 50, Delta -240 and 3 lines give 50 - (-2 * 3) = 56, which
			// is then clamped to the range between Minimum and Maximum. A delta below 120 in size
			// divides to 0, so the value does not change.
			int value = this.VerticalScroll.Value - (e.Delta / 120) * SystemInformation.MouseWheelScrollLines;
			this.VerticalScroll.Value = Math.Max(this.VerticalScroll.Minimum, Math.Min(this.VerticalScroll.Maximum, value));
			base.OnMouseWheel(e);
		}

		protected override void OnClientSizeChanged(EventArgs e)
		{
			// The guard makes the SizeChanged handlers fired by these width changes return at
			// once, so the children are only widened here and not re-stacked.
			m_SizeChanged = true;
			foreach (Control current in this.Controls)
			{
				current.Width = this.ClientSize.Width;
			}
			m_SizeChanged = false;
			base.OnClientSizeChanged(e);
		}

		/// <summary>
		/// Forwards wheel turns from any hooked child to the panel. Only Delta is read, so the
		/// child-relative mouse coordinates do not matter.
		/// </summary>
		private void ControlsList_MouseWheel(object sender, MouseEventArgs e)
		{
			OnMouseWheel(e);
		}

		private void controlItem_SizeChanged(object sender, System.EventArgs e)
		{
			ResizeControls();
		}

		private void AddControl(Control control)
		{
			// Uses the current MouseWheelOn value, so children added before a change to that
			// property keep their old hookup until ResetControls runs.
			AttachMouseWheel(control, m_MouseWheelOn);
			control.SizeChanged += new EventHandler(controlItem_SizeChanged);
			control.Width = this.ClientSize.Width;
		}

		private void AttachMouseWheel(Control control, bool attach)
		{
			// Wheel turns over an item, or over anything inside it, scroll the list.
			control.MouseWheel -= new MouseEventHandler(ControlsList_MouseWheel);
			if (attach)
				control.MouseWheel += new MouseEventHandler(ControlsList_MouseWheel);
			// Recurses only into descendants that exist at this moment. Controls nested later are
			// not hooked.
			foreach (Control child in control.Controls)
				AttachMouseWheel(child, attach);
		}

		private void ResizeControls()
		{
			// Breaks the loop in which setting Width or Location raises SizeChanged, which calls
			// back into this method.
			if (m_SizeChanged)
				return;
			m_SizeChanged = true;

			this.SuspendLayout();

			// set the size and location of the controls
			int startY = this.AutoScrollPosition.Y;
			foreach (Control current in this.Controls)
			{
				if (current.Visible)
				{
					current.Width = this.ClientSize.Width;
					current.Location = new Point(0, startY);
					startY = startY + current.Bounds.Height + m_VerticalSpacing;
				}
			}
			this.ResumeLayout(true);
			m_SizeChanged = false;
		}

		public bool MouseWheelOn
		{
			get { return m_MouseWheelOn; }
			set { m_MouseWheelOn = value; }
		}

		public int VerticalSpacing
		{
			get { return m_VerticalSpacing; }
			// Negative spacing is clamped to 0. Setting it does not re-stack the list by itself.
			set { m_VerticalSpacing = Math.Max(0, value); }
		}

		/// <summary>
		/// Re-runs AddControl on every child so it applies the current MouseWheelOn to each child
		/// and its present descendants, then lays the list out again.
		/// </summary>
		public void ResetControls()
		{
			foreach (Control current in this.Controls)
			{
				AddControl(current);
			}
			this.ResizeControls();
		}

		private bool m_SizeChanged = false;
		private int m_VerticalSpacing = 0;
		private bool m_MouseWheelOn = true;

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern bool EnableScrollBar(IntPtr hWnd, uint wSBflags, uint wArrows);
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern bool ShowScrollBar(IntPtr hWnd, int wBar, bool bShow);
		const uint SB_BOTH = 3;
		const uint RSB_HORZ = 0;
	}
}
