using System;
using System.Drawing;
using System.Windows.Forms;
using Dranefen.FlickrServices;
using Dranefen.General.Threading;

namespace PhotoViewer {
    internal sealed partial class PhotoDetailsPanel {
        public delegate void PhotoIdHandler(object sender, Dranefen.Flickr.PhotoIdEventArgs e);

        /// <summary>
        /// Queue item: the photo's info and EXIF, the rights of the caller on it, then the image
        /// (shown when downloaded), its comments and its neighbours.
        /// </summary>
        private void LoadPhotoDetails(QueuedThreadState state) {
            string photoId = (string)state.Parameters[0];
            lastUpdate = DateTime.Now;
            photo = connector.Photos_GetInfo(photoId);
            try {
                exif = connector.Photos_GetExif(photo.ID, photo.Secret);
            } catch (FlickrException) {
                exif = null;
            }
            bool isOwner = photo.Owner.NSID == connector.Caller.ID;
            bool canWrite = (int)connector.ApplicationPermissoions >= 2;
            canComment = canWrite && (photo.Editability == null ? isOwner : photo.Editability.CanComment == 1);
            canEdit = canWrite && (photo.Editability == null ? isOwner : photo.Editability.CanAddMeta == 1);
            canChangeVisibility = canWrite && isOwner;
            DisplayPhotoDetails();

            FlickrPhotoDownloader downloader = new FlickrPhotoDownloader(connector, photo.ID, FlickrConnector.GetPhotoSourceUrl(photo, null));
            downloader.PhotoDownloadFinished += new EventHandler<PhotoDownloadFinishedEventArgs>(OnPhotoDownloaded);
            downloader.Download();

            threadQueue.EnqueueThread(new QueuedThreadStart(LoadComments), new object[0]);
            threadQueue.EnqueueThread(new QueuedThreadStart(LoadContextThread), new object[0]);
        }

        private void AddCommentPanel(PhotoComments.CommentPanel comment) {
            comment.Dock = DockStyle.Top;
            comment.Finished += new FinishedHandler(OnCommentDeleted);
            commentsList.Controls.Add(comment);
        }

        private void AddNoteControl(PhotoNotes.PhotoNoteControl note) {
            note.Dock = DockStyle.Top;
            note.Deleted += new DeletedHandler(OnNoteDeleted);
            note.Enter += new EventHandler(OnNoteSelected);
            notesList.Controls.Add(note);
        }

        private static void StackRadios(Control parent, params ZalbeTia.RadioButton[] radios) {
            // A radio button keeps its own height, so the group places them rather than docking them.
            for (int i = 0; i < radios.Length; i++) {
                radios[i].Location = new Point(4, i * 20);
                parent.Controls.Add(radios[i]);
            }
        }

        private static void Stack(Control parent, params Control[] children) {
            for (int i = children.Length - 1; i >= 0; i--) {
                if (children[i].Dock == DockStyle.None)
                    children[i].Dock = DockStyle.Top;
                parent.Controls.Add(children[i]);
            }
        }

        private static void SetRadio(ZalbeTia.RadioButton radio, string text, EventHandler click) {
            radio.Text = text;
            radio.Size = new Size(180, 20);
            if (click != null)
                radio.Click += click;
        }

