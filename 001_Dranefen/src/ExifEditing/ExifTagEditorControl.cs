/*
 * Lists every property item of a bitmap as a row (tag title, formatted value, numeric id) and
 * changes the bitmap's tags through ExifEditor. Set, Remove and Add each build an
 * ExifMetadataEventArgs and raise a before-event. Each then tries the change, raises the done or
 * failed event, and rebuilds the list from the bitmap. Each row's Tag holds its ExifTag, which the
 * edit methods read back from the selection, so the list is rebuilt after every change to stay in
 * step with the bitmap's items.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Dranefen.ImageIO.Exif;
using ExifEvents;
using ExifTagSelection;

namespace ExifEditing
{
	/// <summary>
	/// Lists the Exif tags of a bitmap and sets, removes and adds them (through ExifEditor); each change
	/// is announced before and after (or on failure) with the tags and the property items it concerns.
	/// </summary>
	[ToolboxItem(false)]
	internal sealed class ExifTagEditorControl : UserControl
	{
		/// <summary>
		/// The events come in threes: the -ing event before the change is tried, then the done
		/// event, or the failed event if anything in the try block throws.
		/// </summary>
		public event EventHandler<ExifMetadataEventArgs> TagsSetting;
		public event EventHandler<ExifMetadataEventArgs> TagsSet;
		public event EventHandler<ExifMetadataEventArgs> TagsSetFailed;
		public event EventHandler<ExifMetadataEventArgs> TagsRemoving;
		public event EventHandler<ExifMetadataEventArgs> TagsRemoved;
		public event EventHandler<ExifMetadataEventArgs> TagsRemoveFailed;
		public event EventHandler<ExifMetadataEventArgs> TagsAdding;
		public event EventHandler<ExifMetadataEventArgs> TagsAdded;
		public event EventHandler<ExifMetadataEventArgs> TagsAddFailed;

		/// <summary>
		/// Null until LoadImage and after Reset; RefreshView then lists nothing.
		/// </summary>
		private Bitmap bitmap;

		private ListView tagsListView;
		private ColumnHeader titleColumn;
		private ColumnHeader valueColumn;
		private ColumnHeader idColumn;
		private TextBox valueTextBox;
		private ZalbeTia.Button setButton;
		private ZalbeTia.Button removeButton;
		private ZalbeTia.Button addButton;

		public ExifTagEditorControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Edits the tags of the bitmap (the same instance <see cref="GetBitmap"/> gives back).
		/// </summary>
		public void SetImage(Bitmap bitmap)
		{
			LoadImage(bitmap);
		}

		/// <summary>
		/// Takes the bitmap and lists its tags.
		/// </summary>
		public void LoadImage(Bitmap bitmap)
		{
			this.bitmap = bitmap;
			RefreshView();
		}

		public Bitmap GetBitmap()
		{
			return bitmap;
		}

		public void RefreshView()
		{
			// BeginUpdate and EndUpdate keep the list from redrawing once per added row while it
			// is rebuilt.
			tagsListView.BeginUpdate();
			tagsListView.Items.Clear();
			if (bitmap != null)
			{
				ExifEditor editor = new ExifEditor(bitmap);
				foreach (PropertyItem property in bitmap.PropertyItems)
				{
					ExifTag tag = ExifTag.CreateTagFromProperty(property);
					ListViewItem item = new ListViewItem(tag.Title);
					item.SubItems.Add(editor.GetRawPropertyString(property, true));
					item.SubItems.Add(property.Id.ToString());
					// Keeping the ExifTag on the row lets the edit methods read ID, Type and
					// EncodeAs without parsing the property again.
					item.Tag = tag;
					tagsListView.Items.Add(item);
				}
			}
			tagsListView.EndUpdate();
		}

		public void Reset()
		{
			// Only the reference is dropped; the bitmap is not disposed here.
			bitmap = null;
			tagsListView.Items.Clear();
			valueTextBox.Text = string.Empty;
		}

		/// <summary>
		/// Sets the selected tag to the value typed (text, whole numbers, or rationals as n/d).
		/// </summary>
		public void SetSelectedTag(string value)
		{
			// Only the first selected row is set, even when several are selected.
			if (tagsListView.SelectedItems.Count == 0)
				return;
			ExifTag tag = (ExifTag)tagsListView.SelectedItems[0].Tag;
			// The property is read before the change, so handlers of both events see the item as
			// it was.
			ExifMetadataEventArgs args = new ExifMetadataEventArgs(new PropertyItem[] { ExifEditor.GetPropertyByID(bitmap, tag.ID) }, new ExifTag[] { tag });
			Raise(TagsSetting, args);
			// Parse errors from SetValue are caught here too, so bad input raises TagsSetFailed
			// instead of propagating; the view is refreshed either way.
			try
			{
				SetValue(new ExifEditor(bitmap), tag, value);
				Raise(TagsSet, args);
			}
			catch (Exception)
			{
				Raise(TagsSetFailed, args);
			}
			RefreshView();
		}

		private static void SetValue(ExifEditor editor, ExifTag tag, string value)
		{
			// Each integer type parses with its matching .NET type, so "300" for an unsigned byte
			// throws OverflowException. Any type not listed throws NotSupportedException.
			switch (tag.Type)
			{
				case EXIFPropertyTypes.ExifTypeString:
					editor.SetProperty(tag.ID, value, tag.EncodeAs);
					break;
				case EXIFPropertyTypes.ExifTypeUnsignedByte:
					editor.SetProperty(tag.ID, byte.Parse(value));
					break;
				case EXIFPropertyTypes.ExifTypeUnsignedChar:
					editor.SetProperty(tag.ID, ushort.Parse(value));
					break;
				case EXIFPropertyTypes.ExifTypeUnsignedInt:
					editor.SetProperty(tag.ID, uint.Parse(value));
					break;
				case EXIFPropertyTypes.ExifTypeSignedInt:
					editor.SetProperty(tag.ID, int.Parse(value));
					break;
				case EXIFPropertyTypes.ExifTypeUnsignedRational:
				case EXIFPropertyTypes.ExifTypeSignedRational:
					// For example, "3/4" gives 3 and 4, and "7" gives 7/1. In "1/2/3", everything
					// after the second part is ignored. The last argument is true only for a
					// signed rational.
					string[] parts = value.Split('/');
					editor.SetProperty(tag.ID, long.Parse(parts[0]), parts.Length > 1 ? long.Parse(parts[1]) : 1,
						tag.Type == EXIFPropertyTypes.ExifTypeSignedRational);
					break;
				default:
					throw new NotSupportedException(tag.Type.ToString());
			}
		}

		/// <summary>
		/// Removes the selected tags.
		/// </summary>
		public void RemoveSelectedTags()
		{
			int count = tagsListView.SelectedItems.Count;
			if (count == 0)
				return;
			ExifTag[] tags = new ExifTag[count];
			PropertyItem[] properties = new PropertyItem[count];
			// tags[i] and properties[i] stay index-aligned for the event handlers.
			for (int i = 0; i < count; i++)
			{
				tags[i] = (ExifTag)tagsListView.SelectedItems[i].Tag;
				properties[i] = ExifEditor.GetPropertyByID(bitmap, tags[i].ID);
			}
			ExifMetadataEventArgs args = new ExifMetadataEventArgs(properties, tags);
			Raise(TagsRemoving, args);
			try
			{
				ExifEditor editor = new ExifEditor(bitmap);
				// If one removal throws, the removals before it are not undone here, and the
				// failed event still carries every selected tag.
				foreach (ExifTag tag in tags)
					editor.RemoveProperty(tag.ID);
				Raise(TagsRemoved, args);
			}
			catch (Exception)
			{
				Raise(TagsRemoveFailed, args);
			}
			RefreshView();
		}

		/// <summary>
		/// Adds the tags chosen in the tag selection form, with their default values.
		/// </summary>
		public void AddTags(ExifTag[] tags)
		{
			if (tags == null || tags.Length == 0)
				return;
			// The properties are null here because the items do not exist yet. The added event
			// gets fresh args with the items read back after SetProperty, while the failed event
			// reuses these.
			ExifMetadataEventArgs args = new ExifMetadataEventArgs(null, tags);
			Raise(TagsAdding, args);
			try
			{
				ExifEditor editor = new ExifEditor(bitmap);
				foreach (ExifTag tag in tags)
					editor.SetProperty(tag);
				PropertyItem[] properties = new PropertyItem[tags.Length];
				for (int i = 0; i < tags.Length; i++)
					properties[i] = ExifEditor.GetPropertyByID(bitmap, tags[i].ID);
				Raise(TagsAdded, new ExifMetadataEventArgs(properties, tags));
			}
			catch (Exception)
			{
				Raise(TagsAddFailed, args);
			}
			RefreshView();
		}

		private void Raise(EventHandler<ExifMetadataEventArgs> handler, ExifMetadataEventArgs args)
		{
			// An event with no subscribers is null, so it is checked before it is invoked.
			if (handler != null)
				handler(this, args);
		}

		private void tagsListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Fills the box with the first selected row's value column, so Set starts from the
			// shown value.
			valueTextBox.Text = tagsListView.SelectedItems.Count > 0 ? tagsListView.SelectedItems[0].SubItems[1].Text : string.Empty;
		}

		private void setButton_Click(object sender, EventArgs e)
		{
			SetSelectedTag(valueTextBox.Text);
		}

		private void removeButton_Click(object sender, EventArgs e)
		{
			RemoveSelectedTags();
		}

		private void addButton_Click(object sender, EventArgs e)
		{
			// The dialog is disposed after it closes, and AddTags runs only on OK.
			using (ExifTagSelectionForm form = new ExifTagSelectionForm())
			{
				if (form.ShowDialog(this) == DialogResult.OK)
					AddTags(form.GetSelectedTags());
			}
		}

		private void InitializeComponent()
		{
			this.tagsListView = new ListView();
			this.titleColumn = new ColumnHeader();
			this.valueColumn = new ColumnHeader();
			this.idColumn = new ColumnHeader();
			this.valueTextBox = new TextBox();
			this.setButton = new ZalbeTia.Button();
			this.removeButton = new ZalbeTia.Button();
			this.addButton = new ZalbeTia.Button();
			this.SuspendLayout();
			this.tagsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tagsListView.Columns.AddRange(new ColumnHeader[] { this.titleColumn, this.valueColumn, this.idColumn });
			this.tagsListView.FullRowSelect = true;
			this.tagsListView.HideSelection = false;
			this.tagsListView.Location = new Point(0, 0);
			this.tagsListView.Name = "tagsListView";
			this.tagsListView.Size = new Size(400, 250);
			this.tagsListView.TabIndex = 0;
			this.tagsListView.View = View.Details;
			this.tagsListView.SelectedIndexChanged += new EventHandler(this.tagsListView_SelectedIndexChanged);
			this.titleColumn.Text = TextHelpers.DecodeBase64Text("VABhAGcA");
			this.titleColumn.Width = 150;
			this.valueColumn.Text = TextHelpers.DecodeBase64Text("VgBhAGwAdQBlAA==");
			this.valueColumn.Width = 180;
			this.idColumn.Text = TextHelpers.DecodeBase64Text("SQBEAA==");
			this.idColumn.Width = 60;
			this.valueTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.valueTextBox.Location = new Point(0, 256);
			this.valueTextBox.Name = "valueTextBox";
			this.valueTextBox.Size = new Size(220, 21);
			this.valueTextBox.TabIndex = 1;
			this.setButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.setButton.Location = new Point(226, 256);
			this.setButton.Name = "setButton";
			this.setButton.Size = new Size(56, 21);
			this.setButton.TabIndex = 2;
			this.setButton.Text = TextHelpers.DecodeBase64Text("JgBTAGUAdAA=");
			this.setButton.Click += new EventHandler(this.setButton_Click);
			this.removeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.removeButton.Location = new Point(286, 256);
			this.removeButton.Name = "removeButton";
			this.removeButton.Size = new Size(56, 21);
			this.removeButton.TabIndex = 3;
			this.removeButton.Text = TextHelpers.DecodeBase64Text("JgBSAGUAbQBvAHYAZQA=");
			this.removeButton.Click += new EventHandler(this.removeButton_Click);
			this.addButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.addButton.Location = new Point(346, 256);
			this.addButton.Name = "addButton";
			this.addButton.Size = new Size(54, 21);
			this.addButton.TabIndex = 4;
			this.addButton.Text = TextHelpers.DecodeBase64Text("JgBBAGQAZAAuAC4ALgA=");
			this.addButton.Click += new EventHandler(this.addButton_Click);
			this.Controls.Add(this.tagsListView);
			this.Controls.Add(this.valueTextBox);
			this.Controls.Add(this.setButton);
			this.Controls.Add(this.removeButton);
			this.Controls.Add(this.addButton);
			this.Name = TextHelpers.DecodeBase64Text("RQB4AGkAZgBUAGEAZwBFAGQAaQB0AG8AcgBDAG8AbgB0AHIAbwBsAA==");
			this.Size = new Size(400, 280);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
