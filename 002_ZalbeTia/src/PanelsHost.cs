using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalbeTia
{
	/// <summary>
	/// A page of a PanelsHost. Its Text and Image label its tab in a TabbedPanelsHost.
	/// </summary>
	[ToolboxItem(false)]
	[Designer(typeof(Design.HostedPanelDesigner))]
	public class HostedPanel : Panel
	{
		private bool tabVisible = true;

		public HostedPanel()
		{
			Dock = DockStyle.Fill;
			// A page shows its controls; its image and caption are the tab's.
			PaintsOwnContent = true;
		}

		/// <summary>Whether the panel has a tab in a TabbedPanelsHost.</summary>
		[DefaultValue(true)]
		public bool TabVisible
		{
			get { return tabVisible; }
			set
			{
				tabVisible = value;
				if (Parent != null)
					Parent.Invalidate();
			}
		}

		/// <summary>The page shown by the host this panel sits in.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public HostedPanel SelectedPanel
		{
			get { return Parent is PanelsHost ? ((PanelsHost)Parent).SelectedPanel : null; }
			set
			{
				if (Parent is PanelsHost)
					((PanelsHost)Parent).SelectedPanel = value;
			}
		}

		public override Image Image
		{
			get { return base.Image; }
			set
			{
				base.Image = value;
				if (Parent != null)
					Parent.Invalidate();
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (Parent != null)
				Parent.Invalidate();
		}
	}

	/// <summary>
	/// Shows one of its HostedPanels at a time.
	/// </summary>
	public class PanelsHost : Control, ISupportInitialize
	{
		/// <summary>Data of SelectedPanelChanged.</summary>
		public class HostedPanelEventArgs : EventArgs
		{
			private readonly HostedPanel selectedPanel;

			public HostedPanelEventArgs(HostedPanel selectedPanel)
			{
				this.selectedPanel = selectedPanel;
			}

			public HostedPanel SelectedPanel
			{
				get { return selectedPanel; }
			}
		}

		/// <summary>The pages of a host, in the order of its controls.</summary>
		public sealed class HostedPanelCollection : IEnumerable<HostedPanel>
		{
			private readonly PanelsHost host;

			internal HostedPanelCollection(PanelsHost host)
			{
				this.host = host;
			}

			private List<HostedPanel> Panels
			{
				get
				{
					List<HostedPanel> panels = new List<HostedPanel>();
					foreach (Control control in host.Controls)
						if (control is HostedPanel)
							panels.Add((HostedPanel)control);
					return panels;
				}
			}

			public int Count
			{
				get { return Panels.Count; }
			}

			public HostedPanel this[int index]
			{
				get { return Panels[index]; }
			}

			public void Add(HostedPanel panel)
			{
				host.Controls.Add(panel);
			}

			public void Remove(HostedPanel panel)
			{
				host.Controls.Remove(panel);
			}

			public int IndexOf(HostedPanel panel)
			{
				return Panels.IndexOf(panel);
			}

			public void Clear()
			{
				foreach (HostedPanel panel in Panels)
					host.Controls.Remove(panel);
			}

			public IEnumerator<HostedPanel> GetEnumerator()
			{
				return Panels.GetEnumerator();
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		private readonly HostedPanelCollection hostedPanels;
		private HostedPanel selectedPanel;
		private bool initializing;

		public event EventHandler<HostedPanelEventArgs> SelectedPanelChanged;

		public PanelsHost()
		{
			hostedPanels = new HostedPanelCollection(this);
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public HostedPanelCollection HostedPanels
		{
			get { return hostedPanels; }
		}

		/// <summary>The page shown; setting it hides the others and raises SelectedPanelChanged.</summary>
		[Browsable(false)]
		public HostedPanel SelectedPanel
		{
			get { return selectedPanel; }
			set
			{
				if (value != null && value.Parent != this)
					return;
				bool changed = value != selectedPanel;
				selectedPanel = value;
				ShowSelected();
				if (changed)
					OnSelectedPanelChanged(new HostedPanelEventArgs(value));
			}
		}

		/// <summary>Index of the page shown among HostedPanels, or -1.</summary>
		[Browsable(false)]
		public int SelectedIndex
		{
			get { return selectedPanel == null ? -1 : hostedPanels.IndexOf(selectedPanel); }
			set
			{
				if (value >= 0 && value < hostedPanels.Count)
					SelectedPanel = hostedPanels[value];
			}
		}

		/// <summary>Shows the page with the given name.</summary>
		public void SelectPanel(string name)
		{
			foreach (HostedPanel panel in hostedPanels)
			{
				if (panel.Name == name)
				{
					SelectedPanel = panel;
					return;
				}
			}
		}

		protected virtual void OnSelectedPanelChanged(HostedPanelEventArgs e)
		{
			Invalidate();
			if (SelectedPanelChanged != null)
				SelectedPanelChanged(this, e);
		}

		private void ShowSelected()
		{
			if (initializing)
				return;
			// Mono lays out visible controls only: a page hidden so far would show at its first size (none),
			// so a scrolling panel in it got a scroll bar range for a 1 pixel width, which then broke its layout.
			if (selectedPanel != null)
				selectedPanel.Bounds = DisplayRectangle;
			foreach (HostedPanel panel in hostedPanels)
				panel.Visible = panel == selectedPanel;
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is HostedPanel)
			{
				e.Control.Dock = DockStyle.Fill;
				if (selectedPanel == null)
					SelectedPanel = (HostedPanel)e.Control;
				else
					ShowSelected();
			}
			Invalidate();
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			if (e.Control == selectedPanel)
				SelectedPanel = hostedPanels.Count > 0 ? hostedPanels[0] : null;
			Invalidate();
		}

		public void BeginInit()
		{
			initializing = true;
		}

		public void EndInit()
		{
			initializing = false;
			ShowSelected();
		}
	}

	/// <summary>
	/// A PanelsHost with a strip of tabs, one for each page whose TabVisible is set.
	/// </summary>
	public class TabbedPanelsHost : PanelsHost
	{
		/// <summary>How wide the tabs are.</summary>
		public enum ItemsSizeModes
		{
			/// <summary>As wide as their caption.</summary>
			Normal,
			/// <summary>Sharing the whole width of the strip.</summary>
			Fill
		}

		private const int StripHeight = 30;
		private const int TabMargin = 4;
		private ItemsSizeModes itemsSizeMode = ItemsSizeModes.Normal;

		[DefaultValue(ItemsSizeModes.Normal)]
		public ItemsSizeModes ItemsSizeMode
		{
			get { return itemsSizeMode; }
			set
			{
				itemsSizeMode = value;
				Invalidate();
			}
		}

		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle r = ClientRectangle;
				return new Rectangle(TabMargin, StripHeight + TabMargin, Math.Max(0, r.Width - 2 * TabMargin), Math.Max(0, r.Height - StripHeight - 2 * TabMargin));
			}
		}

		/// <summary>The tabs of the visible pages and where they are drawn.</summary>
		private List<KeyValuePair<HostedPanel, Rectangle>> Tabs()
		{
			List<HostedPanel> panels = new List<HostedPanel>();
			foreach (HostedPanel panel in HostedPanels)
				if (panel.TabVisible)
					panels.Add(panel);
			List<KeyValuePair<HostedPanel, Rectangle>> tabs = new List<KeyValuePair<HostedPanel, Rectangle>>();
			int left = TabMargin;
			int fill = panels.Count == 0 ? 0 : (ClientSize.Width - 2 * TabMargin) / panels.Count;
			foreach (HostedPanel panel in panels)
			{
				int width = fill;
				if (itemsSizeMode == ItemsSizeModes.Normal)
				{
					width = TextRenderer.MeasureText(panel.Text, Font).Width + 16;
					if (panel.Image != null)
						width += panel.Image.Width + 4;
				}
				tabs.Add(new KeyValuePair<HostedPanel, Rectangle>(panel, new Rectangle(left, TabMargin, width, StripHeight - TabMargin)));
				left += width;
			}
			return tabs;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Pen edge = new Pen(Color.FromArgb(150, 150, 150)))
			{
				foreach (KeyValuePair<HostedPanel, Rectangle> tab in Tabs())
				{
					Rectangle r = tab.Value;
					bool selected = tab.Key == SelectedPanel;
					using (SolidBrush brush = new SolidBrush(selected ? Color.FromArgb(250, 250, 250) : Color.FromArgb(225, 225, 225)))
						e.Graphics.FillRectangle(brush, r);
					e.Graphics.DrawRectangle(edge, r.X, r.Y, r.Width - 1, r.Height - (selected ? 0 : 1));
					int x = r.X + 8;
					if (tab.Key.Image != null)
					{
						e.Graphics.DrawImage(tab.Key.Image, x, r.Y + (r.Height - tab.Key.Image.Height) / 2, tab.Key.Image.Width, tab.Key.Image.Height);
						x += tab.Key.Image.Width + 4;
					}
					TextRenderer.DrawText(e.Graphics, tab.Key.Text, Font, Rectangle.FromLTRB(x, r.Y, r.Right - 4, r.Bottom), ForeColor,
						TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
				}
				e.Graphics.DrawRectangle(edge, TabMargin, StripHeight, ClientSize.Width - 2 * TabMargin - 1, ClientSize.Height - StripHeight - TabMargin - 1);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			foreach (KeyValuePair<HostedPanel, Rectangle> tab in Tabs())
				if (tab.Value.Contains(e.Location))
					SelectedPanel = tab.Key;
			base.OnMouseDown(e);
		}
	}
}
