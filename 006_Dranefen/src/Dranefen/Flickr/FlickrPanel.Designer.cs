using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dranefen.General;
using Dranefen.FlickrServices;
using ZalbeTia;
using PhotoViewer;
using PhotoBrowser;
using FlickrAccountsUi;
using PhotoBrowser3;

namespace Dranefen.Flickr
{
	[System.ComponentModel.ToolboxItem(false)]
	public sealed partial class FlickrPanel : BaseApplicationPanel
	{
		#region UI Controls

		private System.ComponentModel.IContainer components;
		System.Windows.Forms.Panel dropTargetPanel;
		System.Windows.Forms.Panel MainContainer;
		System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		System.Windows.Forms.Panel panel1;
		System.Windows.Forms.Panel panel2;
		System.Windows.Forms.Panel panel3;
		System.Windows.Forms.Panel panel5;
		System.Windows.Forms.SplitContainer ActionsContainer;
		System.Windows.Forms.TextBox userNameTextBox;
		ZalbeTia.RadioButton textRadioButton;
		ZalbeTia.RadioButton userNameRadioButton;
		ZalbeTia.Button userOptionsButton;
		PanelsHost optionsPanelsHost;
		HostedPanel searchOptionsPanel;
		PhotoBrowser2 searchPhotosPanelTag;
		PhotoBrowser2 userPhotosPanelTag;
		HostedPanel favouritesPanel;
		PhotoBrowser2 favouritesPanelTag;
		HostedPanel recentActivityPanel;
		PhotoBrowser2 recentActivityPanelTag;
		System.Windows.Forms.Label label7;
		System.Windows.Forms.DateTimePicker maximumUploadDateTextBox;
		System.Windows.Forms.DateTimePicker minimumTakenDateTextBox;
		System.Windows.Forms.DateTimePicker maximumTakenDateTextBox;
		System.Windows.Forms.DateTimePicker minimumUploadDateTextBox;
		System.Windows.Forms.Label memberIdLabel;
		ZalbeTia.RadioButton htmlTagsRadioButton;
		ZalbeTia.RadioButton plainTextTagsRadioButton;
		ZalbeTia.RadioButton bothTagsRadioButton;
		ZalbeTia.CheckBox maximumUploadDateCheckBox;
		ZalbeTia.CheckBox minimumTakenDateCheckBox;
		ZalbeTia.CheckBox maximumTakenDateCheckBox;
		ZalbeTia.CheckBox minimumUploadDateCheckBox;
		System.Windows.Forms.Panel placeholderPanel;
		System.Windows.Forms.DateTimePicker recentActivityDateTimePicker;
		System.Windows.Forms.Label label1;
		ZalbeTia.Button doSearchButton;
		HostedPanel photosetsPanel;
		PhotoBrowser2 photosetPanelTag;
		PhotoBrowser2 photosetPanelTag2;
		System.Windows.Forms.Panel panel10;
		Header header;
		ImagesFlowPanel imagesFlowPanel1;
		ZalbeTia.Menu userMenu;
		ZalbeTia.MenuItem logoutMenuItem;
		System.Windows.Forms.Panel panel4;
		ZalbeTia.Panel searchPanel;
		ZalbeTia.Button searchButton;
		System.Windows.Forms.TextBox tagsTextBox;
		System.Windows.Forms.Label tagsLabel;
		System.Windows.Forms.TextBox searchTextBox;
		System.Windows.Forms.Label searchLabel;
		System.Windows.Forms.ContextMenuStrip userTagContextMenu;
		System.Windows.Forms.ToolStripMenuItem ownerPhotosMenuItem;
		System.Windows.Forms.ToolStripMenuItem removeUserMenuItem;
		TabbedPanelsHost ContentLiveContainer;
		HostedPanel userPhotosPanel;
		HostedPanel searchedItemsPanel;
		SimplePanel topOptionsMenu;
		IconButton homePageButton;
		IconButton favoritesButton;
		IconButton explorePageButton;
		TaskPanelGroup taskPanelGroup1;
		TaskPanel taskPanel1;
		TaskPanel taskPanel2;
		TaskPanel taskPanel3;
		System.Windows.Forms.Panel panel6;
		System.Windows.Forms.Panel panel9;
		System.Windows.Forms.Panel panel7;
		System.Windows.Forms.Panel panel11;
		HostedPanel photosetPanel;
		ImagesFlowPanel photosetImages;
		PanelsHost photoDetailsHost;
		HostedPanel optionsPanel;
		System.Windows.Forms.ContextMenuStrip photosetContextMenu;
		System.Windows.Forms.ToolStripMenuItem closeImageMenuItem;
		System.Windows.Forms.Label apiKeyStatus;
		System.Windows.Forms.Label userNameLabel;
		ZalbeTia.Components.ToolTip toolTip1;
		System.Windows.Forms.ToolStripMenuItem authorizeMenuItem;
		PanelsHost Panels;
		HostedPanel userPanel;
		HostedPanel loginPanel;
		ZalbeTia.Button loginButton;
		System.Windows.Forms.Panel photosetAdditionalOptionsContainer;
		ZalbeTia.Button cancelDownloadsButton;
		IconButton upPage;
		HostedPanel accountsPanelPage;
		global::Photos.ProfilePanel profilePanel;
		System.Windows.Forms.ToolStripMenuItem viewProfileOnFlickrMenuItem;
		System.Windows.Forms.PictureBox pictureBox1;
		FlickrAccountsPanel accountsPanel;
		System.Windows.Forms.ToolStripMenuItem closeSelectedImagesMenuItem;
		#endregion

		public event FlickrPanel.EditSelectedPhotoHandler EditSelectedPhotoRequest;

		public static FlickrConfiguration Configuration = new FlickrConfiguration();

		#region Private fields

