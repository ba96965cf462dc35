/*
 * A dialog that lists editable Exif tags in a checkable list view and hands the checked ones back
 * to its caller. The constructor builds the controls and fills the list from
 * ExifEditor.AvailableTags, and each row carries its ExifTag. Every check change rebuilds
 * selectedTags and enables OK only while at least one row is checked. Callers read GetSelectedTags
 * after the dialog closes; it stays null if no check event ever fired.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dranefen.General;
using ZalbeTia;
using Dranefen.ImageIO.Exif;

namespace ExifTagSelection
{
	internal sealed partial class ExifTagSelectionForm : SkinnedForm
	{
		private ExifTag[]			selectedTags;
		private IContainer			components = null;
		private ZalbeTia.Button	cancelButton;
		private ZalbeTia.Button	okButton;
		private System.Windows.Forms.Label	descriptionLabel;
		private ListView			tagsListView;
		private ColumnHeader		titleColumn;
		private ColumnHeader		idColumn;
		private ColumnHeader		descriptionColumn;
		
		#region (Constructor)
	
		public	ExifTagSelectionForm()
		{
			InitializeComponent();
			// Must run after InitializeComponent, because it fills tagsListView, which is created
			// there.
			LoadTags();
		}

		#endregion

		//////////////////////////////////////////////////////////////
		#region Methods

		private void				LoadTags()
		{
			if (ExifEditor.AvailableTags != null)
			{
				foreach (ExifTag tag in ExifEditor.AvailableTags)
				{
					// Tags whose edit mode is NoValue are never offered for selection.
					if (tag.EditMode == ExifEditModes.NoValue)
					{
						continue;
					}
					ListViewItem	item = new ListViewItem(tag.Title);
					item.SubItems.Add(tag.Description);
					item.SubItems.Add((tag.ID).ToString());
					// Storing the tag on the row lets the check handler map checked rows back to
					// tags.
					item.Tag = tag;
					tagsListView.Items.Add(item);
				}
				if (tagsListView.Items.Count > 0)
				{
					// This only selects the first row; it does not check it, so OK stays off until
					// the user checks something.
					tagsListView.Items[0].Selected = true;
				}
			}
		}
		private void				OkButtonClick(object sender, EventArgs e)
		{
			// Only a Yes answer closes with OK; No leaves the dialog open with its checks intact.
			if (MsgBox.Show(TextHelpers.DecodeBase64Text("QQBkAGQAIAB0AGgAZQAgAHMAZQBsAGUAYwB0AGUAZAAgAHQAYQBnAFsAcwBdAD8A"), TextHelpers.DecodeBase64Text("R0lGIENyZWF0b3I="), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, this) == DialogResultType.Yes)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}
		private void				CancelButtonClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		/// <summary>Returns an array of the checked tags.</summary>
		public ExifTag[]					GetSelectedTags()
		{
			return selectedTags;
		}

		#endregion

		#region EventHandlers

		private void TagsListViewItemChecked(object sender, ItemCheckedEventArgs e)
		{
			selectedTags = new ExifTag[tagsListView.CheckedItems.Count];
			for (int i = 0; i < tagsListView.CheckedItems.Count; i++)
			{
				selectedTags[i] = (tagsListView.CheckedItems[i].Tag as ExifTag);
			}
			okButton.Enabled = (selectedTags != null && selectedTags.Length > 0);
		}
		private void				TagsListViewLayout(object sender, LayoutEventArgs e)
		{
			int		width = tagsListView.Width;
			// For a 400-pixel list, title gets 120 and description 200, and -2 asks the ListView
			// to size the ID column itself.
			titleColumn.Width = (int)((double)(0.3 * width));
			descriptionColumn.Width = (int)((double)(0.5 * width));
			idColumn.Width = -2;
		}

		#region Dispose

		/// <summary>Releases managed and native resources held by the form.</summary>
		/// <param name="disposing">A flag indicating whether this method is called from 
		/// the <see cref="System.Windows.Forms.Form.Dispose()" /> method.</param>
		protected override void								Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#endregion
	}
}