        private static ZalbeTia.IconButton ToolButton(ZalbeTia.IconButton button, string text, EventHandler click) {
            button.Text = text;
            button.Dock = DockStyle.Left;
            button.Width = Math.Max(28, 8 + text.Length * 7);
            button.Click += click;
            return button;
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            contentPanel = new Panel();
            imageHost = new ZalbeTia.PanelsHost();
            imagePanel = new ZalbeTia.HostedPanel();
            pictureBox = new Selection.SelectablePictureBox();
            descriptionLabel = new Label();
            titleHeader = new ZalbeTia.Header();
            favoriteButton = new ZalbeTia.IconButton();
            loadingPanel = new ZalbeTia.HostedPanel();
            loadingLabel = new Label();
            loadingProgressBar = new ZalbeTia.ProgressBar();
            detailsHider = new ZalbeTia.Controls.ControlHider();
            detailsHost = new ZalbeTia.PanelsHost();
            detailsPanel = new ZalbeTia.HostedPanel();
            infoList = new ZalbeTia.ControlsList();
            visibilityLink = new PhotoLinkControls.PhotoLinkControl();
            cameraLink = new PhotoLinkControls.PhotoLinkControl();
            dimensionsLink = new PhotoLinkControls.PhotoLinkControl();
            takenLink = new PhotoLinkControls.PhotoLinkControl();
            uploadedLink = new PhotoLinkControls.PhotoLinkControl();
            postedByLink = new PhotoLinkControls.PhotoLinkControl();
            viewsLink = new PhotoLinkControls.PhotoLinkControl();
            commentsLink = new PhotoLinkControls.PhotoLinkControl();
            notesLink = new PhotoLinkControls.PhotoLinkControl();
            tagsLink = new PhotoLinkControls.PhotoLinkControl();
            detailsPlaceholderPanel = new ZalbeTia.HostedPanel();
            permissionsLabel = new Label();
            mainHost = new ZalbeTia.PanelsHost();
            infoPanel = new ZalbeTia.HostedPanel();
            tabsHost = new ZalbeTia.TabbedPanelsHost();
            tagsTab = new ZalbeTia.HostedPanel();
            tagsList = new ZalbeTia.ControlsList();
            noTagsLabel = new Label();
            addTagPanel = new Panel();
            addTagButton = new ZalbeTia.IconButton();
            newTagsTextBox = new TextBox();
            addTagButtonPanel = new Panel();
            commentsTab = new ZalbeTia.HostedPanel();
            commentsList = new ZalbeTia.ControlsList();
            noCommentsLabel = new Label();
            commentsButtonPanel = new Panel();
            newCommentButton = new ZalbeTia.IconButton();
            notesTab = new ZalbeTia.HostedPanel();
            notesList = new ZalbeTia.ControlsList();
            noNotesLabel = new Label();
            notesButtonPanel = new Panel();
            newNoteButton = new ZalbeTia.IconButton();
            cancelNotesButton = new ZalbeTia.IconButton();
            metaTab = new ZalbeTia.HostedPanel();
            metadataEditor = new PhotoMetadataEditor.PhotoDetailsPanel();
            datesTab = new ZalbeTia.HostedPanel();
            datesPanel = new PhotoDateFilter.DateFilterPanel();
            privacyTab = new ZalbeTia.HostedPanel();
            privacyPanel = new Panel();
            addMetaPermissionLabel = new Label();
            commentPermissionLabel = new Label();
            privacyInfoLabel = new Label();
            visibilityGroup = new Panel();
            publicRadio = new ZalbeTia.RadioButton();
            friendsFamilyRadio = new ZalbeTia.RadioButton();
            friendsRadio = new ZalbeTia.RadioButton();
            familyRadio = new ZalbeTia.RadioButton();
            privateRadio = new ZalbeTia.RadioButton();
            commentPermissionGroup = new Panel();
            commentEverybodyRadio = new ZalbeTia.RadioButton();
            commentContactsRadio = new ZalbeTia.RadioButton();
            commentFriendsFamilyRadio = new ZalbeTia.RadioButton();
            commentNobodyRadio = new ZalbeTia.RadioButton();
            addMetaPermissionGroup = new Panel();
            addMetaEverybodyRadio = new ZalbeTia.RadioButton();
            addMetaContactsRadio = new ZalbeTia.RadioButton();
            addMetaFriendsFamilyRadio = new ZalbeTia.RadioButton();
            addMetaNobodyRadio = new ZalbeTia.RadioButton();
            spacerPanel = new Panel();
            savePermissionsButton = new ZalbeTia.IconButton();
            emptyMainPanel = new ZalbeTia.HostedPanel();
            placeholderLabel = new Label();
            photoViewHost = new ZalbeTia.PanelsHost();
            contextPanel = new ZalbeTia.HostedPanel();
            nextPhotoPicture = new ZalbeTia.PictureBox();
            previousPhotoPicture = new ZalbeTia.PictureBox();
            contextLoadingPanel = new ZalbeTia.HostedPanel();
            contextLabel = new Label();
            contextTab = new ZalbeTia.HostedPanel();
            toolbarPanel = new Panel();
            toolTip = new ZalbeTia.Components.ToolTip();
            previousPhotoButton = new ZalbeTia.IconButton();
            nextPhotoButton = new ZalbeTia.IconButton();
            photoContextMenu = new ContextMenuStrip(components);
            viewMenuItem = new ToolStripMenuItem();
            deleteMenuItem = new ToolStripMenuItem();
            favoriteMenuItem = new ToolStripMenuItem();
            menuSeparator1 = new ToolStripSeparator();
            printMenuItem = new ToolStripMenuItem();
            ownerPhotosMenuItem = new ToolStripMenuItem();
            closeMenuItem = new ToolStripMenuItem();
            menuSeparator2 = new ToolStripSeparator();
            searchSimilarMenuItem = new ToolStripMenuItem();
            closeButton = new ZalbeTia.IconButton();
            deleteButton = new ZalbeTia.IconButton();
            ownerPhotosButton = new ZalbeTia.IconButton();
            searchButton = new ZalbeTia.IconButton();
            printButton = new ZalbeTia.IconButton();
            toolbarSeparator = new ZalbeTia.Separator();
            zoomPanel = new Panel();
            zoomComboBox = new ComboBox();
            zoomLabel = new Label();
            bottomPanel = new Panel();
            SuspendLayout();
            // 
            // toolbar
            // 
            ToolButton(previousPhotoButton, "<", OnPreviousPhotoClicked);
            ToolButton(nextPhotoButton, ">", OnNextPhotoClicked);
            ToolButton(favoriteButton, "Add", OnFavoriteButtonClick);
            ToolButton(ownerPhotosButton, "Owner's photos", OnOwnerPhotosClicked);
            ToolButton(searchButton, "Similar", OnSearchSimilarClicked);
            ToolButton(printButton, "Print", OnPrintClicked);
            ToolButton(deleteButton, "Delete", OnDeleteClicked);
            ToolButton(closeButton, "Close", OnCloseClicked);
            toolbarSeparator.Dock = DockStyle.Left;
            toolbarSeparator.Width = 6;
            zoomLabel.Text = "Zoom:";
            zoomLabel.Dock = DockStyle.Left;
            zoomLabel.Width = 40;
            zoomLabel.TextAlign = ContentAlignment.MiddleRight;
            zoomComboBox.Items.AddRange(new object[] { "Fit", TextCodec.DecodeBase64Unicode("UwBoAHIAaQBuAGsA"), "25%", "50%", "100%", "200%" });
            zoomComboBox.Dock = DockStyle.Left;
            zoomComboBox.Width = 70;
            zoomComboBox.TextChanged += new EventHandler(OnZoomTextChanged);
            zoomPanel.Dock = DockStyle.Right;
            zoomPanel.Width = 112;
            zoomPanel.Controls.Add(zoomComboBox);
            zoomPanel.Controls.Add(zoomLabel);
            toolbarPanel.Dock = DockStyle.Top;
            toolbarPanel.Height = 26;
            toolbarPanel.Controls.Add(zoomPanel);
            foreach (Control control in new Control[] { closeButton, deleteButton, printButton, searchButton, ownerPhotosButton, toolbarSeparator, favoriteButton, nextPhotoButton, previousPhotoButton })
                toolbarPanel.Controls.Add(control);
            toolTip.SetToolTipText(previousPhotoButton, "Previous photo");
            toolTip.SetToolTipText(nextPhotoButton, "Next photo");
            // 
            // title and description
            // 
            titleHeader.Dock = DockStyle.Top;
            titleHeader.Height = 24;
            titleHeader.MouseClick += new MouseEventHandler(OnTitleMouseClick);
            descriptionLabel.Dock = DockStyle.Top;
            descriptionLabel.Height = 32;
            descriptionLabel.MouseClick += new MouseEventHandler(OnDescriptionMouseClick);
            // 
            // imageHost: the photo, or the loading page
            // 
            pictureBox.Dock = DockStyle.Fill;
            pictureBox.ContextMenuStrip = photoContextMenu;
            pictureBox.SelectedItemChanged += new EventHandler(OnPictureSelectionChanged);
            pictureBox.MouseUp += delegate { OnApplyNoteSelection(pictureBox, EventArgs.Empty); };
            pictureBox.ZoomChanged += new EventHandler(OnZoomChanged);
            pictureBox.Resize += new EventHandler(OnPictureResized);
            imagePanel.Controls.Add(pictureBox);
            loadingLabel.Text = "Loading photo...";
            loadingLabel.TextAlign = ContentAlignment.MiddleCenter;
            loadingLabel.Dock = DockStyle.Fill;
            loadingProgressBar.Dock = DockStyle.Bottom;
            loadingProgressBar.Height = 14;
            loadingPanel.Controls.Add(loadingLabel);
            loadingPanel.Controls.Add(loadingProgressBar);
            imageHost.Dock = DockStyle.Fill;
            imageHost.HostedPanels.Add(imagePanel);
            imageHost.HostedPanels.Add(loadingPanel);
            imageHost.SelectedPanel = loadingPanel;
            // 
            // info list
            // 
            PhotoLinkControls.PhotoLinkControl[] links = { visibilityLink, takenLink, uploadedLink, postedByLink, viewsLink, commentsLink, notesLink, tagsLink, dimensionsLink, cameraLink };
            foreach (PhotoLinkControls.PhotoLinkControl link in links)
                link.Height = 20;
            visibilityLink.LinkClicked += new PhotoLinkControls.PhotoLinkControl.LinkClickedHandler(OnVisibilityLinkClicked);
            takenLink.LinkClicked += new PhotoLinkControls.PhotoLinkControl.LinkClickedHandler(OnTakenLinkClicked);
            uploadedLink.LinkClicked += new PhotoLinkControls.PhotoLinkControl.LinkClickedHandler(OnUploadedLinkClicked);
            postedByLink.LinkClicked += new PhotoLinkControls.PhotoLinkControl.LinkClickedHandler(OnOwnerLinkClicked);
            viewsLink.LinkClicked += new PhotoLinkControls.PhotoLinkControl.LinkClickedHandler(OnLinkClicked);
            commentsLink.LinkClicked += new PhotoLinkControls.PhotoLinkControl.LinkClickedHandler(OnCommentsLinkClicked);
            notesLink.LinkClicked += new PhotoLinkControls.PhotoLinkControl.LinkClickedHandler(OnNotesLinkClicked);
            tagsLink.LinkClicked += new PhotoLinkControls.PhotoLinkControl.LinkClickedHandler(OnTagsLinkClicked);
            dimensionsLink.LinkClicked += new PhotoLinkControls.PhotoLinkControl.LinkClickedHandler(OnLinkClicked);
            cameraLink.LinkClicked += new PhotoLinkControls.PhotoLinkControl.LinkClickedHandler(OnCameraLinkClicked);
            infoList.Dock = DockStyle.Fill;
            infoList.AutoScroll = true;
            Stack(infoList, links);
            detailsPanel.Controls.Add(infoList);
            permissionsLabel.Text = "Loading details...";
            permissionsLabel.Dock = DockStyle.Fill;
            permissionsLabel.TextAlign = ContentAlignment.MiddleCenter;
            detailsPlaceholderPanel.Controls.Add(permissionsLabel);
            detailsHost.Dock = DockStyle.Top;
            detailsHost.Height = 210;
            detailsHost.HostedPanels.Add(detailsPanel);
            detailsHost.HostedPanels.Add(detailsPlaceholderPanel);
            detailsHost.SelectedPanel = detailsPlaceholderPanel;
            // docked, the hider does not size itself (the two resized it in turn without end, and nothing else was drawn)
            detailsHider.AutoSize = false;
            detailsHider.Control = detailsHost;
            detailsHider.Dock = DockStyle.Top;
            detailsHider.Height = 8;
            // 
            // tags tab
            // 
            tagsList.Dock = DockStyle.Fill;
            tagsList.AutoScroll = true;
            tagsList.MouseClick += new MouseEventHandler(OnTagsListMouseClick);
            noTagsLabel.Dock = DockStyle.Top;
            noTagsLabel.Height = 40;
            newTagsTextBox.Dock = DockStyle.Fill;
            addTagButton.Text = "Add Tags";
            addTagButton.Dock = DockStyle.Fill;
            addTagButton.Click += new EventHandler(OnAddTagsClicked);
            addTagButtonPanel.Dock = DockStyle.Right;
            addTagButtonPanel.Width = 70;
            addTagButtonPanel.Controls.Add(addTagButton);
            addTagPanel.Dock = DockStyle.Bottom;
            addTagPanel.Height = 24;
            addTagPanel.Controls.Add(newTagsTextBox);
            addTagPanel.Controls.Add(addTagButtonPanel);
            tagsTab.Text = "Tags";
            tagsTab.Controls.Add(tagsList);
            tagsTab.Controls.Add(addTagPanel);
            // 
            // comments tab
            // 
            commentsList.Dock = DockStyle.Fill;
            commentsList.AutoScroll = true;
            commentsList.MouseClick += new MouseEventHandler(OnCommentsListMouseClick);
            noCommentsLabel.Dock = DockStyle.Top;
            noCommentsLabel.Height = 40;
            newCommentButton.Text = "New Comment";
            newCommentButton.Dock = DockStyle.Left;
            newCommentButton.Width = 100;
            newCommentButton.Click += new EventHandler(OnNewCommentClicked);
            commentsButtonPanel.Dock = DockStyle.Bottom;
            commentsButtonPanel.Height = 24;
            commentsButtonPanel.Controls.Add(newCommentButton);
            commentsTab.Text = "Comments";
            commentsTab.Controls.Add(commentsList);
            commentsTab.Controls.Add(commentsButtonPanel);
            // 
            // notes tab
            // 
            notesList.Dock = DockStyle.Fill;
            notesList.AutoScroll = true;
            noNotesLabel.Dock = DockStyle.Top;
            noNotesLabel.Height = 40;
            newNoteButton.Text = "New Note";
            newNoteButton.Dock = DockStyle.Left;
            newNoteButton.Width = 80;
            newNoteButton.Click += new EventHandler(OnNewNoteClicked);
            cancelNotesButton.Text = "Undo";
            cancelNotesButton.Dock = DockStyle.Left;
            cancelNotesButton.Width = 60;
            cancelNotesButton.Click += new EventHandler(OnCancelNotesClicked);
            notesButtonPanel.Dock = DockStyle.Bottom;
            notesButtonPanel.Height = 24;
            notesButtonPanel.Controls.Add(cancelNotesButton);
            notesButtonPanel.Controls.Add(newNoteButton);
            notesTab.Text = "Notes";
            notesTab.Controls.Add(notesList);
            notesTab.Controls.Add(notesButtonPanel);
            // 
            // meta and dates tabs
            // 
            metadataEditor.Dock = DockStyle.Fill;
            metadataEditor.Saved += new EventHandler(OnMetadataSaved);
            metaTab.Text = "Meta";
            metaTab.Controls.Add(metadataEditor);
            datesPanel.Dock = DockStyle.Fill;
            datesPanel.DatesChanged += new EventHandler(OnDatesChanged);
            datesTab.Text = "Dates";
            datesTab.Controls.Add(datesPanel);
            // 
            // privacy tab
            // 
            SetRadio(privateRadio, "Private", OnPrivateClicked);
            SetRadio(familyRadio, "Family", OnFamilyClicked);
            SetRadio(friendsRadio, "Friends", OnFriendsClicked);
            SetRadio(friendsFamilyRadio, "Friends and family", OnFriendsFamilyClicked);
            SetRadio(publicRadio, "Public", OnPublicClicked);
            visibilityGroup.Height = 100;
            StackRadios(visibilityGroup, privateRadio, familyRadio, friendsRadio, friendsFamilyRadio, publicRadio);
            SetRadio(commentNobodyRadio, "Only you", null);
            SetRadio(commentFriendsFamilyRadio, "Friends and family", null);
            SetRadio(commentContactsRadio, "Contacts", null);
            SetRadio(commentEverybodyRadio, "Everybody", null);
            commentPermissionGroup.Height = 80;
            StackRadios(commentPermissionGroup, commentNobodyRadio, commentFriendsFamilyRadio, commentContactsRadio, commentEverybodyRadio);
            SetRadio(addMetaNobodyRadio, "Only you", null);
            SetRadio(addMetaFriendsFamilyRadio, "Friends and family", null);
            SetRadio(addMetaContactsRadio, "Contacts", null);
            SetRadio(addMetaEverybodyRadio, "Everybody", null);
            addMetaPermissionGroup.Height = 80;
            StackRadios(addMetaPermissionGroup, addMetaNobodyRadio, addMetaFriendsFamilyRadio, addMetaContactsRadio, addMetaEverybodyRadio);
            privacyInfoLabel.Text = "Who can see this photo?";
            privacyInfoLabel.Height = 18;
            commentPermissionLabel.Text = "Who can comment?";
            commentPermissionLabel.Height = 18;
            addMetaPermissionLabel.Text = "Who can add notes and tags?";
            addMetaPermissionLabel.Height = 18;
            spacerPanel.Height = 4;
            savePermissionsButton.Text = "Save";
            savePermissionsButton.Height = 22;
            savePermissionsButton.Click += new EventHandler(OnSavePermissionsClicked);
            privacyPanel.Dock = DockStyle.Fill;
            privacyPanel.AutoScroll = true;
            Stack(privacyPanel, privacyInfoLabel, visibilityGroup, commentPermissionLabel, commentPermissionGroup, addMetaPermissionLabel, addMetaPermissionGroup, spacerPanel, savePermissionsButton);
            privacyTab.Text = "Privacy";
            privacyTab.Controls.Add(privacyPanel);
            // 
            // context tab: previous and next photos
            // 
            previousPhotoPicture.Dock = DockStyle.Left;
            previousPhotoPicture.Width = 90;
            previousPhotoPicture.Click += new EventHandler(OnPreviousPhotoClicked);
            nextPhotoPicture.Dock = DockStyle.Right;
            nextPhotoPicture.Width = 90;
            nextPhotoPicture.Click += new EventHandler(OnNextPhotoClicked);
            contextPanel.Controls.Add(previousPhotoPicture);
            contextPanel.Controls.Add(nextPhotoPicture);
            contextLabel.Text = "Loading...";
            contextLabel.Dock = DockStyle.Fill;
            contextLabel.TextAlign = ContentAlignment.MiddleCenter;
            contextLoadingPanel.Controls.Add(contextLabel);
            photoViewHost.Dock = DockStyle.Fill;
            photoViewHost.HostedPanels.Add(contextPanel);
            photoViewHost.HostedPanels.Add(contextLoadingPanel);
            photoViewHost.SelectedPanel = contextLoadingPanel;
            contextTab.Text = "Context";
            contextTab.Controls.Add(photoViewHost);
            // 
            // tabsHost
            // 
            tabsHost.Dock = DockStyle.Fill;
            tabsHost.HostedPanels.Add(tagsTab);
            tabsHost.HostedPanels.Add(commentsTab);
            tabsHost.HostedPanels.Add(notesTab);
            tabsHost.HostedPanels.Add(metaTab);
            tabsHost.HostedPanels.Add(datesTab);
            tabsHost.HostedPanels.Add(privacyTab);
            tabsHost.HostedPanels.Add(contextTab);
            tabsHost.SelectedPanel = tagsTab;
            tabsHost.SelectedPanelChanged += new EventHandler<ZalbeTia.PanelsHost.HostedPanelEventArgs>(OnSelectedTabChanged);
            // 
            // mainHost: details and tabs, or the placeholder
            // 
            infoPanel.Controls.Add(tabsHost);
            infoPanel.Controls.Add(detailsHider);
            infoPanel.Controls.Add(detailsHost);
            placeholderLabel.Text = "Loading...";
            placeholderLabel.Dock = DockStyle.Fill;
            placeholderLabel.TextAlign = ContentAlignment.MiddleCenter;
            emptyMainPanel.Controls.Add(placeholderLabel);
            mainHost.Dock = DockStyle.Right;
            mainHost.Width = 300;
            mainHost.HostedPanels.Add(infoPanel);
            mainHost.HostedPanels.Add(emptyMainPanel);
            mainHost.SelectedPanel = emptyMainPanel;
            bottomPanel.Dock = DockStyle.Bottom;
            bottomPanel.Height = 2;
            // 
            // photoContextMenu
            // 
            viewMenuItem.Text = "&View Original Size";
            viewMenuItem.Click += delegate { zoomComboBox.Text = "100%"; };
            favoriteMenuItem.Text = "Add to &Favorites";
            favoriteMenuItem.Click += new EventHandler(OnFavoriteMenuClicked);
            deleteMenuItem.Text = "&Delete";
            deleteMenuItem.Click += new EventHandler(OnDeleteClicked);
            printMenuItem.Text = "&Print...";
            printMenuItem.Click += new EventHandler(OnPrintMenuClicked);
            ownerPhotosMenuItem.Text = "&Owner's Photos";
            ownerPhotosMenuItem.Click += new EventHandler(OnUserPhotosClicked);
            searchSimilarMenuItem.Text = "Search &Similar";
            searchSimilarMenuItem.Click += new EventHandler(OnSearchSimilarClicked);
            closeMenuItem.Text = "&Close";
            closeMenuItem.Click += new EventHandler(OnCloseClicked);
            photoContextMenu.Items.AddRange(new ToolStripItem[] { viewMenuItem, favoriteMenuItem, deleteMenuItem, menuSeparator1, printMenuItem, ownerPhotosMenuItem, searchSimilarMenuItem, menuSeparator2, closeMenuItem });
            // 
            // contentPanel
            // 
            contentPanel.Dock = DockStyle.Fill;
            contentPanel.Controls.Add(imageHost);
            contentPanel.Controls.Add(mainHost);
            contentPanel.Controls.Add(bottomPanel);
            contentPanel.Controls.Add(descriptionLabel);
            contentPanel.Controls.Add(titleHeader);
            contentPanel.Controls.Add(toolbarPanel);
            // 
            // PhotoDetailsPanel
            // 
            Controls.Add(contentPanel);
            Name = "PhotoDetailsPanel";
            Size = new Size(700, 500);
            ResumeLayout(false);
        }
    }
}
