/*
 * Builds and wires the Flickr panel: the left column picks what to show (search options,
 * favourites, recent activity, sets, accounts) and the right column shows results in photo
 * browsers. The constructor lays out the controls and sets up a thread queue that fetches opened
 * photos. Queue callbacks move to the UI thread through BeginInvoke before any control is touched.
 * A login page is shown first, and the user page sits beside it in the same host.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dranefen.General;
using Dranefen.General.Threading;
using Dranefen.FlickrServices;
using ZalbeTia;
using PhotoBrowser3;

namespace Dranefen.Flickr
{
	public sealed partial class FlickrPanel
	{
		public FlickrPanel()
		{
			this.InitializeComponent();
			this.AddedImages = new Dictionary<string, PhotoEntry>();
			this.QueueTManager = new ThreadQueueManager(3, 100);
			// The completed and aborted ends of the whole queue share one handler, so the photo
			// strip menu comes back and the cancel button hides either way.
			this.QueueTManager.ThreadCompleted += new EventHandler<QueuedThreadEventArgs>(this.OnPhotoSetThreadCompleted);
			this.QueueTManager.AllThreadsCompleted += new EventHandler(this.OnPhotoSetThreadsEnded);
			this.QueueTManager.AllThreadsAborted += new EventHandler(this.OnPhotoSetThreadsEnded);
			Configuration.ParameterChanged += new EventHandler<ParameterChangedEventArgs>(this.OnConfigurationParameterChanged);
			this.Load += new EventHandler(this.OnPanelLoad);
			// Set last, once every control and handler is in place.
			this.panelsInitialized = true;
		}

		/// <summary>
		/// Shows the current account's name.
		/// </summary>
		public override void LoadPanelState()
		{
			base.LoadPanelState();
			this.ShowUserName();
		}

		/// <summary>
		/// Searches with the search page's text, tags, owner and dates.
		/// </summary>
		private void SearchPhotos()
		{
			// The member id box is read only when "My photos" is not chosen. With neither an id
			// nor that choice, the user id stays empty.
			string userId = string.Empty;
			if (this.userNameRadioButton.Checked)
				userId = Configuration.DefaultConnector.Caller.ID;
			else if (!string.IsNullOrEmpty(this.userNameTextBox.Text))
				userId = this.userNameTextBox.Text;

			// Unchecked date filters are sent as DateTime.MinValue. The eight items reach the
			// search handler in exactly this order.
			this.Search(new object[]
			{
				this.searchTextBox.Text,
				userId,
				this.tagsTextBox.Text,
				this.bothTagsRadioButton.Checked ? TagModes.All : TagModes.Any,
				this.minimumUploadDateCheckBox.Checked ? this.minimumUploadDateTextBox.Value : DateTime.MinValue,
				this.maximumUploadDateCheckBox.Checked ? this.maximumUploadDateTextBox.Value : DateTime.MinValue,
				this.minimumTakenDateCheckBox.Checked ? this.minimumTakenDateTextBox.Value : DateTime.MinValue,
				this.maximumTakenDateCheckBox.Checked ? this.maximumTakenDateTextBox.Value : DateTime.MinValue
			});
		}

		/// <summary>
		/// Shows the account's own photos: from the first page when clearing, else the current page again.
		/// </summary>
		private void ReloadUserPhotos(bool clear)
		{
			this.ContentLiveContainer.SelectedPanel = this.userPhotosPanel;
			// A fresh load happens when asked for or when the browser holds no photos yet. The
			// query is an empty text with the current caller's id.
			if (clear || !this.userPhotosPanelTag.GetHasPhotos())
			{
				this.userPhotosPanelTag.SetHeaderText(Configuration.AllUsers.GetUserName(Configuration.CurrentUserToken));
				this.userPhotosPanelTag.LoadPhotos(
					new GetPhotosHandler(this.SearchPhotosPage),
					true,
					new object[] { String.Empty, Configuration.DefaultConnector.Caller.ID });
			}
			else
			{
				this.userPhotosPanelTag.StopLoading();
			}
		}

		/// <summary>
		/// Shows the public photos of a photo's owner in the search results.
		/// </summary>
		public void GetOwnerPhotos(PhotoOwner owner)
		{
			this.ContentLiveContainer.SelectedPanel = this.searchedItemsPanel;
			this.searchPhotosPanelTag.SetHeaderText(
				String.Format(TextCodec.DecodeBase64Unicode("ewAwAH0AJwBzACAAUABoAG8AdABvAHMA"), owner.UserName));
			this.searchPhotosPanelTag.LoadPhotos(new GetPhotosHandler(this.GetPhotos), true, new object[] { owner.NSID });
		}

		private delegate void PhotoSetRenderCallback(object[] parameters);

		/// <summary>
		/// A photo fetched by PhotoSetRetrieverThread joins the strip of opened photos; its details
		/// panel opens when it was asked for.
		/// </summary>
		private void OnPhotoSetThreadCompleted(object sender, QueuedThreadEventArgs e)
		{
			object[] parameters = e.Thread.State.Parameters;
			// Only results shaped as id, image and details are handled; any other shape is
			// ignored.
			if (parameters == null || parameters.Length != 3 || !(parameters[0] is string))
				return;
			// BeginInvoke needs a live window handle, so results that arrive after disposal or
			// before the handle exists are dropped.
			if (this.IsDisposed || !this.IsHandleCreated)
				return;
			// The array is wrapped once more because BeginInvoke spreads its argument array over
			// the delegate's parameters. Passing the three items directly would not fit the
			// one-parameter callback.
			this.BeginInvoke(new PhotoSetRenderCallback(this.RenderPhotoSetEntry), new object[] { parameters });
		}

		private void RenderPhotoSetEntry(object[] parameters)
		{
			string photoId = (string)parameters[0];
			Bitmap photo = parameters[1] as Bitmap;
			FullPhotoDetails details = parameters[2] as FullPhotoDetails;
			// A fetch without image or details takes the id out of AddedImages, so the same photo
			// can be added again later.
			if (photo == null || details == null)
			{
				this.AddedImages.Remove(photoId);
				return;
			}
			this.RenderSelectedPhotoIntoFlickrWnd(photo, details);
			if (this.photoSelectionRequested)
				this.CreatePanelForPhoto(photoId, true);
		}

		private void OnPhotoSetThreadsEnded(object sender, EventArgs e)
		{
			if (this.IsDisposed || !this.IsHandleCreated)
				return;
			this.BeginInvoke(new MethodInvoker(delegate
			{
				this.photosetContextMenu.Enabled = true;
				this.cancelDownloadsButton.Enabled = false;
				this.cancelDownloadsButton.Visible = false;
			}));
		}

		private void loginButton_Click(object sender, EventArgs e)
		{
			using (AccountChooseDialog dialog = new AccountChooseDialog())
			{
				dialog.ShowDialog(this);
			}
		}

		/// <summary>
		/// Shared wiring for every photo browser. InitializeComponent then removes or adds the
		/// handlers that differ per browser.
		/// </summary>
		private void ConnectBrowser(PhotoBrowser2 browser, EventHandler<PhotoMouseArgs> open, EventHandler loaded)
		{
			browser.Dock = DockStyle.Fill;
			browser.PhotoDoubleClicked += open;
			browser.DownloadRequested += new EventHandler<PhotoDownloadEventArgs>(this.OnDownloadPhotosHandler);
			browser.SelectedDownloadRequested += new EventHandler<PhotoDownloadEventArgs>(this.OnImageDownloadRequest);
			browser.SelectionChanged += new EventHandler(this.OnBrowserActivated);
			browser.Enter += new EventHandler(this.OnBrowserActivated);
			browser.LoadingFinished += loaded;
			browser.SetDropDown(this.userTagContextMenu);
		}

		private static void StackTop(Control parent, params Control[] children)
		{
			// Children are added from last to first because WinForms docks the last-added control
			// first, so the first argument ends up at the top.
			for (int i = children.Length - 1; i >= 0; i--)
			{
				children[i].Dock = DockStyle.Top;
				parent.Controls.Add(children[i]);
			}
		}

		/// <summary>
		/// Example with a 70-wide label: it is placed at x 2, and the text box goes at x 74 with
		/// width 240 - 74 - 2 = 164. A last child that is a button, radio button or check box keeps
		/// its own width.
		/// </summary>
		private static System.Windows.Forms.Panel Row(System.Windows.Forms.Panel panel, int height, params Control[] children)
		{
			// Placed side by side; ZalbeTia's radio buttons and check boxes keep their own height,
			// so nothing is docked. The last child takes the rest of the row.
			panel.Height = height;
			panel.Dock = DockStyle.Top;
			panel.Width = 240;
			int x = 2;
			for (int i = 0; i < children.Length; i++)
			{
				children[i].Location = new Point(x, 2);
				if (i == children.Length - 1 && children.Length > 1 && (children[i] is TextBoxBase || children[i] is DateTimePicker))
				{
					children[i].Width = panel.Width - x - 2;
					children[i].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				}
				x += children[i].Width + 2;
				panel.Controls.Add(children[i]);
			}
			return panel;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dropTargetPanel = new System.Windows.Forms.Panel();
			this.MainContainer = new System.Windows.Forms.Panel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.panel6 = new System.Windows.Forms.Panel();
			this.panel7 = new System.Windows.Forms.Panel();
			this.panel9 = new System.Windows.Forms.Panel();
			this.panel10 = new System.Windows.Forms.Panel();
			this.panel11 = new System.Windows.Forms.Panel();
			this.ActionsContainer = new System.Windows.Forms.SplitContainer();
			this.userNameTextBox = new System.Windows.Forms.TextBox();
			this.textRadioButton = new ZalbeTia.RadioButton();
			this.userNameRadioButton = new ZalbeTia.RadioButton();
			this.userOptionsButton = new ZalbeTia.Button();
			this.optionsPanelsHost = new PanelsHost();
			this.searchOptionsPanel = new HostedPanel();
			this.searchPhotosPanelTag = new PhotoBrowser2();
			this.userPhotosPanelTag = new PhotoBrowser2();
			this.favouritesPanel = new HostedPanel();
			this.favouritesPanelTag = new PhotoBrowser2();
			this.recentActivityPanel = new HostedPanel();
			this.recentActivityPanelTag = new PhotoBrowser2();
			this.label7 = new System.Windows.Forms.Label();
			this.memberIdLabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.maximumUploadDateTextBox = new DateTimePicker();
			this.minimumTakenDateTextBox = new DateTimePicker();
			this.maximumTakenDateTextBox = new DateTimePicker();
			this.minimumUploadDateTextBox = new DateTimePicker();
			this.recentActivityDateTimePicker = new DateTimePicker();
			this.htmlTagsRadioButton = new ZalbeTia.RadioButton();
			this.plainTextTagsRadioButton = new ZalbeTia.RadioButton();
			this.bothTagsRadioButton = new ZalbeTia.RadioButton();
			this.maximumUploadDateCheckBox = new ZalbeTia.CheckBox();
			this.minimumTakenDateCheckBox = new ZalbeTia.CheckBox();
			this.maximumTakenDateCheckBox = new ZalbeTia.CheckBox();
			this.minimumUploadDateCheckBox = new ZalbeTia.CheckBox();
			this.placeholderPanel = new System.Windows.Forms.Panel();
			this.doSearchButton = new ZalbeTia.Button();
			this.photosetsPanel = new HostedPanel();
			this.photosetPanelTag = new PhotoBrowser2();
			this.photosetPanelTag2 = new PhotoBrowser2();
			this.header = new Header();
			this.imagesFlowPanel1 = new ImagesFlowPanel();
			this.userMenu = new ZalbeTia.Menu();
			this.logoutMenuItem = new ZalbeTia.MenuItem();
			this.searchPanel = new ZalbeTia.Panel();
			this.searchButton = new ZalbeTia.Button();
			this.tagsTextBox = new System.Windows.Forms.TextBox();
			this.tagsLabel = new System.Windows.Forms.Label();
			this.searchTextBox = new System.Windows.Forms.TextBox();
			this.searchLabel = new System.Windows.Forms.Label();
			this.userTagContextMenu = new ContextMenuStrip(this.components);
			this.ownerPhotosMenuItem = new ToolStripMenuItem();
			this.removeUserMenuItem = new ToolStripMenuItem();
			this.viewProfileOnFlickrMenuItem = new ToolStripMenuItem();
			this.ContentLiveContainer = new TabbedPanelsHost();
			this.userPhotosPanel = new HostedPanel();
			this.searchedItemsPanel = new HostedPanel();
			this.topOptionsMenu = new SimplePanel();
			this.homePageButton = new IconButton();
			this.favoritesButton = new IconButton();
			this.explorePageButton = new IconButton();
			this.taskPanelGroup1 = new TaskPanelGroup();
			this.taskPanel1 = new TaskPanel();
			this.taskPanel2 = new TaskPanel();
			this.taskPanel3 = new TaskPanel();
			this.photosetPanel = new HostedPanel();
			this.photosetImages = new ImagesFlowPanel();
			this.photoDetailsHost = new PanelsHost();
			this.optionsPanel = new HostedPanel();
			this.photosetContextMenu = new ContextMenuStrip(this.components);
			this.closeImageMenuItem = new ToolStripMenuItem();
			this.closeSelectedImagesMenuItem = new ToolStripMenuItem();
			this.apiKeyStatus = new System.Windows.Forms.Label();
			this.userNameLabel = new System.Windows.Forms.Label();
			this.toolTip1 = new ZalbeTia.Components.ToolTip();
			this.authorizeMenuItem = new ToolStripMenuItem();
			this.Panels = new PanelsHost();
			this.userPanel = new HostedPanel();
			this.loginPanel = new HostedPanel();
			this.loginButton = new ZalbeTia.Button();
			this.photosetAdditionalOptionsContainer = new System.Windows.Forms.Panel();
			this.cancelDownloadsButton = new ZalbeTia.Button();
			this.upPage = new IconButton();
			this.accountsPanelPage = new HostedPanel();
			this.profilePanel = new global::Photos.ProfilePanel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.accountsPanel = new FlickrAccountsUi.FlickrAccountsPanel();
			ToolStripMenuItem similarPhotosMenuItem = new ToolStripMenuItem();
			ToolStripMenuItem closeAllImagesMenuItem = new ToolStripMenuItem();
			ToolStripMenuItem refreshMenuItem = new ToolStripMenuItem();
			this.SuspendLayout();
			// 
			// login page
			// 
			this.pictureBox1.SetBounds(20, 20, 48, 48);
			this.apiKeyStatus.SetBounds(76, 20, 360, 48);
			this.apiKeyStatus.Text = "Connect Dranefen Visions to your Flickr account to browse, download and upload your photos.";
			this.loginButton.SetBounds(76, 76, 140, 24);
			this.loginButton.Text = "Connect to Flickr...";
			this.loginButton.Click += new EventHandler(this.loginButton_Click);
			this.loginPanel.Name = "loginPanel";
			this.loginPanel.Controls.AddRange(new Control[] { this.pictureBox1, this.apiKeyStatus, this.loginButton });
			// 
			// browsers
			// 
			this.ConnectBrowser(this.userPhotosPanelTag, new EventHandler<PhotoMouseArgs>(this.OnSearchedPhotoOpenRequest), new EventHandler(this.OnUserPhotosLoaded));
			this.userPhotosPanelTag.PhotoClicked += new EventHandler<PhotoMouseArgs>(this.OnUserPhotoClick);
			this.userPhotosPanelTag.PhotoDoubleClicked -= new EventHandler<PhotoMouseArgs>(this.OnSearchedPhotoOpenRequest);
			this.ConnectBrowser(this.searchPhotosPanelTag, new EventHandler<PhotoMouseArgs>(this.OnSearchedPhotoOpenRequest), new EventHandler(this.OnUserPhotosLoaded));
			this.searchPhotosPanelTag.LoadingFinished -= new EventHandler(this.OnUserPhotosLoaded);
			this.ConnectBrowser(this.favouritesPanelTag, new EventHandler<PhotoMouseArgs>(this.OnFavouritePhotoOpenRequest), new EventHandler(this.OnFavouritesLoaded));
			this.ConnectBrowser(this.recentActivityPanelTag, new EventHandler<PhotoMouseArgs>(this.OnRecentPhotoOpenRequest), new EventHandler(this.OnRecentActivityLoaded));
			this.ConnectBrowser(this.photosetPanelTag, new EventHandler<PhotoMouseArgs>(this.OnSearchedPhotoOpenRequest), new EventHandler(this.OnUserPhotosLoaded));
			this.photosetPanelTag.LoadingFinished -= new EventHandler(this.OnUserPhotosLoaded);
			this.ConnectBrowser(this.photosetPanelTag2, new EventHandler<PhotoMouseArgs>(this.OnSearchedPhotoOpenRequest), new EventHandler(this.OnUserPhotosLoaded));
			this.photosetPanelTag2.LoadingFinished -= new EventHandler(this.OnUserPhotosLoaded);
			this.userPhotosPanelTag.LoadingStarted += new EventHandler(this.OnUserPhotosLoading);
			this.favouritesPanelTag.LoadingStarted += new EventHandler(this.OnFavouritesLoading);
			this.recentActivityPanelTag.LoadingStarted += new EventHandler(this.OnRecentActivityLoading);
			this.searchPhotosPanelTag.SetHeaderText("Search Results");
			this.favouritesPanelTag.SetHeaderText("Favorites");
			this.recentActivityPanelTag.SetHeaderText("Recent Activity");
			// 
			// userTagContextMenu: the browsers' photo group menu
			// 
			this.ownerPhotosMenuItem.Text = "&Owner's Photos";
			this.ownerPhotosMenuItem.Click += new EventHandler(this.ownerPhotosMenuItem_Click);
			similarPhotosMenuItem.Text = "&Similar Photos";
			similarPhotosMenuItem.Click += new EventHandler(this.similarPhotosMenuItem_Click);
			this.viewProfileOnFlickrMenuItem.Text = "Owner's &Public Photos...";
			this.viewProfileOnFlickrMenuItem.Click += new EventHandler(this.viewProfileOnFlickrMenuItem_Click);
			refreshMenuItem.Text = "&Refresh";
			refreshMenuItem.Click += new EventHandler(this.OnRefreshRequest);
			this.userTagContextMenu.Items.AddRange(new ToolStripItem[] { this.ownerPhotosMenuItem, similarPhotosMenuItem, this.viewProfileOnFlickrMenuItem, refreshMenuItem });
			// 
			// content: user photos, search results, opened photos
			// 
			this.userPhotosPanel.Text = "My Photos";
			this.userPhotosPanel.Controls.Add(this.userPhotosPanelTag);
			this.userPhotosPanel.AllowDrop = true;
			this.userPhotosPanel.DragEnter += new DragEventHandler(this.DropTargetPanel_DragEnter);
			this.userPhotosPanel.DragDrop += new DragEventHandler(this.DropTargetPanel_DragDrop);
			this.searchedItemsPanel.Text = "Search Results";
			this.searchedItemsPanel.Controls.Add(this.searchPhotosPanelTag);
			this.photosetImages.Dock = DockStyle.Top;
			this.photosetImages.Height = 96;
			this.photosetImages.ImageSize = new Size(64, 64);
			this.photosetImages.ShowImageCaption = true;
			this.photosetImages.SelectionEnabled = true;
			this.photosetImages.ImageContextMenu = this.photosetContextMenu;
			this.photosetImages.ImageMouseClick += new ImagesFlowPanel.ImageMouseHandler(this.photosetImages_ImageClick);
			this.photosetImages.ImageContextShowing += new ImagesFlowPanel.ImageContextMenuShowHandler(this.photosetImages_ImageContextMenuRequested);
			this.photosetImages.GeneralContextShowing += new ImagesFlowPanel.GeneralContextMenuShowingHandler(this.photosetImages_ContextMenuRequested);
			this.closeImageMenuItem.Text = "&Close";
			this.closeImageMenuItem.Click += new EventHandler(this.closeImageMenuItem_Click);
			this.closeSelectedImagesMenuItem.Text = "Close &Selected";
			this.closeSelectedImagesMenuItem.Click += new EventHandler(this.closeSelectedImagesMenuItem_Click);
			closeAllImagesMenuItem.Text = "Close &All";
			closeAllImagesMenuItem.Click += new EventHandler(this.closeAllImagesMenuItem_Click);
			this.photosetContextMenu.Items.AddRange(new ToolStripItem[] { this.closeImageMenuItem, this.closeSelectedImagesMenuItem, closeAllImagesMenuItem });
			this.upPage.Text = "Back";
			this.upPage.Width = 60;
			this.upPage.Click += new EventHandler(this.OnBackToUserPhotos);
			this.cancelDownloadsButton.Text = "Cancel";
			this.cancelDownloadsButton.Width = 70;
			this.cancelDownloadsButton.Visible = false;
			this.cancelDownloadsButton.Click += new EventHandler(this.cancelDownloadsButton_Click);
			Row(this.photosetAdditionalOptionsContainer, 24, this.upPage, this.cancelDownloadsButton);
			this.photoDetailsHost.Dock = DockStyle.Fill;
			this.photosetPanel.Text = "Opened Photos";
			this.photosetPanel.TabVisible = false;
			this.photosetPanel.Controls.Add(this.photoDetailsHost);
			this.photosetPanel.Controls.Add(this.photosetImages);
			this.photosetPanel.Controls.Add(this.photosetAdditionalOptionsContainer);
			this.ContentLiveContainer.Dock = DockStyle.Fill;
			this.ContentLiveContainer.HostedPanels.Add(this.userPhotosPanel);
			this.ContentLiveContainer.HostedPanels.Add(this.searchedItemsPanel);
			this.ContentLiveContainer.HostedPanels.Add(this.photosetPanel);
			this.ContentLiveContainer.SelectedPanel = this.userPhotosPanel;
			this.ContentLiveContainer.SelectedPanelChanged += new EventHandler<PanelsHost.HostedPanelEventArgs>(this.panels_SelectedPanelChanged);
			// 
			// search page
			// 
			this.searchLabel.Text = "Text:";
			this.searchTextBox.KeyPress += new KeyPressEventHandler(this.searchPhotosBox_KeyPress);
			this.tagsLabel.Text = "Tags:";
			this.tagsTextBox.KeyPress += new KeyPressEventHandler(this.searchPhotosBox_KeyPress);
			this.plainTextTagsRadioButton.Text = "Any tag";
			this.plainTextTagsRadioButton.Checked = true;
			this.bothTagsRadioButton.Text = "All tags";
			this.htmlTagsRadioButton.Text = "Raw tags";
			this.htmlTagsRadioButton.Visible = false;
			this.textRadioButton.Text = "Everyone's photos";
			this.textRadioButton.Checked = true;
			this.userNameRadioButton.Text = "My photos";
			this.memberIdLabel.Text = "Member id:";
			this.userNameTextBox.KeyPress += new KeyPressEventHandler(this.searchPhotosBox_KeyPress);
			this.minimumUploadDateCheckBox.Text = "Uploaded after";
			this.minimumUploadDateCheckBox.CheckedChanged += new ZalbeTia.CheckBox.CheckedChangedHandler(this.minimumUploadDateCheckBox_CheckedChanged);
			this.minimumUploadDateTextBox.Enabled = false;
			this.maximumUploadDateCheckBox.Text = "Uploaded before";
			this.maximumUploadDateCheckBox.CheckedChanged += new ZalbeTia.CheckBox.CheckedChangedHandler(this.maximumUploadDateCheckBox_CheckedChanged);
			this.maximumUploadDateTextBox.Enabled = false;
			this.minimumTakenDateCheckBox.Text = "Taken after";
			this.minimumTakenDateCheckBox.CheckedChanged += new ZalbeTia.CheckBox.CheckedChangedHandler(this.minimumTakenDateCheckBox_CheckedChanged);
			this.minimumTakenDateTextBox.Enabled = false;
			this.maximumTakenDateCheckBox.Text = "Taken before";
			this.maximumTakenDateCheckBox.CheckedChanged += new ZalbeTia.CheckBox.CheckedChangedHandler(this.maximumTakenDateCheckBox_CheckedChanged);
			this.maximumTakenDateTextBox.Enabled = false;
			this.searchButton.Text = "Search";
			this.searchButton.Click += new EventHandler(this.searchButton_Click);
			this.doSearchButton.Text = "Reload";
			this.doSearchButton.Click += new EventHandler(this.reloadButton_Click);
			foreach (Control control in new Control[] { this.searchLabel, this.tagsLabel, this.memberIdLabel })
				control.Width = 70;
			foreach (Control control in new Control[] { this.plainTextTagsRadioButton, this.bothTagsRadioButton, this.htmlTagsRadioButton, this.textRadioButton, this.userNameRadioButton, this.minimumUploadDateCheckBox, this.maximumUploadDateCheckBox, this.minimumTakenDateCheckBox, this.maximumTakenDateCheckBox })
				control.Size = new Size(110, 20);
			this.searchButton.Size = this.doSearchButton.Size = new Size(70, 22);
			this.searchPanel.Dock = DockStyle.Fill;
			StackTop(this.searchPanel,
				Row(this.panel1, 24, this.searchLabel, this.searchTextBox),
				Row(this.panel2, 24, this.tagsLabel, this.tagsTextBox),
				Row(this.panel3, 22, this.plainTextTagsRadioButton, this.bothTagsRadioButton, this.htmlTagsRadioButton),
				Row(this.panel4, 22, this.textRadioButton, this.userNameRadioButton),
				Row(this.panel5, 24, this.memberIdLabel, this.userNameTextBox),
				Row(this.panel6, 24, this.minimumUploadDateCheckBox, this.minimumUploadDateTextBox),
				Row(this.panel7, 24, this.maximumUploadDateCheckBox, this.maximumUploadDateTextBox),
				Row(this.panel9, 24, this.minimumTakenDateCheckBox, this.minimumTakenDateTextBox),
				Row(this.panel10, 24, this.maximumTakenDateCheckBox, this.maximumTakenDateTextBox),
				Row(this.panel11, 26, this.searchButton, this.doSearchButton));
			this.searchOptionsPanel.Text = "Search";
			this.searchOptionsPanel.Controls.Add(this.searchPanel);
			// 
			// favourites, recent activity, photosets and accounts pages
			// 
			this.favouritesPanel.Text = "Favorites";
			this.favouritesPanel.Controls.Add(this.favouritesPanelTag);
			this.label1.Text = "Since:";
			this.label1.Width = 50;
			this.recentActivityDateTimePicker.Value = DateTime.Today.AddDays(-7);
			this.recentActivityDateTimePicker.ValueChanged += new EventHandler(this.recentActivityTaskPanel_Activate);
			this.recentActivityPanel.Text = "Recent Activity";
			this.recentActivityPanel.Controls.Add(this.recentActivityPanelTag);
			this.recentActivityPanel.Controls.Add(Row(this.placeholderPanel, 24, this.label1, this.recentActivityDateTimePicker));
			this.photosetsPanel.Text = "Sets";
			this.photosetsPanel.Controls.Add(this.photosetPanelTag);
			this.photosetPanelTag2.Dock = DockStyle.Bottom;
			this.photosetPanelTag2.Height = 150;
			this.photosetsPanel.Controls.Add(this.photosetPanelTag2);
			this.accountsPanel.Dock = DockStyle.Fill;
			this.accountsPanel.UserSelected += new EventHandler<FlickrUserEventArgs>(this.UsersCombobox_SelectionChangedCommitted);
			this.profilePanel.Dock = DockStyle.Top;
			this.accountsPanelPage.Text = "Accounts";
			this.accountsPanelPage.Controls.Add(this.accountsPanel);
			this.accountsPanelPage.Controls.Add(this.profilePanel);
			this.optionsPanel.Text = "Options";
			this.optionsPanelsHost.Dock = DockStyle.Fill;
			this.optionsPanelsHost.HostedPanels.Add(this.searchOptionsPanel);
			this.optionsPanelsHost.HostedPanels.Add(this.favouritesPanel);
			this.optionsPanelsHost.HostedPanels.Add(this.recentActivityPanel);
			this.optionsPanelsHost.HostedPanels.Add(this.photosetsPanel);
			this.optionsPanelsHost.HostedPanels.Add(this.accountsPanelPage);
			this.optionsPanelsHost.HostedPanels.Add(this.optionsPanel);
			this.optionsPanelsHost.SelectedPanel = this.searchOptionsPanel;
			// 
			// left column: account bar, tasks, pages, upload drop target
			// 
			this.userNameLabel.Dock = DockStyle.Fill;
			this.userNameLabel.TextAlign = ContentAlignment.MiddleLeft;
			this.logoutMenuItem.Text = "Disconnect";
			this.logoutMenuItem.Click += new EventHandler(this.logoutButton_Click);
			this.userMenu.Dock = DockStyle.Right;
			this.userMenu.Width = 80;
			this.userMenu.Items.Add(this.logoutMenuItem);
			this.userOptionsButton.Text = "Accounts";
			this.userOptionsButton.Dock = DockStyle.Right;
			this.userOptionsButton.Width = 70;
			this.userOptionsButton.Click += new EventHandler(this.accountsTaskPanel_Activate);
			this.topOptionsMenu.Dock = DockStyle.Top;
			this.topOptionsMenu.Height = 26;
			this.topOptionsMenu.Controls.Add(this.userNameLabel);
			this.topOptionsMenu.Controls.Add(this.userOptionsButton);
			this.topOptionsMenu.Controls.Add(this.userMenu);
			this.homePageButton.Text = "My Photos";
			this.homePageButton.Width = 80;
			this.homePageButton.Click += new EventHandler(this.reloadButton_Click);
			this.favoritesButton.Text = "Favorites";
			this.favoritesButton.Width = 70;
			this.favoritesButton.Click += new EventHandler(this.favTaskPanel_Activate);
			this.explorePageButton.Text = "Recent";
			this.explorePageButton.Width = 60;
			this.explorePageButton.Click += new EventHandler(this.historyTaskPanel_Activated);
			this.flowLayoutPanel1.Dock = DockStyle.Top;
			this.flowLayoutPanel1.Height = 28;
			this.flowLayoutPanel1.Controls.AddRange(new Control[] { this.homePageButton, this.favoritesButton, this.explorePageButton });
			this.taskPanel1.Text = "Search";
			this.taskPanel1.Height = 24;
			this.taskPanel1.Click += delegate { this.optionsPanelsHost.SelectedPanel = this.searchOptionsPanel; };
			this.taskPanel2.Text = "Favorites";
			this.taskPanel2.Height = 24;
			this.taskPanel2.Click += new EventHandler(this.favTaskPanel_Activate);
			this.taskPanel3.Text = "Recent Activity";
			this.taskPanel3.Height = 24;
			this.taskPanel3.Click += new EventHandler(this.historyTaskPanel_Activated);
			this.taskPanelGroup1.Dock = DockStyle.Top;
			this.taskPanelGroup1.Height = 76;
			StackTop(this.taskPanelGroup1, this.taskPanel1, this.taskPanel2, this.taskPanel3);
			this.dropTargetPanel.Dock = DockStyle.Bottom;
			this.dropTargetPanel.Height = 40;
			this.dropTargetPanel.AllowDrop = true;
			this.dropTargetPanel.BorderStyle = BorderStyle.FixedSingle;
			this.dropTargetPanel.DragEnter += new DragEventHandler(this.DropTargetPanel_DragEnter);
			this.dropTargetPanel.DragDrop += new DragEventHandler(this.DropTargetPanel_DragDrop);
			this.label7.Text = "Drop photos here to upload them";
			this.label7.Dock = DockStyle.Fill;
			this.label7.TextAlign = ContentAlignment.MiddleCenter;
			this.dropTargetPanel.Controls.Add(this.label7);
			this.toolTip1.SetToolTipText(this.dropTargetPanel, "Drop photos here to upload them");
			this.ActionsContainer.Size = new Size(900, 570);
			this.ActionsContainer.Dock = DockStyle.Fill;
			this.ActionsContainer.SplitterDistance = 240;
			this.ActionsContainer.FixedPanel = FixedPanel.Panel1;
			this.ActionsContainer.Panel1.Controls.Add(this.optionsPanelsHost);
			this.ActionsContainer.Panel1.Controls.Add(this.dropTargetPanel);
			this.ActionsContainer.Panel1.Controls.Add(this.taskPanelGroup1);
			this.ActionsContainer.Panel1.Controls.Add(this.flowLayoutPanel1);
			this.ActionsContainer.Panel1.Controls.Add(this.topOptionsMenu);
			this.ActionsContainer.Panel2.Controls.Add(this.ContentLiveContainer);
			this.header.Dock = DockStyle.Top;
			this.header.Height = 24;
			this.header.Text = "Flickr";
			this.MainContainer.Dock = DockStyle.Fill;
			this.MainContainer.Controls.Add(this.ActionsContainer);
			this.userPanel.Name = "userPanel";
			this.userPanel.Controls.Add(this.MainContainer);
			this.userPanel.Controls.Add(this.header);
			// 
			// Panels
			// 
			this.Panels.Dock = DockStyle.Fill;
			this.Panels.HostedPanels.Add(this.loginPanel);
			this.Panels.HostedPanels.Add(this.userPanel);
			this.Panels.SelectedPanel = this.loginPanel;
			// 
			// FlickrPanel
			// 
			this.Controls.Add(this.Panels);
			this.Name = "FlickrPanel";
			this.Size = new Size(900, 600);
			this.ResumeLayout(false);
		}
	}
}
