using System;
using System.Windows.Forms;

namespace ZalbeTia
{
	public sealed partial class ExtendedListView
	{
		/// <summary>
		/// Binds the control's value to its subitem: a TrackBar by its value, a ComboBox by its
		/// text, a CheckBox by its checked state, any other control by its text.
		/// </summary>
		private void PrepareControl( Control control )
		{
			if ( control is TrackBar )
				( (TrackBar)control ).ValueChanged += new EventHandler( trackBar_ValueChanged );
			else if ( control is ComboBox )
				control.TextChanged += new EventHandler( comboBox_TextChanged );
			else if ( control is CheckBox )
				( (CheckBox)control ).CheckedChanged += new CheckBox.CheckedChangedHandler( checkBox_CheckedChanged );
			else
				control.TextChanged += new EventHandler( control_TextChanged );
		}
	}

	/// <summary>
	/// A control attached to a subitem of an ExtendedListView, with its placement.
	/// </summary>
	public sealed class EmbeddedControl
	{
		private Control instance;
		private bool alwaysVisible;
		private DockStyle dock;

		public EmbeddedControl( Control instance, bool alwaysVisible, DockStyle dock )
		{
			this.instance = instance;
			this.alwaysVisible = alwaysVisible;
			this.dock = dock;
		}

		public Control Instance
		{
			get { return instance; }
		}

		/// <summary>Shown whether or not its subitem is being edited.</summary>
		public bool AlwaysVisible
		{
			get { return alwaysVisible; }
		}

		/// <summary>The side of the subitem the control keeps to (Fill/None: the whole cell).</summary>
		public DockStyle Dock
		{
			get { return dock; }
		}
	}

	/// <summary>The item whose bound control changed its subitem's value.</summary>
	public class ListItemValueChangedEventArgs : EventArgs
	{
		private ListViewItem item;

		public ListItemValueChangedEventArgs( ListViewItem item )
		{
			this.item = item;
		}

		public ListViewItem Item
		{
			get { return item; }
		}
	}

	public delegate void ItemValueChangedHandler( object sender, ListItemValueChangedEventArgs e );
}