		private Dranefen.General.Threading.ThreadQueueManager QueueTManager;
		private bool photoSelectionRequested = false;
		private PhotoBrowser2 activeTag = null;
		private Dictionary<string, PhotoEntry> AddedImages;
		private bool panelsInitialized = false;
		private object lockAdapters = new object();
		private GraphicImage clickedImage;
		private bool configurationLoaded = false;

		#endregion

		private void OnPanelLoad(object sender, EventArgs e)
		{
			if (this.Host != null)
			{
				this.Host.ActivePanelChanged += new EventHandler<ApplicationPanelEventArgs>(this.OnActivePanelChanged);
			}
		}

		/// <summary>
		/// Handles FormParentChanged
		/// </summary>
		/// <param name="e">Event data</param>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (this.panelsInitialized)
			{
				this.panelsInitialized = false;
				if (Host != null && Host.ActivePanel != this)
					this.configurationLoaded = true;
				else
					this.InitializeConnection();
			}
		}
        
		#region Dispose

		/// <summary>
		/// Releases used resources
		/// </summary>
		/// <param name="disposing">
		/// If false, only unreferenced resources will be released
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.QueueTManager != null)
				{
					this.QueueTManager.Abort(Dranefen.General.Threading.AbortMethods.Aggresive, false);
				}
				Configuration.ParameterChanged -= this.OnConfigurationParameterChanged;
			}

			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Private methods

		private void InitializeConnection()
		{
			if (string.IsNullOrEmpty(Configuration.CurrentUserToken))
			{
				this.Panels.SelectedPanel = this.loginPanel;
				return;
			}

			FlickrConnector connector = Configuration.DefaultConnector;
			global::Flickr.FlickrConnectDialog connectDialog = new global::Flickr.FlickrConnectDialog(connector);

			DialogResult authenticationResult = connectDialog.ShowDialog(this);
			if (authenticationResult == DialogResult.OK)
			{
				this.Panels.SelectedPanel = this.userPanel;
				if (!this.profilePanel.CanContact())
					this.profilePanel.LoadProfile(Configuration.DefaultConnector.Caller.ID);
				this.ReloadUserPhotos(true);
				return;
			}

			string messageFormat = TextCodec.DecodeBase64Unicode("VQBuAGEAYgBsAGUAIAB0AG8AIABjAG8AbgBuAGUAYwB0ACAAdABvACAARgBsAGkAYwBrAHIALgAKAAoARQByAHIAbwByADoAIAB7ADAAfQAKAAoAUABsAGUAYQBzAGUAIABtAGEAawBlACAAcwB1AHIAZQAgAHkAbwB1ACAAaABhAHYAZQAgAEkAbgB0AGUAcgBuAGUAdAAgAGMAbwBuAG4AZQBjAHQAaQBvAG4AIABhAG4AZAAgAHQAcgB5ACAAYQBnAGEAaQBuAC4A");
			Exception ex = connectDialog.LoginError;
			string message = string.Format(messageFormat, ex.Message);
			string caption = TextCodec.DecodeBase64Unicode("VQBuAGEAYgBsAGUAIAB0AG8AIABDAG8AbgBuAGUAYwB0AA==");
			MsgBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand, this);

			this.LogoutCurrentUser();
		}
		
		private void OnConfigurationParameterChanged(object sender, ParameterChangedEventArgs e)
		{
			string name = e.Name;
			if (name == null)
				return;

			if (name == TextCodec.DecodeBase64Unicode("UAByAGUAdgBpAGUAdwAuAFAAaABvAHQAbwBzAFAAZQByAFAAYQBnAGUA"))
			{
				this.ApplyPhotosPerPage(Configuration.PhotosPerPage);
			}
			else if (name == TextCodec.DecodeBase64Unicode("QwBvAG4AbgBlAGMAdABpAG8AbgAuAEEAbABsAFUAcwBlAHIAVABvAGsAZQBuAHMA"))
			{
				this.accountsPanel.RefreshUserList();
			}
			else if (name == TextCodec.DecodeBase64Unicode("QwBvAG4AbgBlAGMAdABpAG8AbgAuAEMAdQByAHIAZQBuAHQAVQBzAGUAcgBUAG8AawBlAG4A"))
			{
				this.ResetPanel();
				if (Host != null && Host.ActivePanel != this)
				{
					this.configurationLoaded = true;
					return;
				}
				this.ShowUserName();
				this.InitializeConnection();
			}
		}

		private void ShowUserName()
		{
			var userName = Configuration.AllUsers.GetUserName(Configuration.CurrentUserToken);
			this.userNameLabel.Text = userName;
		}

		private void ApplyPhotosPerPage(long photosPerPage)
		{
			this.userPhotosPanelTag.SetPhotosPerPage(photosPerPage);
			this.searchPhotosPanelTag.SetPhotosPerPage(photosPerPage);
			this.favouritesPanelTag.SetPhotosPerPage(photosPerPage);
			this.recentActivityPanelTag.SetPhotosPerPage(photosPerPage);
		}

		private void CreatePanelForPhoto(string photoId, bool selectPanel)
		{
			lock (this.lockAdapters)
			{
				if (selectPanel)
					this.photoSelectionRequested = true;

				if (this.AddedImages.ContainsKey(photoId))
				{
					PhotoEntry entry = this.AddedImages[photoId];
					if (entry != null)
					{
						if (entry.GetHostedPanel() == null)
							entry.SetHostedPanel(this.CreateImageDetailsPanel(photoId));

						this.photoDetailsHost.SelectedPanel = entry.GetHostedPanel();
						this.ContentLiveContainer.SelectedPanel = this.photosetPanel;
						this.photoSelectionRequested = false;
					}
				}
				else
				{
					this.AddedImages.Add(photoId, null);
					this.photosetContextMenu.Enabled = false;
					this.cancelDownloadsButton.Enabled = true;
					this.cancelDownloadsButton.Visible = true;
					object[] parameters = new object[3];
					parameters[0] = photoId;
					this.QueueTManager.EnqueueThread(new Dranefen.General.Threading.QueuedThreadStart(this.PhotoSetRetrieverThread), parameters);
				}
			}
		}

		public void RemoveImageDetails(string photoId)
		{
			int replaceIndex = -1;
			// A photo still downloading has no entry yet; the end of its download adds or removes it.
			if (this.AddedImages.ContainsKey(photoId) && this.AddedImages[photoId] != null)
			{
				PhotoEntry adapter = this.AddedImages[photoId];
				this.photosetImages.Images.Remove(adapter.GetImage());
				if (adapter.GetHostedPanel() != null)
				{
					adapter.GetHostedPanel().Controls.Clear();
					if (this.photoDetailsHost.HostedPanels.Count > 2)
					{
						if (this.photoDetailsHost.SelectedPanel == adapter.GetHostedPanel())
						{
							replaceIndex = this.photoDetailsHost.HostedPanels.IndexOf(adapter.GetHostedPanel());
						}
					}
					
					this.photoDetailsHost.HostedPanels.Remove(adapter.GetHostedPanel());
					this.AddedImages.Remove(photoId);
				}
				
			}

			if (this.photosetImages.Images.Count == 0)
			{
				this.ContentLiveContainer.SelectedPanel = this.userPhotosPanel;
				this.photosetPanel.TabVisible = false;
			}
			else
			{
				if (this.photoDetailsHost.HostedPanels.Count > 2 && replaceIndex > -1)
				{
					this.photoDetailsHost.SelectedIndex = replaceIndex > this.photoDetailsHost.HostedPanels.Count - 1 ? 1 : replaceIndex;
				}
				else
				{
					//Process first element in photoset.
					var firstPhoto = this.photosetImages.Images[0];
					PhotoEntry adapter = firstPhoto.Tag as PhotoEntry;
					this.CreatePanelForPhoto(adapter.GetPhotoId(), true);
				}
				
			}
			this.photosetAdditionalOptionsContainer.Visible = photosetImages.Images.Count > 1;
		}
		
		HostedPanel CreateImageDetailsPanel(string photoID)
		{
			HostedPanel photoControlsPanel;

			photoControlsPanel = new HostedPanel();
			photoControlsPanel.Tag = photoID;
			PhotoDetailsPanel control; //Photo details

			control = new PhotoDetailsPanel(this);
			
			control.Dock = DockStyle.Fill;
			photoControlsPanel.Controls.Add(control);
			this.photoDetailsHost.HostedPanels.Add(photoControlsPanel);
			// Loading starts once the panel has its window: its threads hand their results to the window's thread.
			control.ShowStatus(photoID);
			control.PhotoSelected += new PhotoDetailsPanel.PhotoIdHandler(details_PhotoSelected);
			return photoControlsPanel;
		}

		void details_PhotoSelected(object sender, PhotoIdEventArgs e)
		{
			var thisControl = sender as PhotoDetailsPanel;

			string photoID = thisControl.CurrentPhotoId;
			if (!AddedImages.ContainsKey(photoID))
				return;

			PhotoEntry adapter = AddedImages[photoID];
			AddedImages.Remove(photoID);

			if (AddedImages.ContainsKey(e.ID))
			{
				PhotoEntry existing = AddedImages[e.ID];
				this.photoDetailsHost.Controls.Remove(adapter.GetHostedPanel());
				adapter.GetHostedPanel().Dispose();
				thisControl.Dispose();

				this.photosetImages.Images.Remove(adapter.GetImage());

				e.Cancel = true;

				if (existing.GetHostedPanel() == null)
					existing.SetHostedPanel(this.CreateImageDetailsPanel(e.ID));
				this.photoDetailsHost.SelectedPanel = existing.GetHostedPanel();
				return;
			}

			FullPhotoDetails detailedPhoto = this.RetrievePhotoDetails(e.ID);
			adapter.GetImage().UpdateImage(this.RetrieveFlickrImage(detailedPhoto));
			adapter.GetImage().Caption = detailedPhoto.Title;
			thisControl.Parent.Tag = e.ID;
			adapter.GetImage().Tag = new PhotoEntry(e.ID);
			this.AddedImages.Add(e.ID, adapter);
		}

		private FullPhotoDetails RetrievePhotoDetails(string photoId)
		{
			return Configuration.DefaultConnector.Photos_GetInfo(photoId);
		}

		private Bitmap RetrieveFlickrImage(FullPhotoDetails detailedPhoto)
		{
			FlickrConnector connector = Configuration.DefaultConnector;
			string sourceUrl = FlickrConnector.GetPhotoSourceUrl(
				detailedPhoto.Farm,
				detailedPhoto.Server,
				detailedPhoto.ID,
				detailedPhoto.Secret,
				TextCodec.DecodeBase64Unicode("agBwAGcA"),
				TextCodec.DecodeBase64Unicode("cwA="));
			return FlickrPhotoDownloader.DownloadPhoto(
				connector,
				detailedPhoto.ID,
				sourceUrl);
		}

		private void PhotoSetRetrieverThread(Dranefen.General.Threading.QueuedThreadState state)
		{
			string photoId = state.Parameters[0] as string;

			FullPhotoDetails detailedPhoto = RetrievePhotoDetails(photoId);
			state.Parameters[1] = RetrieveFlickrImage(detailedPhoto);
			state.Parameters[2] = detailedPhoto;
		}
		
		private GraphicImage RenderSelectedPhotoIntoFlickrWnd(Bitmap photo, FullPhotoDetails photoDetailedInfo)
		{
			if (!this.photosetPanel.TabVisible)
			{
				this.photosetPanel.TabVisible = true;
			}
			this.ContentLiveContainer.SelectedPanel = this.photosetPanel;
			GraphicImage renderedImage = new GraphicImage(this.photosetImages, photo)
			{
				Caption = photoDetailedInfo.Title,
			};
			PhotoEntry entry = new PhotoEntry(photoDetailedInfo.ID);
			renderedImage.Tag = entry;
			entry.SetImage(renderedImage);
			this.AddedImages[photoDetailedInfo.ID] = entry;
			this.photosetImages.Images.Add(renderedImage, true);

			this.photosetAdditionalOptionsContainer.Visible = this.photosetImages.Images.Count > 1;

			return renderedImage;
		}

		private void cancelDownloadsButton_Click(object sender, EventArgs e)
		{
			this.cancelDownloadsButton.Enabled = false;
			this.QueueTManager.Abort(Dranefen.General.Threading.AbortMethods.AbortWaitingThreads, false);
		}

		private void OnSearchedPhotoOpenRequest(object sender, PhotoMouseArgs e)
		{
			this.CreatePanelForPhoto(e.GetPhotoId(), true);
		}

		private void OnFavouritePhotoOpenRequest(object sender, PhotoMouseArgs e)
		{
			this.CreatePanelForPhoto(e.GetPhotoId(), true);
		}

		private void OnRecentPhotoOpenRequest(object sender, PhotoMouseArgs e)
		{
			this.CreatePanelForPhoto(e.GetPhotoId(), true);
		}

		private void OnUserPhotoClick(object sender, PhotoMouseArgs e)
		{
			if (e.GetMouseArgs().Button == MouseButtons.Left)
			{
				this.CreatePanelForPhoto(e.GetPhotoId(), true);
			}
		}

		private void photosetImages_ImageClick(object sender, ImageMouseEventArgs e)
		{
			string photoId = (e.Image.Tag as PhotoEntry).GetPhotoId();
			this.CreatePanelForPhoto(photoId, true);
		}

		private void closeImageMenuItem_Click(object sender, EventArgs e)
		{
			if (this.clickedImage == null)
				return;

			PhotoEntry entry = this.clickedImage.Tag as PhotoEntry;
			this.RemoveImageDetails(entry.GetPhotoId());
			this.photosetImages.Images.Remove(this.clickedImage);
			this.clickedImage.Dispose();
			this.clickedImage = null;
		}

		private void closeSelectedImagesMenuItem_Click(object sender, EventArgs e)
		{
			this.CloseSelectedImages();
		}

		private void closeAllImagesMenuItem_Click(object sender, EventArgs e)
		{
			this.CloseAllImages();
		}

		private void CloseAllImages()
		{
			this.photosetImages.Images.Clear();
			foreach (HostedPanel panel in this.photoDetailsHost.HostedPanels)
			{
				foreach (System.Windows.Forms.Control control in panel.Controls)
				{
					control.Dispose();
				}
				panel.Dispose();
			}
			this.photoDetailsHost.HostedPanels.Clear();
			this.photosetPanel.TabVisible = false;
			this.ContentLiveContainer.SelectedPanel = this.userPhotosPanel;
			this.AddedImages.Clear();
		}

		private void CloseSelectedImages()
		{
			if (this.photosetImages.Selection.Count > 0)
			{
				foreach (GraphicImage image in this.photosetImages.Selection)
				{
					string photoId = (image.Tag as PhotoEntry).GetPhotoId();
					this.RemoveImageDetails(photoId);
				}
			}
			this.photosetImages.Selection.Clear();
		}

		void photosetImages_ContextMenuRequested(object sender, ContextEventArgs e)
		{
			this.closeSelectedImagesMenuItem.Enabled = this.photosetImages.Selection.Count > 1;
			this.closeImageMenuItem.Enabled = false;
		}

		void photosetImages_ImageContextMenuRequested(object sender, ImageContextEventArgs e)
		{
			clickedImage = e.Image;
			this.closeImageMenuItem.Enabled = true;

			this.closeSelectedImagesMenuItem.Enabled = this.photosetImages.Selection.Count > 1;
		}

		private void OnBackToUserPhotos(object sender, EventArgs e)
		{
			this.ContentLiveContainer.SelectedPanel = this.userPhotosPanel;
		}

		private void searchButton_Click(object sender, EventArgs e)
		{
			this.SearchPhotos();
		}

		private IPhotosPage SearchPhotosPage(long firstPageIndex, long photosPerPage, params object[] parameters)
		{
			string searchText = (string)parameters[0];
			string userId = (string)parameters[1];
			string tags;
			TagModes tagsMode;
			DateTime UploadedMinTime, UploadedMaxTime, TakenMinTime, TakenMaxTime;
			if (parameters.Length == 8)
			{
				tags = (string)parameters[2];
				tagsMode = (TagModes)parameters[3];
				UploadedMinTime = (DateTime)parameters[4];
				UploadedMaxTime = (DateTime)parameters[5];
				TakenMinTime = (DateTime)parameters[6];
				TakenMaxTime = (DateTime)parameters[7];
			}
			else
			{
				tags = String.Empty;
				tagsMode = TagModes.Any;
				UploadedMinTime = DateTime.MinValue;
				UploadedMaxTime = DateTime.MinValue;
				TakenMinTime = DateTime.MinValue;
				TakenMaxTime = DateTime.MinValue;
			}

			return Configuration.DefaultConnector.Photos_Search(
				  userId,
				  tags,
				  tagsMode,
				  searchText,
				  UploadedMinTime,
				  UploadedMaxTime,
				  TakenMinTime,
				  TakenMaxTime,
				  null,
				  SortingOrder.Undefined,
				  PrivacyFilters.Undefined,
				  null,
				  AccuracyLevel.Undefined,
				  null,
				  null,
				  photosPerPage,
				  firstPageIndex);
		}

		private IPhotosPage GetPhotos(long firstPageIndex, long photosPerPage, params object[] parameters)
		{
			string userId = parameters[0] as string;
			string extras = TextCodec.DecodeBase64Unicode("bABpAGMAZQBuAHMAZQAsACAAZABhAHQAZQBfAHUAcABsAG8AYQBkACwAIABkAGEAdABlAF8AdABhAGsAZQBuACwAIABvAHcAbgBlAHIAXwBuAGEAbQBlACwAIABpAGMAbwBuAF8AcwBlAHIAdgBlAHIALAAgAG8AcgBpAGcAaQBuAGEAbABfAGYAbwByAG0AYQB0ACwAIABsAGEAcwB0AF8AdQBwAGQAYQB0AGUALAAgAGcAZQBvACwAIAB0AGEAZwBzACwAIABtAGEAYwBoAGkAbgBlAF8AdABhAGcAcwA=");
			
			return Configuration.DefaultConnector.People_GetPublicPhotos(userId, extras, photosPerPage, firstPageIndex);
		}

		private void minimumUploadDateCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.minimumUploadDateTextBox.Enabled = this.minimumUploadDateCheckBox.Checked;
		}

		private void minimumTakenDateCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.minimumTakenDateTextBox.Enabled = this.minimumTakenDateCheckBox.Checked;
		}

		private void maximumTakenDateCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.maximumTakenDateTextBox.Enabled = this.maximumTakenDateCheckBox.Checked;
		}

		private void maximumUploadDateCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.maximumUploadDateTextBox.Enabled = this.maximumUploadDateCheckBox.Checked;
		}

		private void ownerPhotosMenuItem_Click(object sender, EventArgs e)
		{
			if (this.activeTag == null)
				return;

			this.ContentLiveContainer.SelectedPanel = this.searchedItemsPanel;
			FullPhotoDetails[] photos = this.activeTag.GetSelectedPhotos();
			if (photos == null || photos.Length <= 0)
				return;

			FullPhotoDetails photo = photos[0];
			this.searchPhotosPanelTag.SetHeaderText(
				String.Format(TextCodec.DecodeBase64Unicode("ewAwAH0AJwBzACAAUABoAG8AdABvAHMA"), photo.Owner.UserName));
			this.searchPhotosPanelTag.LoadPhotos(new GetPhotosHandler(this.GetPhotos), true, new object[] { photo.Owner.NSID });
		}

		private void similarPhotosMenuItem_Click(object sender, EventArgs e)
		{
			if (this.activeTag == null)
				return;

			this.ContentLiveContainer.SelectedPanel = this.searchedItemsPanel;
			FullPhotoDetails[] photos = this.activeTag.GetSelectedPhotos();
			if (photos == null || photos.Length <= 0)
				return;

			FullPhotoDetails photo = photos[0];
			if (!string.IsNullOrEmpty(photo.Title))
			{
				this.searchPhotosPanelTag.SetHeaderText(string.Format(
					TextCodec.DecodeBase64Unicode("UABoAG8AdABvAHMAIABzAGkAbQBpAGwAYQByACAAdABvACAAJwB7ADAAfQAnAA=="),
					photo.Title));
			}
			else
			{
				this.searchPhotosPanelTag.SetHeaderText(string.Format(
					TextCodec.DecodeBase64Unicode("UABoAG8AdABvAHMAIAB0AGEAZwBnAGUAZAAgAGEAcwAgAG8AbgBlACAAbwBmACAAdABoAGUAcwBlADoAIAAnAHsAMAB9ACcA"),
					photo.TagsCollection.ToString()));
			}

			string plainTags = photo.TagsCollection.ToString();
			TagModes tagsMode = TagModes.All;
			string tags = string.Empty;
			if (plainTags == null)
			{
				tags = photo.Title;
				tagsMode = TagModes.Any;
			}

			this.searchPhotosPanelTag.LoadPhotos(new GetPhotosHandler(this.SearchPhotosPage), true, new object[]
			{
				tags,
				string.Empty,
				plainTags,
				tagsMode,
				DateTime.MinValue,
				DateTime.MinValue,
				DateTime.MinValue,
				DateTime.MinValue
			});
		}

		public void Search(params object[] parameters)
		{
			string tags = parameters[0] as string;
			if (!string.IsNullOrEmpty(tags))
			{
				this.searchPhotosPanelTag.SetHeaderText(string.Format(TextCodec.DecodeBase64Unicode("UABoAG8AdABvAHMAIABtAGEAdABjAGgAaQBuAGcAOgAgACcAewAwAH0AJwA="), parameters[0] as string));
			}
			else
			{
				this.searchPhotosPanelTag.SetHeaderText(string.Format(
					TextCodec.DecodeBase64Unicode("UABoAG8AdABvAHMAIAB0AGEAZwBnAGUAZAAgAGEAcwAgAG8AbgBlACAAbwBmACAAdABoAGUAcwBlADoAIAAnAHsAMAB9ACcA"),
					parameters[2] as string));
			}
			this.ContentLiveContainer.SelectedPanel = this.searchedItemsPanel;
			this.searchPhotosPanelTag.LoadPhotos(new GetPhotosHandler(this.SearchPhotosPage), true, parameters);
		}

		private IPhotosPage GetFavourites(long firstPageIndex, long photosPerPage, params object[] parameters)
		{
			var favouritePhotos = Configuration.DefaultConnector.Favorites_GetList(
				Configuration.DefaultConnector.Caller.ID,
				null,
				photosPerPage,
				firstPageIndex);
			return favouritePhotos;
		}

		private IPhotosPage GetRecentlyUpdatedPhotos(long firstPageIndex, long photosPerPage, params object[] parameters)
		{
			var recentlyUpdated = Configuration.DefaultConnector.Photos_RecentlyUpdated(
				this.recentActivityDateTimePicker.Value,
				null,
				photosPerPage,
				firstPageIndex);
			return recentlyUpdated;
		}

		private void recentActivityTaskPanel_Activate(object sender, EventArgs e)
		{
			this.recentActivityPanelTag.ShowPhotos(new GetPhotosHandler(this.GetRecentlyUpdatedPhotos), new object[0]);
		}

		private IPhotosPage GetPhotoset(long firstPageIndex, long photosPerPage, params object[] parameters)
		{
			var photosets_photos = Configuration.DefaultConnector.PhotoSets_GetPhotos((string)parameters[0]);
			return photosets_photos;
		}

		private void OnPhotoSpecifiedInAdapterNotFound(object sender, PhotoDownloadEventArgs e)
		{
			this.RemoveImageDetails(e.PhotoID);
		}

		private void OnSearchedPhotoNotFound(object sender, PhotoDownloadEventArgs e)
		{
			this.RemoveImageDetails(e.PhotoID);
		}

		private void OnFavouritePhotoNotFound(object sender, PhotoDownloadEventArgs e)
		{
			this.RemoveImageDetails(e.PhotoID);
		}

		private void OnRecentPhotoNotFound(object sender, PhotoDownloadEventArgs e)
		{
			this.RemoveImageDetails(e.PhotoID);
		}

		void OnRefreshRequest(object sender, EventArgs e)
		{
			switch (this.optionsPanelsHost.SelectedIndex)
			{
				case 0:
					this.searchPhotosPanelTag.StopLoading();
					break;
				case 1:
					this.userPhotosPanelTag.StopLoading();
					break;

				default:
					break;
			}
		}

		private void OnDownloadPhotosHandler(object sender, PhotoDownloadEventArgs e)
		{
			FullPhotoDetails[] details = new FullPhotoDetails[] { e.PhotoDetails };
			var downloadForm = new DownloadPhotosDialog(Configuration.DefaultConnector, details, Configuration.TargetStorageLocation);
			downloadForm.StartPosition = FormStartPosition.CenterParent;
			downloadForm.ShowDialog(this);
			switch (downloadForm.DialogResult)
			{
				case System.Windows.Forms.DialogResult.OK:
					var downloadedphoto = downloadForm.DownloadedPhotos[e.PhotoID].Photo;
					var photolocation = downloadForm.DownloadedPhotos[e.PhotoID].PhotoLocation;
					var detailphotoId = downloadForm.DownloadedPhotos[e.PhotoID].PhotoID;
					base.OnEditRequest(sender, new Dranefen.General.UploadEventArgs(downloadedphoto, photolocation, detailphotoId));
					break;

				default:
					break;
			}
			downloadForm.Dispose();
			downloadForm = null;
		}

		private void OnImageDownloadRequest(object sender, PhotoDownloadEventArgs e)
		{
			this.CreatePanelForPhoto(e.PhotoDetails.ID, true);
		}

		private void panels_SelectedPanelChanged(object sender, PanelsHost.HostedPanelEventArgs e)
		{
			if (Configuration.AreUsersExist(false))
			{
				string userToken = Configuration.CurrentUserToken;
				if (!String.IsNullOrEmpty(userToken))
				{
					try
					{
						if (this.ContentLiveContainer.SelectedPanel == this.userPhotosPanel)
						{
							var connector = Configuration.DefaultConnector;
							if (connector != null)
							{
								if (!this.userPhotosPanelTag.GetHasPhotos())
								{
									this.userPhotosPanelTag.LoadPhotos(
										new GetPhotosHandler(this.SearchPhotosPage),
										true,
										new object[] { String.Empty, Configuration.DefaultConnector.Caller.ID });
								}
							}
						}
					}
					catch (Exception ex)
					{
						MsgBox.Show(
							string.Format(TextCodec.DecodeBase64Unicode("VQBuAGEAYgBsAGUAIAB0AG8AIABsAG8AYQBkACAAcABoAG8AdABvAHMALgAKAAoARQByAHIAbwByADoAIAB7ADAAfQA="), ex.Message),
							TextCodec.DecodeBase64Unicode("RgBhAGkAbABlAGQAIAB0AG8AIABMAG8AYQBkACAAUABoAG8AdABvAHMA"),
							MessageBoxButtons.OK, MessageBoxIcon.Hand, this);
					}
					return;
				}
			}

			this.LogoutCurrentUser();
		}

		private void reloadButton_Click(object sender, EventArgs e)
		{
			this.ReloadUserPhotos(false);
		}

		void favTaskPanel_Activate(object sender, EventArgs e)
		{
			this.optionsPanelsHost.SelectedPanel = this.favouritesPanel;
			if (!this.favouritesPanelTag.GetHasPhotos() && Configuration.DefaultConnector != null)
			{
				this.favouritesPanelTag.ShowPhotos(new GetPhotosHandler(this.GetFavourites), new object[0]);
			}
		}

		void historyTaskPanel_Activated(object sender, EventArgs e)
		{
			this.optionsPanelsHost.SelectedPanel = this.recentActivityPanel;
			if (!this.recentActivityPanelTag.GetHasPhotos() && Configuration.DefaultConnector != null)
			{
				this.recentActivityPanelTag.ShowPhotos(new GetPhotosHandler(this.GetRecentlyUpdatedPhotos), new object[0]);
			}
		}

		void accountsTaskPanel_Activate(object sender, EventArgs e)
		{
			this.optionsPanelsHost.SelectedPanel = this.accountsPanelPage;
		}

		public override void SavePanelState()
		{
			base.SavePanelState();
		}

		public override void ResetPanel()
		{
			base.ResetPanel();
			this.profilePanel.ResetProfileView();
			this.userPhotosPanelTag.ResetPhotos();
			this.searchPhotosPanelTag.ResetPhotos();
			this.recentActivityPanelTag.ResetPhotos();
			this.favouritesPanelTag.ResetPhotos();
			this.CloseAllImages();
		}

		private void LogoutCurrentUser()
		{
			this.ResetPanel();
			Configuration.CurrentUserToken = null;
			this.Panels.SelectedPanel = this.loginPanel;
		}

		private void SelectUser(int index)
		{
			if (index > -1)
			{
				Configuration.CurrentUserToken = Configuration.AllUsers[index].Token;

				if (Configuration.CurrentUserToken != null && this.Focused)
				{
					this.Panels.SelectedPanel = this.userPanel;

					if (!this.profilePanel.CanContact())
					{
						string userId = Configuration.AllUsers[index].ID;
						this.profilePanel.LoadProfile(userId);
					}
					this.ReloadUserPhotos(true);
				}
			}
		}

		private void logoutButton_Click(object sender, EventArgs e)
		{
			string questionPrefix = TextCodec.DecodeBase64Unicode("RABpAHMAYwBvAG4AbgBlAGMAdAAgAA==");
			string userName = Configuration.AllUsers.GetUserName(Configuration.CurrentUserToken);
			string question = questionPrefix + userName + TextCodec.DecodeBase64Unicode("PwA=");
			string caption = TextCodec.DecodeBase64Unicode("RABpAHMAYwBvAG4AbgBlAGMAdAA=");
			if (MsgBox.Show(question, caption, MessageBoxButtons.YesNo,
				MessageBoxIcon.Question, this) == ZalbeTia.DialogResultType.Yes)
			{
				this.LogoutCurrentUser();
			}

		}
		
		private void searchPhotosBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				e.Handled = true;
				this.SearchPhotos();
			}
		}

		private void OnBrowserActivated(object sender, System.EventArgs e)
		{
			activeTag = sender as PhotoBrowser2;
		}

		public override void AbortAllOperations()
		{
			base.AbortAllOperations();
			this.userPhotosPanelTag.RestartLoading();
			this.searchPhotosPanelTag.RestartLoading();
			this.recentActivityPanelTag.RestartLoading();
			this.favouritesPanelTag.RestartLoading();
		}

		private void viewProfileOnFlickrMenuItem_Click(object sender, EventArgs e)
		{
			var explorePhotos = this.activeTag.GetSelectedPhotos();
			if (explorePhotos != null && explorePhotos.Length > 0)
			{
				PhotoOwner owner = explorePhotos[0].Owner;
				string UserID = owner.NSID;
				var flickrPhotosOwner = new UserPhotosForm(UserID);
				flickrPhotosOwner.ShowDialog(this);
			}
		}

		public void CheckConnection()
		{
			FlickrConfiguration configuration = Configuration;
			if (!configuration.DefaultConnector.IsConnected)
			{
				string message = TextCodec.DecodeBase64Unicode("WQBvAHUAIABhAHIAZQAgAG4AbwB0ACAAYwBvAG4AbgBlAGMAdABlAGQAIAB0AG8AIABGAGwAaQBjAGsAcgAuAAoACgBQAGwAZQBhAHMAZQAgAG0AYQBrAGUAIABzAHUAcgBlACAAdABoAGEAdAAgAHkAbwB1ACAAaQBuAHQAZQByAG4AZQB0ACAAYwBvAG4AbgBlAGMAdABpAG8AbgAgAGkAcwAgAGEAYwB0AGkAdgBlACAAYQBuAGQAIAB0AHIAeQAgAGEAZwBhAGkAbgAuAA==");
				string caption = TextCodec.DecodeBase64Unicode("TgBvAHQAIABDAG8AbgBuAGUAYwB0AGUAZAA=");
				var result = MsgBox.Show(
					message,
					caption,
					MessageBoxButtons.RetryCancel,
					MessageBoxIcon.Hand,
					MessageBoxDefaultButton.Button1,
					this);

				if (result == ZalbeTia.DialogResultType.Retry)
				{
					this.CheckConnection();
				}
				else
				{
					this.ResetPanel();
				}
			}
		}

		private void OnUserPhotosLoading(object sender, EventArgs e)
		{
			this.userPhotosPanelTag.Caption = TextCodec.DecodeBase64Unicode("TABvAGEAZABpAG4AZwAgAHkAbwB1AHIAIABwAGgAbwB0AG8AcwAuAC4ALgA=");
		}

		private void OnUserPhotosLoaded(object sender, EventArgs e)
		{
			this.userPhotosPanelTag.Caption = "";
		}

		private void OnFavouritesLoading(object sender, EventArgs e)
		{
			this.favouritesPanelTag.Caption = TextCodec.DecodeBase64Unicode("TABvAGEAZABpAG4AZwAgAHkAbwB1AHIAIABmAGEAdgBvAHIAaQB0AGUAcwAuAC4ALgA=");
		}

		private void OnFavouritesLoaded(object sender, EventArgs e)
		{
			this.favouritesPanelTag.Caption = "";
		}

		private void OnRecentActivityLoading(object sender, EventArgs e)
		{
			this.recentActivityPanelTag.Caption = TextCodec.DecodeBase64Unicode("TABvAGEAZABpAG4AZwAgAHIAZQBjAGUAbgB0ACAAYQBjAHQAaQB2AGkAdAB5AC4ALgAuAA==");
		}

		private void OnRecentActivityLoaded(object sender, EventArgs e)
		{
			this.recentActivityPanelTag.Caption = "";
		}

		private void DropTargetPanel_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else if (e.Data.GetDataPresent(typeof(GraphicImagesList)))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else if (e.Data.GetDataPresent(typeof(List<string>)))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		private void DropTargetPanel_DragDrop(object sender, DragEventArgs e)
		{
			string[] droppedPhotoPaths = null;
			#region Get images from dropped item
			if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))    //From Windows Explorer
			{
				droppedPhotoPaths = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
				if (droppedPhotoPaths != null)
				{
					List<string> foundFilesInDroppedFolders = new List<string>(droppedPhotoPaths.Length);

					foreach (string droppedItem in droppedPhotoPaths)
					{
						if (System.IO.Directory.Exists(droppedItem))
						{
							string[] filesFound = Dranefen.General.MainApplication.Configuration.GetSupportedImageFilesExtensions(
								TextCodec.DecodeBase64Unicode("KgAuAA=="),
								null);

							foundFilesInDroppedFolders.AddRange(
								Dranefen.General.Files.ListFilesRaw(
									droppedItem, //Participating Directory
									filesFound, //File Extensions
									System.IO.SearchOption.TopDirectoryOnly));
						}
						else
							foundFilesInDroppedFolders.Add(droppedItem);
					}
					droppedPhotoPaths = new string[foundFilesInDroppedFolders.Count];
					foundFilesInDroppedFolders.CopyTo(droppedPhotoPaths, 0);
				}

			}
			else if (e.Data.GetDataPresent(typeof(GraphicImagesList)))
			{
				var promptingImagesList = e.Data.GetData(typeof(GraphicImagesList)) as GraphicImagesList;
				if (promptingImagesList != null)
				{
					droppedPhotoPaths = new string[promptingImagesList.Count];
					for (int i = 0; i < promptingImagesList.Count; i++)
					{
						droppedPhotoPaths[i] = promptingImagesList[i].Tag as string;
					}
				}

			}
			else if (e.Data.GetDataPresent(typeof(List<string>)))
			{
				var selectedImages = e.Data.GetData(typeof(List<string>)) as List<string>;
				if (selectedImages != null)
				{
					droppedPhotoPaths = new string[selectedImages.Count];
					for (int i = 0; i < selectedImages.Count; i++)
					{
						droppedPhotoPaths[i] = selectedImages[i];
					}
				}
			}
			#endregion

			if (droppedPhotoPaths != null && droppedPhotoPaths.Length > 0)
			{
				try
				{
					string userToken = Configuration.CurrentUserToken;
					if (!String.IsNullOrEmpty(userToken))
					{
						FlickrConnector connector = Configuration.DefaultConnector;
						string userName = connector.Caller.UserName;
						string msgBoxMessage = droppedPhotoPaths.Length == 1 ?
							String.Format(TextCodec.DecodeBase64Unicode("VQBwAGwAbwBhAGQAIAAnAHsAMAB9ACcAIAB0AG8AIAB7ADEAfQAnAHMAIABhAGMAYwBvAHUAbgB0AD8A"), droppedPhotoPaths[0], userName) :
							String.Format(("Upload {0}'s to {1}'s account?"), (object)droppedPhotoPaths.Length, userName);

						string msgBoxCaption = TextCodec.DecodeBase64Unicode("QwBvAG4AZgByAGkAbQAgAFUAcABsAG8AYQBkAA==");
						var result = MsgBox.Show(msgBoxMessage, msgBoxCaption, MessageBoxButtons.YesNo,
						MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, this);
						if (result == ZalbeTia.DialogResultType.Yes)
						{
							PhotoUploadDetails[] photoDetails = new PhotoUploadDetails[droppedPhotoPaths.Length];
							for (int i = 0; i < droppedPhotoPaths.Length; i++)
							{
								PhotoUploadDetails uploadDetailsForFile = new PhotoUploadDetails(
									droppedPhotoPaths[i],
									System.IO.Path.GetFileNameWithoutExtension(droppedPhotoPaths[i]),
									String.Empty
									);
								photoDetails[i] = uploadDetailsForFile;
							}

							UploadPhotosDialog uploadForm = new UploadPhotosDialog(photoDetails, 3);
							uploadForm.StartPosition = FormStartPosition.CenterParent;
							uploadForm.ShowDialog(this);
							this.userPhotosPanelTag.StopLoading();
						}
					}
				}
				catch (UserTokenNotFoundException)
				{
					MsgBox.Show(("Please sign in to your Flickr account.\r\nAnd add your personal API keys in configuration of Flickr extension, first."));
				}
			}
		}

		private void UsersCombobox_SelectionChangedCommitted(object sender, FlickrUserEventArgs e)
		{
			if (Configuration.CurrentUserToken != null)
			{
				this.Panels.SelectedPanel = this.userPanel;
				if (!this.profilePanel.CanContact())
				{
					string userId = e.UserDetails.ID;
					this.profilePanel.LoadProfile(userId);
				}
				this.ReloadUserPhotos(true);
			}
		}

		private void OnActivePanelChanged(object sender, ApplicationPanelEventArgs e)
		{
			if (e.Panel == this && this.configurationLoaded)
			{
				this.ShowUserName();
				this.InitializeConnection();
				this.configurationLoaded = false;
			}
		}

		#endregion

		private class PhotoEntry
		{
			private HostedPanel hostedPanel;
			private string photoId;
			private GraphicImage image;

			public PhotoEntry(string photoID)
			{
				this.photoId = photoID;
			}

			public HostedPanel GetHostedPanel()
			{
				return this.hostedPanel;
			}

			public void SetHostedPanel(HostedPanel panel)
			{
				this.hostedPanel = panel;
			}

			public GraphicImage GetImage()
			{
				return this.image;
			}

			public void SetImage(GraphicImage image)
			{
				this.image = image;
			}

			public string GetPhotoId()
			{
				return this.photoId;
			}
		}
    }
}
