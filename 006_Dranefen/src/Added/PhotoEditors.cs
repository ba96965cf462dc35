/*
 * Provides small WinForms editors for one photo, all sharing the connector from
 * FlickrPanel.Configuration.DefaultConnector: PhotoDetailsPanel saves title and description,
 * DateFilterPanel saves taken date, granularity and posted date, TagEditorControl removes one tag,
 * and UserPhotosForm pages through one member's public photos. Each editor shows the values handed
 * to its constructor or load method. It enables its action only when the caller owns the photo (or
 * wrote the tag) and the application holds at least write permission. A click sends the change,
 * shows any exception's message, and raises the editor's event only when the call returned
 * normally.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dranefen.Flickr;
using Dranefen.FlickrServices;

namespace PhotoMetadataEditor
{
	/// <summary>
	/// Title and description of a photo; its owner edits and saves them (flickr.photos.setMeta).
	/// </summary>
	[ToolboxItem(false)]
	internal sealed class PhotoDetailsPanel : UserControl
	{
		private System.Windows.Forms.Label titleLabel = new System.Windows.Forms.Label();
		private TextBox titleTextBox = new TextBox();
		private System.Windows.Forms.Label descriptionLabel = new System.Windows.Forms.Label();
		private TextBox descriptionTextBox = new TextBox();
		private ZalbeTia.Button saveButton = new ZalbeTia.Button();
		/// <summary>
		/// Set by LoadPhoto and read by the save handler, so LoadPhoto must run before Save is
		/// clicked; until then it is null.
		/// </summary>
		private string photoId;

		public PhotoDetailsPanel()
		{
			this.titleLabel.Text = "Title:";
			this.titleLabel.SetBounds(4, 6, 80, 16);
			this.titleTextBox.SetBounds(4, 24, 240, 20);
			this.titleTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.descriptionLabel.Text = "Description:";
			this.descriptionLabel.SetBounds(4, 50, 80, 16);
			this.descriptionTextBox.Multiline = true;
			this.descriptionTextBox.SetBounds(4, 68, 240, 60);
			this.descriptionTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.saveButton.Text = "Save";
			this.saveButton.SetBounds(4, 134, 75, 21);
			this.saveButton.Click += new EventHandler(this.OnSaveClicked);
			this.Controls.AddRange(new Control[] { this.titleLabel, this.titleTextBox, this.descriptionLabel, this.descriptionTextBox, this.saveButton });
		}

		public event EventHandler Saved;

		public void LoadPhoto(string ownerId, string photoId, string title, string description)
		{
			this.photoId = photoId;
			this.titleTextBox.Text = title;
			this.descriptionTextBox.Text = description;
			FlickrConnector connector = FlickrPanel.Configuration.DefaultConnector;
			// Both parts must hold: the photo's owner id equals the caller's id, and the
			// permission is Write or higher, so a read-only permission disables editing even for
			// the owner.
			bool canEdit = ownerId == connector.Caller.ID && connector.ApplicationPermissoions >= PermissionLevels.Write;
			// Non-owners still see the text in the boxes, which become read-only rather than
			// disabled.
			this.titleTextBox.ReadOnly = this.descriptionTextBox.ReadOnly = !canEdit;
			this.saveButton.Enabled = canEdit;
		}

		public string Title()
		{
			return this.titleTextBox.Text;
		}

		public string Description()
		{
			return this.descriptionTextBox.Text;
		}

		private void OnSaveClicked(object sender, EventArgs e)
		{
			try
			{
				// Sends whatever the boxes hold at click time, not the values LoadPhoto received.
				FlickrPanel.Configuration.DefaultConnector.Photos_SetMeta(this.photoId, this.Title(), this.Description());
			}
			catch (Exception ex)
			{
				ZalbeTia.MsgBox.Show(ex.Message);
				return;
			}
			// Reached only when Photos_SetMeta returned without throwing; a failure shows its
			// message and returns before this, so listeners never see Saved after an error.
			if (this.Saved != null)
				this.Saved(this, EventArgs.Empty);
		}
	}
}

namespace PhotoDateFilter
{
	/// <summary>
	/// The taken date (with its granularity) and posted date of a photo; its owner changes and
	/// saves them (flickr.photos.setDates).
	/// </summary>
	[ToolboxItem(false)]
	internal sealed class DateFilterPanel : UserControl
	{
		private System.Windows.Forms.Label takenLabel = new System.Windows.Forms.Label();
		private DateTimePicker takenPicker = new DateTimePicker();
		private ComboBox granularityComboBox = new ComboBox();
		private System.Windows.Forms.Label postedLabel = new System.Windows.Forms.Label();
		private DateTimePicker postedPicker = new DateTimePicker();
		private ZalbeTia.Button saveButton = new ZalbeTia.Button();
		private string photoId;

		public DateFilterPanel()
		{
			this.takenLabel.Text = "Taken:";
			this.takenLabel.SetBounds(4, 6, 80, 16);
			this.takenPicker.SetBounds(4, 24, 180, 20);
			this.granularityComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			// The items are the enum values themselves, so SelectedItem can be set from a
			// Granularity and cast back to one.
			this.granularityComboBox.Items.AddRange(new object[] { Dranefen.FlickrServices.Granularity.Always, Dranefen.FlickrServices.Granularity.YearMonth, Dranefen.FlickrServices.Granularity.Year });
			this.granularityComboBox.SetBounds(188, 24, 90, 20);
			this.postedLabel.Text = "Posted:";
			this.postedLabel.SetBounds(4, 50, 80, 16);
			this.postedPicker.SetBounds(4, 68, 180, 20);
			this.saveButton.Text = "Save";
			this.saveButton.SetBounds(4, 96, 75, 21);
			this.saveButton.Click += new EventHandler(this.OnSaveClicked);
			this.Controls.AddRange(new Control[] { this.takenLabel, this.takenPicker, this.granularityComboBox, this.postedLabel, this.postedPicker, this.saveButton });
		}

		public event EventHandler DatesChanged;

		public void ShowPhotoDates(string ownerId, string photoId, DateTime taken, Dranefen.FlickrServices.Granularity granularity, DateTime posted)
		{
			this.photoId = photoId;
			// Assigning DateTimePicker.Value outside MinDate..MaxDate throws
			// ArgumentOutOfRangeException, so such a date (for example DateTime.MinValue) is
			// skipped and the picker keeps its previous value.
			if (taken >= this.takenPicker.MinDate && taken <= this.takenPicker.MaxDate)
				this.takenPicker.Value = taken;
			// NotSpeficied is not one of the three items, so it is shown as Always.
			this.granularityComboBox.SelectedItem = granularity == Dranefen.FlickrServices.Granularity.NotSpeficied ? Dranefen.FlickrServices.Granularity.Always : granularity;
			if (posted >= this.postedPicker.MinDate && posted <= this.postedPicker.MaxDate)
				this.postedPicker.Value = posted;
			FlickrConnector connector = FlickrPanel.Configuration.DefaultConnector;
			this.saveButton.Enabled = ownerId == connector.Caller.ID && connector.ApplicationPermissoions >= PermissionLevels.Write;
		}

		public DateTime ExactDate()
		{
			return this.takenPicker.Value;
		}

		public Dranefen.FlickrServices.Granularity Granularity()
		{
			// When nothing is selected, SelectedItem is not a Granularity, and Always is returned
			// instead.
			return this.granularityComboBox.SelectedItem is Dranefen.FlickrServices.Granularity ? (Dranefen.FlickrServices.Granularity)this.granularityComboBox.SelectedItem : Dranefen.FlickrServices.Granularity.Always;
		}

		public DateTime MinDate()
		{
			return this.postedPicker.Value;
		}

		private void OnSaveClicked(object sender, EventArgs e)
		{
			try
			{
				// The arguments go as posted date (from MinDate), then taken date, then
				// granularity.
				FlickrPanel.Configuration.DefaultConnector.Photos_SetDates(this.photoId, this.MinDate(), this.ExactDate(), this.Granularity());
			}
			catch (Exception ex)
			{
				ZalbeTia.MsgBox.Show(ex.Message);
				return;
			}
			if (this.DatesChanged != null)
				this.DatesChanged(this, EventArgs.Empty);
		}
	}
}

namespace TagEditor
{
	/// <summary>
	/// One tag of a photo; the photo's owner or the tag's author removes it (flickr.photos.removeTag).
	/// </summary>
	[ToolboxItem(false)]
	internal sealed class TagEditorControl : UserControl
	{
		public delegate void TagDeletedHandler(object sender, EventArgs e);

		private LinkLabel tagLabel = new LinkLabel();
		private ZalbeTia.Button deleteButton = new ZalbeTia.Button();
		private PhotoTag tag;

		public TagEditorControl(string photoId, string ownerId, PhotoTag tag)
		{
			this.tag = tag;
			this.Height = 22;
			// Shows the Raw text when it is present and falls back to Tag when Raw is null.
			this.tagLabel.Text = tag.Raw ?? tag.Tag;
			this.tagLabel.SetBounds(2, 3, 160, 16);
			this.tagLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.deleteButton.Text = "x";
			// Placed from the control's width at construction time; the right anchor keeps it at
			// the right edge when the row is resized later.
			this.deleteButton.SetBounds(this.Width - 22, 1, 20, 20);
			this.deleteButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.deleteButton.Click += new EventHandler(this.OnDeleteClicked);
			FlickrConnector connector = FlickrPanel.Configuration.DefaultConnector;
			string caller = connector.Caller.ID;
			// Shown to the photo's owner or to the tag's author, in either case only with write
			// permission or higher.
			this.deleteButton.Visible = (ownerId == caller || tag.Author == caller) && connector.ApplicationPermissoions >= PermissionLevels.Write;
			this.Controls.Add(this.tagLabel);
			this.Controls.Add(this.deleteButton);
		}

		public event TagDeletedHandler TagDeleted;

		private void OnDeleteClicked(object sender, EventArgs e)
		{
			try
			{
				// Removes by the tag's ID, so two tags with the same text are handled separately.
				FlickrPanel.Configuration.DefaultConnector.Photos_RemoveTag(this.tag.ID);
			}
			catch (Exception ex)
			{
				ZalbeTia.MsgBox.Show(ex.Message);
				return;
			}
			if (this.TagDeleted != null)
				this.TagDeleted(this, EventArgs.Empty);
		}
	}
}

namespace PhotoBrowser
{
	/// <summary>
	/// The public photos of one member in a browser of their own.
	/// </summary>
	internal sealed class UserPhotosForm : ZalbeTia.SkinnedForm
	{
		private PhotoBrowser3.PhotoBrowser2 browser;
		private string userId;

		public UserPhotosForm(string userId)
		{
			this.userId = userId;
			this.browser = new PhotoBrowser3.PhotoBrowser2();
			this.browser.Dock = DockStyle.Fill;
			this.ContainerPanel.Controls.Add(this.browser);
			this.ClientSize = new Size(640, 480);
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Photos";
			this.Load += delegate
			{
				// The user id travels in the parameters array; GetPhotos reads it back as
				// parameters[0] for each page the browser requests.
				this.browser.LoadPhotos(new PhotoBrowser3.GetPhotosHandler(this.GetPhotos), true, new object[] { this.userId });
			};
		}

		private IPhotosPage GetPhotos(long page, long perPage, params object[] parameters)
		{
			// perPage is passed before page here, the reverse of the order GetPhotos receives
			// them.
			return FlickrPanel.Configuration.DefaultConnector.People_GetPublicPhotos((string)parameters[0], null, perPage, page);
		}
	}
}
