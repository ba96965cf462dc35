using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalbeTia
{
	/// <summary>
	/// A custom ListView class with some extra features to make it easier to
	/// embed controls into the ListView.
	/// </summary>
	public sealed partial class ExtendedListView : ListView
	{
		private const int WM_PAINT = 15;
		private const int WM_HSCROLL = 276;
		private const int WM_VSCROLL	= 277;
		private const int WM_MOUSEWHEEL = 522;

		private IContainer						components;
		private EmbeddedControl					currentEditingItem;
		private int								colOffset;
		private bool							reorderSemaphore;
		private Hashtable						controls	= new Hashtable();
		private Hashtable						items		= new Hashtable();
		private int								rowHeight	= 21;

		public ExtendedListView() : base()
		{
			InitializeComponent();
			InitializeImageList();
			// Double buffering cuts down flicker while embedded controls are moved on each
			// repaint.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			components	= new System.ComponentModel.Container();
		}

		/// <summary>
		/// When a value of a bounded control changes.
		/// </summary>
		public event ItemValueChangedHandler ItemValueChanged;

		private void OnItemValueChanged( object sender, ListItemValueChangedEventArgs args )
		{
			if ( ItemValueChanged != null )
				this.ItemValueChanged( sender, args );
		}

		protected override void WndProc( ref Message m )
		{
			base.WndProc( ref m );
			// Every paint and scroll message realigns the controls after the base handler has
			// moved the items.
			if ( m.Msg == WM_PAINT || m.Msg == WM_VSCROLL )
			{
				ReorderControls();
			}
			else if ( m.Msg == WM_HSCROLL || m.Msg == WM_MOUSEWHEEL )
			{
				ReorderControls();
			}
		}

		protected override void OnMouseMove( MouseEventArgs e )
		{
			// With hover selection, moving the mouse shows the control under the pointer.
			if ( HoverSelection )
				SyncControls( e.Location );
			base.OnMouseMove( e );
		}

		protected override void OnMouseDown( MouseEventArgs e )
		{
			// Only a left click brings up a control; other buttons leave the current one as it is.
			if ( e.Button == MouseButtons.Left )
				SyncControls( e.Location );
			base.OnMouseDown( e );
		}

		protected override void OnColumnWidthChanging( ColumnWidthChangingEventArgs e )
		{
			ReorderControls();
			base.OnColumnWidthChanging( e );
		}

		protected override void OnColumnWidthChanged( ColumnWidthChangedEventArgs e )
		{
			ReorderControls();
			base.OnColumnWidthChanged( e );
		}

		/// <summary>
		/// Clears all bounded controls from memory.
		/// </summary>
		public void ClearBoundedControls()
		{
            // Disposes the control held by every wrapper stored here, or any value that is itself
            // a Control.
            foreach (var value in controls.Values)
            {
                var v = value is EmbeddedControl ? ((EmbeddedControl)value).Instance : value;
                if (null != v && v is Control)
                {
                    var c = v as Control;
                    c.Dispose();
                    c = null;
                }
            }
            // Removing all child controls drops every embedded instance from the list view as
            // well.
            Controls.Clear();
			controls.Clear();
			items.Clear();
		}

		/// <summary>
		/// Attaches a user control to an item at the given position. Warning:
		/// Do not attach controls to items via this method and
		/// ListViewItem.ListViewSubItemCollection.Add() at the same time, or
		/// you'll get an error.
		/// </summary>
		/// <param name="itemIndex">The index of the item to attach the control to.</param>
		/// <param name="subItemIndex">The index of the subitem to attach the control to.</param>
		/// <param name="control">The control to attach to the item.</param>
		/// <param name="alwaysVisible">Whether the control should remain visible even when the item is not selected.</param>
		/// <param name="dockStyle">Attach the control to the side of the item option.</param>
		public void AttachControlToItem( int itemIndex, int subItemIndex, Control control, bool alwaysVisible, DockStyle dockStyle )
		{
			AttachControlToItem( this.Items[itemIndex], subItemIndex, control, alwaysVisible, dockStyle );
		}

		/// <summary>
		/// Attaches a user control to an item. Warning: Do not attach controls
		/// int to items via this method and
		/// ListViewItem.ListViewSubItemCollection.Add() at the same time, or
		/// you'll get an error.
		/// </summary>
		/// <param name="item">The item to attach the control to.</param>
		/// <param name="subItemIndex">The index of the subitem to attach the control to.</param>
		/// <param name="control">The control to attach to the item.</param>
		/// <param name="alwaysVisible">Whether the control should remain visible even when the item is not selected.</param>
		/// <param name="dockStyle">Attach the control to the side of the item option.</param>
		public void AttachControlToItem( ListViewItem item, int subItemIndex, Control control, bool alwaysVisible, DockStyle dockStyle )
		{
			// Attach an emmbedded control wrapper to the item.
			ListViewItem.ListViewSubItem	subItem		= item.SubItems[subItemIndex];
			EmbeddedControl					wrapper		= new EmbeddedControl( control, alwaysVisible, dockStyle );
			// Hashtable.Add throws on a key that is already present, so a subitem can hold only
			// one control.
			controls.Add( subItem, wrapper );
			items.Add( subItem, item );

			// Sync the subItem's value to the control's value.
			subItem.Text		= control.Text;
			// Controls that aren't always visible start hidden until their subitem is clicked or
			// hovered.
			control.Visible	= alwaysVisible;

			// Set up the control and move it over its subitem.
			PrepareControl( control );
			PrepareRelocation( item, subItemIndex );

			// Finally, add the control to the ListView.
			Controls.Add( control );
		}

		/// <summary>
		/// Delete an attached control from management inside a ListView.
		/// Important: This does NOT dispose the control, so you need to dispose
		/// it yourself with control.Dispose() if it is not what you want.
		/// </summary>
		/// <param name="control">The control to delete from the ListView.</param>
		public void DetachControlFromItem( Control control )
		{
            // Returns straight after removing, because changing the table during the loop would
            // break the enumeration; the control itself stays undisposed.
            foreach (var key in controls.Keys) {
                var v = controls[key];
                if (!(v is EmbeddedControl) || 
					((EmbeddedControl)v).Instance != control)
                    continue;
                this.Controls.Remove(control);
                items.Remove(key);
                controls.Remove(key);
                return;
            }
		}

		/// <summary>
		/// Event handler for bounded TrackBars. Sets the subitem's value
		/// based on the TrackBar's value.
		/// </summary>
		/// <param name="sender">The control.</param>
		/// <param name="args">Additional event arguments.</param>
		private void trackBar_ValueChanged( object sender, EventArgs args )
		{
			Control		control		= sender as Control;
			TrackBar	trackBar	= sender as TrackBar;
			// Records the numeric slider position as the cell text.
			SetSubItemValueFromControl( control, trackBar.Value.ToString() );
		}

		/// <summary>
		/// Event handler for bounded ComboBoxes. Sets the subitem's value
		/// based on the ComboBox's text.
		/// </summary>
		/// <param name="sender">The control.</param>
		/// <param name="args">Additional event arguments.</param>
		private void comboBox_TextChanged( object sender, EventArgs args )
		{
			Control		control		= sender as Control;
			ComboBox	comboBox	= sender as ComboBox;
			SetSubItemValueFromControl( control, comboBox.Text );
		}

		/// <summary>
		/// Event handler for other bounded controls. Sets the subitem's value
		/// based on the control's text.
		/// </summary>
		/// <param name="sender">The control.</param>
		/// <param name="args">Additional event arguments.</param>
		private void control_TextChanged( object sender, EventArgs args )
		{
			Control		control		= sender as Control;
			Control		textControl	= sender as Control;
			SetSubItemValueFromControl( control, textControl.Text );
		}

		/// <summary>
		/// Event handler for bounded CheckBoxes. Sets the subitem's value
		/// based on the CheckBox's state.
		/// </summary>
		/// <param name="sender">The control.</param>
		/// <param name="args">Additional event arguments.</param>
		private void checkBox_CheckedChanged( object sender, EventArgs args )
		{
			Control		control		= sender as Control;
			CheckBox	checkBox	= sender as CheckBox;
			// Records the checked state as "True" or "False".
			SetSubItemValueFromControl( control, checkBox.Checked.ToString() );
		}

		/// <summary>
		/// Reorder all attached controls within the ListView.
		/// </summary>
		public void ReorderControls()
		{
			// Moving controls can raise further paint or layout messages that call back here; the
			// flag stops that re-entry.
			if ( reorderSemaphore )
				return;

			reorderSemaphore = true;
			SuspendLayout();

			// Offset the controls by one pixel when grid lines are drawn
			// without groups.
			colOffset = ( GridLines && !( ShowGroups && Groups.Count > 0 ) ) ? 1 : 0;

			if ( Items != null )
			{
				foreach ( ListViewItem item in Items )
				{
					if ( item == null || item.SubItems == null )
						continue;

					for ( int i = 0; i < item.SubItems.Count; i++ )
						PrepareRelocation( item, i );
				}
			}

			ResumeLayout( true );
			reorderSemaphore = false;
		}

		/// <summary>
		/// Syncronize the attached controls with the bounded subitems according
		/// to the current mouse position.
		/// </summary>
		/// <param name="point">The current mouse position.</param>
		private void SyncControls( Point point )
		{
			// Check if the point is on a subitem
			ListViewHitTestInfo				info	= HitTest( point );
			ListViewItem.ListViewSubItem	subItem;

			if ( info != null )
				subItem = info.SubItem;
			else
				subItem = null;

			SyncControlWithSubItem( subItem );
		}

		/// <summary>
		/// Show the control that matches with the subItem mouse-over-ed on or
		/// just hide the last one that was displayed.
		/// </summary>
		/// <param name="subItem">The subitem under the mouse, or null.</param>
		private void SyncControlWithSubItem( ListViewItem.ListViewSubItem subItem )
		{
			// Only a subitem with an attached wrapper swaps the edited control; any other position
			// hides the current one unless it stays always visible.
			if ( subItem != null && controls[subItem] != null )
			{
				object value = controls[subItem];
				if ( value == null )
					return;

				EmbeddedControl playground = (EmbeddedControl)value;
				// Hovering over the control being edited again leaves focus and visibility
				// untouched.
				if ( playground == currentEditingItem )
					return;

				if ( currentEditingItem != null && ! currentEditingItem.AlwaysVisible )
					currentEditingItem.Instance.Visible = false;

				playground.Instance.Visible	= true;
				playground.Instance.Focus();
				currentEditingItem = playground;
				return;
			}

			if ( currentEditingItem != null && ! currentEditingItem.AlwaysVisible )
				currentEditingItem.Instance.Visible = false;

			currentEditingItem = null;
		}

		/// <summary>
		/// Initialize an ImageList so all the column headers in the ListView
		/// have enough height to display images.
		/// </summary>
		private void InitializeImageList()
		{
			// Adjust height according to the grid lines setting.
			int adjustedHeight = this.GridLines ? 0 : 1;

			ImageList imageList = new ImageList();
			// Item height follows the small image height, so a 1-pixel-wide image of rowHeight
			// (less one without grid lines) sets the row height, e.g. 21 gives a 20-pixel image.
			imageList.ImageSize = new Size( 1, rowHeight - adjustedHeight );
			SmallImageList = imageList;
		}

		/// <summary>
		/// Reorder the attached control position within a ListView.
		/// </summary>
		/// <param name="item">The item changed.</param>
		/// <param name="subItemIndex">The subitem changed.</param>
		private void PrepareRelocation( ListViewItem item, int subItemIndex )
		{
			var subItem = item.SubItems[subItemIndex];

			if (null == subItem)
				return;

			var playground = controls[subItem];
			if (null == playground || !(playground is EmbeddedControl))
				return;

			var wrapper = (EmbeddedControl)playground;
			wrapper.Instance.SuspendLayout();

			Rectangle r			= item.GetBounds( ItemBoundsPortion.Entire );
			int yPos = r.Y;
			int	xPos = r.Left;

			// Add the widths of all columns displayed before the subitem's column.
			for ( int i = 0; i < Columns.Count; i++ )
			{
				// Columns are summed by display order, not collection order, so reordered headers
				// still place the control over its own column.
				if ( Columns[i].DisplayIndex >= Columns[subItemIndex].DisplayIndex )
					continue;

				xPos += Columns[i].Width;
			}

			switch ( wrapper.Dock )
			{
				case DockStyle.Top:
					Rectangle aB = wrapper.Instance.Bounds;
					wrapper.Instance.Bounds = new Rectangle( xPos + colOffset,
						yPos,
						Columns[subItemIndex].Width - colOffset,
						aB.Height );
					break;
				case DockStyle.Bottom:
					Rectangle bB = wrapper.Instance.Bounds;
					wrapper.Instance.Bounds = new Rectangle( xPos + colOffset,
						yPos + r.Height - bB.Height,
						Columns[subItemIndex].Width - colOffset,
						bB.Height );
					break;
				case DockStyle.Left:
					wrapper.Instance.Bounds = new Rectangle( xPos + colOffset,
						yPos,
						wrapper.Instance.Bounds.Width,
						item.Bounds.Height - colOffset );
					break;
				case DockStyle.Right:
					// Right-docked controls end at the column's right edge, e.g. a column at x=100
					// that is 80 wide with a 20-wide control gives x=160.
					int controlWidth	= wrapper.Instance.Width;

					// Width is the width of the column we're attaching to,
					// not the width of the ListView.
					wrapper.Instance.Bounds = new Rectangle( xPos + Columns[subItemIndex].Width - controlWidth,
						yPos,
						wrapper.Instance.Bounds.Width,
						item.Bounds.Height - colOffset );
					break;
				default:
					Rectangle cB = wrapper.Instance.Bounds;
					wrapper.Instance.Bounds = new Rectangle( xPos + colOffset,
						yPos + ( r.Height - cB.Height ) / 2,
						Columns[subItemIndex].Width - colOffset,
						item.Bounds.Height - colOffset );
					break;
			}

			// Only show the control when it lies below the column header.
			int		listViewHeight		= this.Font.Height;
			bool	controlWithinBounds	= wrapper.Instance.Location.Y >= listViewHeight;

			// A hidden wrapper is shown again only if it is always visible or is the one now being
			// edited.
			if ( wrapper.AlwaysVisible || wrapper == currentEditingItem )
				wrapper.Instance.Visible = controlWithinBounds;
			else
				wrapper.Instance.Visible = false;

			wrapper.Instance.ResumeLayout( true );
		}

		private EmbeddedControl GetControlPlaygroundFromSubitem( Control control )
		{
			if (controls == null)
				return null;

            foreach (var key in controls.Keys)
            {
                // Every value is cast to EmbeddedControl, so the table must only ever hold
                // wrappers.
                EmbeddedControl c = (EmbeddedControl)controls[key];
                if (c.Instance == control)
                    return c;
            }
            return null;
		}

		private ListViewItem.ListViewSubItem GetSubitemFromControlPlayground( Control control )
		{
			if (controls == null)
				return null;

            foreach (var key in controls.Keys) {
                EmbeddedControl c = (EmbeddedControl)controls[key];
                if (c.Instance == control)
					return (ListViewItem.ListViewSubItem)key;
            }
			return null;
		}

		private void SetSubItemValueFromControl( Control control, string value )
		{
			ListViewItem.ListViewSubItem	subItem;

			// Returns null for a control that isn't attached, and the next line then throws.
			subItem			= GetSubitemFromControlPlayground( control );

			// The event fires only when the text really changes, though the text is always
			// assigned.
			bool changed	= subItem.Text != value;
			subItem.Text	= value;

			if ( changed )
				OnItemValueChanged( this, new ListItemValueChangedEventArgs( (ListViewItem)items[subItem] ) );
		}

		public int RowHeight
		{
			get { return rowHeight; }
			set
			{
				// Clamps to the range 2..256; for example 300 becomes 256 and 0 becomes 2.
				rowHeight = value < 2 ? 2 : value > 256 ? 256 : value;
				InitializeImageList();
				ReorderControls();
			}
		}
	}
}
