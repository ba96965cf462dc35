/*
 * Shows one photo's details in a set of hosted panels: the image, a list of info links, and tabs
 * for tags, comments, notes, metadata, dates, privacy and neighbouring photos. ShowStatus starts a
 * load when no PhotoSelected handler cancels it: it aborts queued background work, resets the
 * hosts to placeholder panels and queues LoadPhotoDetails on threadQueue. Background methods such
 * as LoadComments and LoadContextThread fetch data through the shared connector into fields
 * (photo, comments, context, the bitmaps), then call Display methods, which re-post themselves
 * with BeginInvoke when they run off the UI thread. Many user handlers call the connector directly
 * on the UI thread and then refresh the affected links or lists.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Dranefen.FlickrServices;
using Dranefen.General.Threading;

namespace PhotoViewer {
    [ToolboxItem(false)]
    internal sealed partial class PhotoDetailsPanel : UserControl {
        private IContainer components;
        private Panel contentPanel;
        private ZalbeTia.PanelsHost imageHost;
        private ZalbeTia.HostedPanel imagePanel;
        private Selection.SelectablePictureBox pictureBox;
        private Label descriptionLabel;
        private ZalbeTia.Header titleHeader;
        private ZalbeTia.IconButton favoriteButton;
        private ZalbeTia.HostedPanel loadingPanel;
        private Label loadingLabel;
        private ZalbeTia.ProgressBar loadingProgressBar;
        private ZalbeTia.Controls.ControlHider detailsHider;
        private ZalbeTia.PanelsHost detailsHost;
        private ZalbeTia.HostedPanel detailsPanel;
        private ZalbeTia.ControlsList infoList;
        private PhotoLinkControls.PhotoLinkControl visibilityLink;
        private PhotoLinkControls.PhotoLinkControl cameraLink;
        private PhotoLinkControls.PhotoLinkControl dimensionsLink;
        private PhotoLinkControls.PhotoLinkControl takenLink;
        private PhotoLinkControls.PhotoLinkControl uploadedLink;
        private PhotoLinkControls.PhotoLinkControl postedByLink;
        private PhotoLinkControls.PhotoLinkControl viewsLink;
        private PhotoLinkControls.PhotoLinkControl commentsLink;
        private PhotoLinkControls.PhotoLinkControl notesLink;
        private PhotoLinkControls.PhotoLinkControl tagsLink;
        private ZalbeTia.HostedPanel detailsPlaceholderPanel;
        private Label permissionsLabel;
        private ZalbeTia.PanelsHost mainHost;
        private ZalbeTia.HostedPanel infoPanel;
        private ZalbeTia.TabbedPanelsHost tabsHost;
        private ZalbeTia.HostedPanel tagsTab;
        private ZalbeTia.ControlsList tagsList;
        private Label noTagsLabel;
        private Panel addTagPanel;
        private ZalbeTia.IconButton addTagButton;
        private TextBox newTagsTextBox;
        private ZalbeTia.HostedPanel commentsTab;
        private ZalbeTia.ControlsList commentsList;
        private Label noCommentsLabel;
        private Panel commentsButtonPanel;
        private ZalbeTia.IconButton newCommentButton;
        private ZalbeTia.HostedPanel notesTab;
        private ZalbeTia.ControlsList notesList;
        private Label noNotesLabel;
        private Panel notesButtonPanel;
        private ZalbeTia.IconButton newNoteButton;
        private ZalbeTia.HostedPanel metaTab;
        private PhotoMetadataEditor.PhotoDetailsPanel metadataEditor;
        private ZalbeTia.HostedPanel datesTab;
        private PhotoDateFilter.DateFilterPanel datesPanel;
        private ZalbeTia.HostedPanel privacyTab;
        private Panel privacyPanel;
        private Label addMetaPermissionLabel;
        private Label commentPermissionLabel;
        private Label privacyInfoLabel;
        private Panel visibilityGroup;
        private ZalbeTia.RadioButton publicRadio;
        private ZalbeTia.RadioButton friendsFamilyRadio;
        private ZalbeTia.RadioButton friendsRadio;
        private ZalbeTia.RadioButton familyRadio;
        private ZalbeTia.RadioButton privateRadio;
        private Panel commentPermissionGroup;
        private ZalbeTia.RadioButton commentEverybodyRadio;
        private ZalbeTia.RadioButton commentContactsRadio;
        private ZalbeTia.RadioButton commentFriendsFamilyRadio;
        private ZalbeTia.RadioButton commentNobodyRadio;
        private Panel addMetaPermissionGroup;
        private ZalbeTia.RadioButton addMetaEverybodyRadio;
        private ZalbeTia.RadioButton addMetaContactsRadio;
        private ZalbeTia.RadioButton addMetaFriendsFamilyRadio;
        private ZalbeTia.RadioButton addMetaNobodyRadio;
        private Panel spacerPanel;
        private ZalbeTia.IconButton savePermissionsButton;
        private ZalbeTia.HostedPanel emptyMainPanel;
        private Label placeholderLabel;
        private ZalbeTia.PanelsHost photoViewHost;
        private ZalbeTia.HostedPanel contextPanel;
        private ZalbeTia.PictureBox nextPhotoPicture;
        private ZalbeTia.PictureBox previousPhotoPicture;
        private ZalbeTia.HostedPanel contextLoadingPanel;
        private Label contextLabel;
        private ZalbeTia.HostedPanel contextTab;
        private Panel toolbarPanel;
        private ZalbeTia.Components.ToolTip toolTip;
        private ZalbeTia.IconButton previousPhotoButton;
        private ZalbeTia.IconButton nextPhotoButton;
        private ContextMenuStrip photoContextMenu;
        private ToolStripMenuItem viewMenuItem;
        private ToolStripMenuItem deleteMenuItem;
        private ToolStripMenuItem favoriteMenuItem;
        private ToolStripSeparator menuSeparator1;
        private ToolStripMenuItem printMenuItem;
        private ToolStripMenuItem ownerPhotosMenuItem;
        private ToolStripMenuItem closeMenuItem;
        private ToolStripSeparator menuSeparator2;
        private ZalbeTia.IconButton closeButton;
        private ZalbeTia.IconButton deleteButton;
        private ZalbeTia.IconButton ownerPhotosButton;
        private ZalbeTia.IconButton searchButton;
        private ZalbeTia.IconButton printButton;
        private ZalbeTia.Separator toolbarSeparator;
        private ZalbeTia.IconButton cancelNotesButton;
        private Panel addTagButtonPanel;
        private Panel zoomPanel;
        private ComboBox zoomComboBox;
        private Label zoomLabel;
        private ToolStripMenuItem searchSimilarMenuItem;
        private Panel bottomPanel;
        /// <summary>
        /// Every background load and every handler goes through this one connector. It is either
        /// handed in by the owner or built from the parent panel's configuration.
        /// </summary>
        private FlickrConnector connector;
        /// <summary>
        /// The note whose rectangle is drawn as the picture selection. It is null when no note is
        /// picked, and OnSelectedTabChanged clears it whenever a tab other than notes becomes
        /// active.
        /// </summary>
        private PhotoNotes.PhotoNoteControl selectedNote;
        /// <summary>
        /// Details of the photo now shown. Nearly every display method and handler reads photo.ID
        /// or photo.Owner from it, and ReloadPhotoInfo replaces it with a fresh copy from the
        /// server.
        /// </summary>
        private FullPhotoDetails photo;
        /// <summary>
        /// Filled by LoadComments on the worker thread and then read by DisplayComments to build
        /// one panel per comment.
        /// </summary>
        private PhotoCommentsList comments;
        /// <summary>
        /// Set by OnPhotoDownloaded. DisplayPhoto shows it in the picture box, and PrintPhoto
        /// passes it to the print dialog.
        /// </summary>
        private Bitmap photoBitmap;
        /// <summary>
        /// The neighbour thumbnails are set by LoadContext. A null value means that side has no
        /// photo, and DisplayContext then disables its picture and button.
        /// </summary>
        private Bitmap nextBitmap;
        private Bitmap previousBitmap;
        /// <summary>
        /// DisplayInfo scans these properties for three numeric tags. When exif or its Properties
        /// are null, the dimensions and camera links are hidden.
        /// </summary>
        private ExifProperties exif;
        /// <summary>
        /// Neighbour information from Photos_GetContext. The previous and next handlers pass its
        /// IDs to ShowStatus, and DisplayContext reads its titles.
        /// </summary>
        private ContextPhotos context;
        /// <summary>
        /// These flags decide whether the empty-list labels add a how-to hint, whether the count
        /// links get a clickable "add" area, and whether the new-note, new-comment and add-tag
        /// controls are enabled.
        /// </summary>
        private bool canComment;
        private bool canEdit;
        private bool canChangeVisibility;
        private Dranefen.Flickr.FlickrPanel parentPanel;
        /// <summary>
        /// Re-entrancy guard for zoom. It is true while OnZoomTextChanged applies a zoom, so the
        /// Zoom and resize handlers do not write the combo box text back during that change.
        /// </summary>
        private bool updatingZoom;
        private DateTime lastUpdate = DateTime.MinValue;
        /// <summary>
        /// Queue for background loads. ShowStatus aborts it before each new load, and Dispose
        /// aborts it so that no queued work for an old photo keeps running.
        /// </summary>
        private ThreadQueueManager threadQueue = new ThreadQueueManager(5, 10);

        /// <summary>
        /// Shares the caller's connector object with this panel instead of creating a new one.
        /// </summary>
        public PhotoDetailsPanel(Dranefen.Flickr.FlickrPanel parent, FlickrConnector connector) {
            InitializeComponent();
            parentPanel = parent;
            this.connector = connector;
        }

        /// <summary>
        /// Creates a fresh connector from the parent panel's static configuration. The other
        /// constructor receives one from its caller.
        /// </summary>
        public PhotoDetailsPanel(Dranefen.Flickr.FlickrPanel parent) {
            InitializeComponent();
            connector = Dranefen.Flickr.FlickrPanel.Configuration.GenerateConnector();
            parentPanel = parent;
        }

        /// <summary>
        /// Raised through OnEditSelectedPhoto when a child control asks for the selected photo to
        /// be edited.
        /// </summary>
        public event EditPhotoHandler EditPhotoRequested;

        /// <summary>
        /// Raised at the start of ShowStatus with the requested ID. A handler can set Cancel on the
        /// arguments to stop the load before the view is reset.
        /// </summary>
        public event PhotoIdHandler PhotoSelected;

        /// <summary>
        /// Reads the ID from the photo field, so it gives the photo of the last completed load or
        /// ReloadPhotoInfo, not a load still in progress.
        /// </summary>
        public string CurrentPhotoId {
            get { return photo.ID; }
        }

        /// <summary>
        /// Copying the delegate into a local first means a handler removed on another thread
        /// between the null check and the call cannot cause a null call.
        /// </summary>
        private void OnEditSelectedPhoto(object sender, Dranefen.Flickr.EditSelectedPhotoEventArgs e) {
            EditPhotoHandler handler = EditPhotoRequested;
            if (handler != null) {
                handler(sender, e);
            }
        }

        private void OnPhotoSelected(object sender, Dranefen.Flickr.PhotoIdEventArgs e) {
            PhotoIdHandler handler = PhotoSelected;
            if (handler != null) {
                handler(sender, e);
            }
        }

        /// <summary>
        /// The thread queue is aborted before components are disposed, so background work stops
        /// before the controls it would update are torn down.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (threadQueue != null) threadQueue.Abort(AbortMethods.Aggresive, false);
            }
            if (disposing) {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each browser click, double-click and open loads the clicked photo through ShowStatus.
        /// </summary>
        private void OnPhotoClicked(object sender, PhotoBrowser3.PhotoMouseArgs e) {
            ShowStatus(e.GetPhotoId());
        }

        private void OnPhotoDoubleClicked(object sender, PhotoBrowser3.PhotoMouseArgs e) {
            ShowStatus(e.GetPhotoId());
        }

        private void OnPhotoOpened(object sender, PhotoBrowser3.PhotoMouseArgs e) {
            ShowStatus(e.GetPhotoId());
        }

        /// <summary>
        /// Only the left mouse button loads a photo, so a right click can bring up a menu without
        /// reloading.
        /// </summary>
        private void OnPhotoMouseClick(object sender, PhotoBrowser3.PhotoMouseArgs e) {
            if (e.GetMouseArgs().Button == MouseButtons.Left) {
                ShowStatus(e.GetPhotoId());
            }
        }

        /// <summary>
        /// The sender is the metadata editor that just saved. Its new title and description are
        /// copied into the header and label so the panel matches the server without a full reload.
        /// </summary>
        private void OnMetadataSaved(object sender, EventArgs e) {
            PhotoMetadataEditor.PhotoDetailsPanel editor = (PhotoMetadataEditor.PhotoDetailsPanel)sender;
            titleHeader.Text = editor.Title();
            descriptionLabel.Text = editor.Description();
        }

        /// <summary>
        /// Entry point for showing a photo: first cancel old work, then let listeners veto the
        /// change, then reset the view and queue the load. ShowMessage and the previous and next
        /// handlers also come through here.
        /// </summary>
        public void ShowStatus(string photoId) {
            // Aborting first stops any load still running for the previous photo, so its results
            // cannot overwrite the new one after it starts.
            threadQueue.Abort(AbortMethods.Aggresive, true);
            Dranefen.Flickr.PhotoIdEventArgs args = new Dranefen.Flickr.PhotoIdEventArgs(photoId);
            OnPhotoSelected(this, args);
            // A cancelled selection returns before any UI is touched, so the current photo stays
            // fully displayed.
            if (args.Cancel) {
                return;
            }
            ResetView();
            // Clears every trace of the old photo's note selection. Setting ControlList to null
            // detaches the old notesList from the picture until DisplayNotes attaches it again.
            selectedNote = null;
            pictureBox.SelectedItem = null;
            pictureBox.Selection.MakeEmpty();
            pictureBox.ControlList = null;
            pictureBox.Invalidate();
            // LoadPhotoDetails runs on the worker queue with the photo ID as its only state
            // argument.
            threadQueue.EnqueueThread(new QueuedThreadStart(LoadPhotoDetails), new object[] { photoId });
        }

        /// <summary>
        /// Puts each host on its placeholder panel and disables the context menu, which
        /// DisplayPhotoDetails enables again once details are filled in. Calls from a worker thread
        /// are re-posted to the UI thread.
        /// </summary>
        private void ResetView() {
            if (InvokeRequired) {
                BeginInvoke(new RefreshDelegate(ResetView));
                return;
            }
            photoContextMenu.Enabled = false;
            mainHost.SelectedPanel = emptyMainPanel;
            photoViewHost.SelectedPanel = contextLoadingPanel;
            detailsHost.SelectedPanel = detailsPlaceholderPanel;
            imageHost.SelectedPanel = loadingPanel;
        }

        /// <summary>
        /// Fills every details view from the photo field on the UI thread. DisplayDates,
        /// DisplayTags, DisplayNotes and DisplayMetadata do not marshal on their own, so they rely
        /// on being called from here after the BeginInvoke check.
        /// </summary>
        private void DisplayPhotoDetails() {
            if (InvokeRequired) {
                BeginInvoke(new RefreshDelegate(DisplayPhotoDetails));
                return;
            }
            DisplayInfo();
            DisplayDates(photo);
            // The privacy and dates tabs are shown only when the photo's owner NSID equals the
            // connector caller's ID, because only then are permissions loaded into the radios.
            if (photo.Owner.NSID == connector.Caller.ID) {
                privacyTab.TabVisible = true;
                datesTab.TabVisible = true;
                DisplayPermissions();
            } else {
                // If the privacy tab is selected, tags is selected first so the host is not left
                // on a tab that is about to be hidden.
                if (tabsHost.SelectedPanel == privacyTab) {
                    SelectTab(tagsTab, TextCodec.DecodeBase64Unicode(""));
                }
                privacyTab.TabVisible = false;
                datesTab.TabVisible = false;
            }
            DisplayTags(photo);
            DisplayNotes(photo);
            if (photo.Owner.NSID == connector.Caller.ID) {
                // Delete is offered only to the owner, and only when the application permission,
                // cast to int, is 3 or more. Owners cannot favourite their own photo here. For
                // anyone else, favourite controls need a permission of 2 or more.
                deleteMenuItem.Enabled = (int)connector.ApplicationPermissoions >= 3;
                favoriteButton.Enabled = false;
                favoriteMenuItem.Enabled = false;
            } else {
                deleteMenuItem.Enabled = false;
                bool canWrite = (int)connector.ApplicationPermissoions >= 2;
                favoriteButton.Enabled = canWrite;
                favoriteMenuItem.Enabled = canWrite;
                // IsFavorite of 1 selects the remove-style image and texts. Any other value
                // selects the add-style ones, which matches ToggleFavorite's own test for 0.
                if (photo.IsFavorite == 1) {
                    favoriteButton.Image = Dranefen.Flickr.Properties.Resources.ResourceBitmap15();
                    favoriteButton.Text = TextCodec.DecodeBase64Unicode("UgBlAG0AbwB2AGUA");
                    favoriteMenuItem.Text = TextCodec.DecodeBase64Unicode("UgBlAG0AbwB2AGUAIABmAHIAbwBtACAARgBhAHYAbwByAGkAdABlAHMA");
                    toolTip.SetToolTipText(favoriteButton, TextCodec.DecodeBase64Unicode("UgBlAG0AbwB2AGUAIABmAHIAbwBtACAARgBhAHYAbwByAGkAdABlAHMA"));
                } else {
                    favoriteButton.Image = Dranefen.Flickr.Properties.Resources.ResourceBitmap14();
                    favoriteButton.Text = TextCodec.DecodeBase64Unicode("QQBkAGQA");
                    favoriteMenuItem.Text = TextCodec.DecodeBase64Unicode("QQBkAGQAIAB0AG8AIABGAGEAdgBvAHIAaQB0AGUAcwA=");
                    toolTip.SetToolTipText(favoriteButton, TextCodec.DecodeBase64Unicode("QQBkAGQAIAB0AG8AIABGAGEAdgBvAHIAaQB0AGUAcwA="));
                }
            }
            DisplayMetadata(photo);
            titleHeader.Text = photo.Title;
            descriptionLabel.Text = photo.Description;
            // The hosts are switched and the menu is enabled last, so the user sees the panels
            // only after they are fully populated.
            mainHost.SelectedPanel = infoPanel;
            detailsHost.SelectedPanel = detailsPanel;
            photoContextMenu.Enabled = true;
        }

        /// <summary>
        /// Swaps in the downloaded bitmap, fits it with ShrinkToFit, and then replaces the loading
        /// panel with the image panel.
        /// </summary>
        private void DisplayPhoto() {
            if (InvokeRequired) {
                BeginInvoke(new RefreshDelegate(DisplayPhoto));
                return;
            }
            pictureBox.Image = photoBitmap;
            pictureBox.Fit(ZalbeTia.AdvancedPictureBox.FitTypes.ShrinkToFit);
            imageHost.SelectedPanel = imagePanel;
        }

        /// <summary>
        /// Rebuilds the info link list from photo and exif. Layout is suspended around the many
        /// text changes and resumed with a full layout pass at the end.
        /// </summary>
        private void DisplayInfo() {
            if (InvokeRequired) {
                BeginInvoke(new RefreshDelegate(DisplayInfo));
                return;
            }
            infoList.SuspendLayout();
            SetVisibility(photo.Visibility);
            SetTakenDate(photo.Dates.Taken, photo.Dates.TakenGranularity);
            SetUploadInfo(photo.Dates.Posted, photo.Owner.UserName);
            SetViews(photo.Views);
            SetCommentsCount(photo.Comments);
            // A missing notes collection or a missing array both count as 0 notes, so
            // SetNotesCount takes its empty branch.
            int notesCount = (photo.NotesCollection == null || photo.NotesCollection.Notes == null) ? 0 : photo.NotesCollection.Notes.Length;
            SetNotesCount(notesCount);
            // A null tags array makes SetTagsList choose its no-tags text, while an empty array
            // still takes its tagged branch.
            PhotoTag[] tags = (photo.TagsCollection == null || photo.TagsCollection.Tags == null) ? null : photo.TagsCollection.Tags;
            SetTagsList(tags);
            string camera = null;
            string width = null;
            string height = null;
            // Each property's Raw text is kept by tag number: 40962 goes to width, 40963 to height
            // and 272 to camera. If a tag occurs twice, the later value wins.
            if (exif != null && exif.Properties != null) {
                foreach (ExifProperty property in exif.Properties) {
                    switch (property.Tag) {
                        case 40962:
                            width = property.Raw;
                            break;
                        case 40963:
                            height = property.Raw;
                            break;
                        case 272:
                            camera = property.Raw;
                            break;
                    }
                }
            }
            // Dimensions need both values. If only one of width or height is found, the link is
            // hidden.
            if (width != null && height != null) {
                dimensionsLink.Visible = true;
                SetDimensions(width, height);
            } else {
                dimensionsLink.Visible = false;
            }
            if (camera != null) {
                cameraLink.Visible = true;
                SetCamera(camera);
            } else {
                cameraLink.Visible = false;
            }
            infoList.ResumeLayout(true);
        }

        /// <summary>
        /// Sets the privacy radios from photo. Public takes precedence, then family and friend
        /// together, then family alone, then friend alone, and anything else counts as private.
        /// </summary>
        private void DisplayPermissions() {
            if (InvokeRequired) {
                BeginInvoke(new RefreshDelegate(DisplayPermissions));
                return;
            }
            if (photo.Visibility.IsPublic) {
                publicRadio.Checked = true;
            } else if (photo.Visibility.IsFamily && photo.Visibility.IsFriend) {
                friendsFamilyRadio.Checked = true;
            } else if (photo.Visibility.IsFamily) {
                familyRadio.Checked = true;
            } else if (photo.Visibility.IsFriend) {
                friendsRadio.Checked = true;
            } else {
                privateRadio.Checked = true;
            }
            // With no permissions object, the permission groups are hidden, the visibility radios
            // are disabled and saving is blocked, so nothing half-loaded can be sent back.
            if (photo.Permissions != null) {
                visibilityGroup.Enabled = true;
                commentPermissionLabel.Visible = true;
                addMetaPermissionLabel.Visible = true;
                commentPermissionGroup.Visible = true;
                addMetaPermissionGroup.Visible = true;
                // A permission value outside these four cases leaves the radio group as it was
                // from the previous photo.
                switch (photo.Permissions.PermComment) {
                    case PermissionGroups.Nobody:
                        commentNobodyRadio.Checked = true;
                        break;
                    case PermissionGroups.FriendsAndFamily:
                        commentFriendsFamilyRadio.Checked = true;
                        break;
                    case PermissionGroups.Contacts:
                        commentContactsRadio.Checked = true;
                        break;
                    case PermissionGroups.Everybody:
                        commentEverybodyRadio.Checked = true;
                        break;
                }
                switch (photo.Permissions.PermAddMeta) {
                    case PermissionGroups.Nobody:
                        addMetaNobodyRadio.Checked = true;
                        break;
                    case PermissionGroups.FriendsAndFamily:
                        addMetaFriendsFamilyRadio.Checked = true;
                        break;
                    case PermissionGroups.Contacts:
                        addMetaContactsRadio.Checked = true;
                        break;
                    case PermissionGroups.Everybody:
                        addMetaEverybodyRadio.Checked = true;
                        break;
                }
                savePermissionsButton.Enabled = true;
                return;
            }
            commentPermissionLabel.Visible = false;
            addMetaPermissionLabel.Visible = false;
            visibilityGroup.Enabled = false;
            commentPermissionGroup.Visible = false;
            addMetaPermissionGroup.Visible = false;
            savePermissionsButton.Enabled = false;
        }

        /// <summary>
        /// Rebuilds the comments tab from the comments field. Each panel gets the photo ID and
        /// owner NSID. A null CommentsList gives an empty list, and UpdateNoCommentsLabel then adds
        /// the placeholder label.
        /// </summary>
        private void DisplayComments() {
            if (InvokeRequired) {
                BeginInvoke(new RefreshDelegate(DisplayComments));
                return;
            }
            commentsList.Controls.Clear();
            if (comments.CommentsList != null) {
                foreach (CommentDetails comment in comments.CommentsList) {
                    AddCommentPanel(new PhotoComments.CommentPanel(photo.ID, photo.Owner.NSID, comment));
                }
            }
            newCommentButton.Enabled = canComment;
            UpdateNoCommentsLabel();
        }

        /// <summary>
        /// Rebuilds the note controls, then hands notesList to the picture box as its ControlList
        /// so the notes can be selected on the image. This undoes the null set in ShowStatus.
        /// </summary>
        private void DisplayNotes(FullPhotoDetails details) {
            notesList.Controls.Clear();
            if (details.NotesCollection != null && details.NotesCollection.Notes != null) {
                foreach (PhotoNote note in details.NotesCollection.Notes) {
                    AddNoteControl(new PhotoNotes.PhotoNoteControl(details.ID, details.Owner.NSID, note));
                }
            }
            newNoteButton.Enabled = canEdit;
            pictureBox.ControlList = notesList;
            UpdateNoNotesLabel();
        }

        /// <summary>
        /// Passes the owner, ID, title and description of the current photo to the metadata editor.
        /// </summary>
        private void DisplayMetadata(FullPhotoDetails details) {
            metadataEditor.LoadPhoto(photo.Owner.NSID, photo.ID, photo.Title, photo.Description);
        }

        /// <summary>
        /// One tag editor is created per tag, and each one is wired to OnTagDeleted so that
        /// removing it refreshes the info links. The entry box is shown and the add button enabled
        /// only when canEdit is true.
        /// </summary>
        private void DisplayTags(FullPhotoDetails details) {
            tagsList.Controls.Clear();
            if (details.TagsCollection != null && details.TagsCollection.Tags != null) {
                foreach (PhotoTag tag in details.TagsCollection.Tags) {
                    TagEditor.TagEditorControl editor = new TagEditor.TagEditorControl(details.ID, photo.Owner.NSID, tag);
                    editor.TagDeleted += new TagEditor.TagEditorControl.TagDeletedHandler(OnTagDeleted);
                    AddTagControl(editor);
                }
            }
            newTagsTextBox.Visible = addTagButton.Enabled = canEdit;
            UpdateNoTagsLabel();
        }

        /// <summary>
        /// Hands the taken date, its granularity and the posted date to the dates panel, together
        /// with the owner and ID it needs to save changes.
        /// </summary>
        private void DisplayDates(FullPhotoDetails details) {
            datesPanel.ShowPhotoDates(details.Owner.NSID, details.ID, details.Dates.Taken, details.Dates.TakenGranularity, details.Dates.Posted);
        }

        /// <summary>
        /// Shows the neighbour thumbnails loaded by LoadContext on the UI thread, then swaps the
        /// context host from its loading panel to the context panel.
        /// </summary>
        private void DisplayContext() {
            if (InvokeRequired) {
                BeginInvoke(new RefreshDelegate(DisplayContext));
                return;
            }
            // A null bitmap means no neighbour, or a failed load. That side's picture and button
            // are disabled and a fixed text replaces the title.
            if (nextBitmap == null) {
                nextPhotoPicture.Image = null;
                nextPhotoPicture.Enabled = nextPhotoButton.Enabled = false;
                nextPhotoPicture.Text = TextCodec.DecodeBase64Unicode("TgBvAG4AZQA=");
            } else {
                nextPhotoPicture.Image = nextBitmap;
                nextPhotoPicture.Enabled = nextPhotoButton.Enabled = true;
                // The tooltip text is a format string filled with the current photo owner's user
                // name. The picture text is the neighbour's title.
                toolTip.SetToolTipText(nextPhotoPicture, string.Format(TextCodec.DecodeBase64Unicode("ewAwAH0AJwBzACAATgBlAHgAdAAgAEkAbQBhAGcAZQA="), photo.Owner.UserName));
                nextPhotoPicture.Text = context.NextPhoto.Title;
            }
            if (previousBitmap == null) {
                previousPhotoPicture.Image = null;
                previousPhotoPicture.Enabled = previousPhotoButton.Enabled = false;
                previousPhotoPicture.Text = TextCodec.DecodeBase64Unicode("TgBvAG4AZQA=");
            } else {
                previousPhotoPicture.Image = previousBitmap;
                previousPhotoPicture.Enabled = previousPhotoButton.Enabled = true;
                toolTip.SetToolTipText(previousPhotoPicture, string.Format(TextCodec.DecodeBase64Unicode("ewAwAH0AJwBzACAAUAByAGUAdgBpAG8AdQBzACAASQBtAGEAZwBlAA=="), photo.Owner.UserName));
                previousPhotoPicture.Text = context.PrevPhoto.Title;
            }
            photoViewHost.SelectedPanel = contextPanel;
        }

        /// <summary>
        /// Runs on the worker thread and makes up to five network calls: one for the context, then
        /// an info fetch and a download for each existing neighbour.
        /// </summary>
        private void LoadContext() {
            try {
                FullPhotoDetails details = null;
                context = connector.Photos_GetContext(photo.ID);
                // A neighbour ID equal to this fixed literal means there is no previous photo, so
                // no info is fetched and the bitmap becomes null.
                if (context.PrevPhoto.ID != TextCodec.DecodeBase64Unicode("MAA=")) {
                    details = connector.Photos_GetInfo(context.PrevPhoto.ID, context.PrevPhoto.Secret);
                    // The info fetched here is used only to build the source URL (with a fixed
                    // literal as the second argument) for the thumbnail download.
                    previousBitmap = FlickrPhotoDownloader.DownloadPhoto(connector, context.PrevPhoto.ID, FlickrConnector.GetPhotoSourceUrl(details, TextCodec.DecodeBase64Unicode("cwA=")));
                } else {
                    previousBitmap = null;
                }
                if (context.NextPhoto.ID != TextCodec.DecodeBase64Unicode("MAA=")) {
                    details = connector.Photos_GetInfo(context.NextPhoto.ID, context.NextPhoto.Secret);
                    nextBitmap = FlickrPhotoDownloader.DownloadPhoto(connector, context.NextPhoto.ID, FlickrConnector.GetPhotoSourceUrl(details, TextCodec.DecodeBase64Unicode("cwA=")));
                } else {
                    nextBitmap = null;
                }
            } catch {
                previousBitmap = nextBitmap = null;
            }
        }

        /// <summary>
        /// Sets one of five fixed texts, with a clickable LinkArea of (start, length) over part of
        /// it. For friends and family, (5, 18) starts the link at character 5. When visibility
        /// cannot be changed, every case ends with (0, 0), which leaves no clickable part.
        /// </summary>
        private void UpdateVisibilityLink(bool isPublic, bool isFamily, bool isFriend) {
            if (isPublic) {
                visibilityLink.LinkText = TextCodec.DecodeBase64Unicode("QQBuAHkAbwBuAGUAIABjAGEAbgAgAHMAZQBlACAAdABoAGkAcwAgAHAAaABvAHQAbwA=");
                if (canChangeVisibility) visibilityLink.LinkArea = new LinkArea(0, 6);
            } else if (isFamily && isFriend) {
                visibilityLink.LinkText = TextCodec.DecodeBase64Unicode("TwBuAGwAeQAgAGYAcgBpAGUAbgBkAHMAIABhAG4AZAAgAGYAYQBtAGkAbAB5ACAAYwBhAG4AIABzAGUAZQAgAHQAaABpAHMAIABwAGgAbwB0AG8A");
                if (canChangeVisibility) visibilityLink.LinkArea = new LinkArea(5, 18);
            } else if (isFriend) {
                visibilityLink.LinkText = TextCodec.DecodeBase64Unicode("TwBuAGwAeQAgAGYAcgBpAGUAbgBkAHMAIABjAGEAbgAgAHMAZQBlACAAdABoAGkAcwAgAHAAaABvAHQAbwA=");
                if (canChangeVisibility) visibilityLink.LinkArea = new LinkArea(5, 7);
            } else if (isFamily) {
                visibilityLink.LinkText = TextCodec.DecodeBase64Unicode("TwBuAGwAeQAgAGYAYQBtAGkAbAB5ACAAbQBhAHkAIAB2AGkAZQB3ACAAdABoAGkAcwAgAHAAaABvAHQAbwA=");
                if (canChangeVisibility) visibilityLink.LinkArea = new LinkArea(5, 6);
            } else {
                visibilityLink.LinkText = TextCodec.DecodeBase64Unicode("TwBuAGwAeQAgAHkAbwB1ACAAbQBhAHkAIAB2AGkAZQB3ACAAdABoAGkAcwAgAHAAaABvAHQAbwA=");
                if (canChangeVisibility) visibilityLink.LinkArea = new LinkArea(5, 3);
            }
            if (!canChangeVisibility) {
                visibilityLink.LinkArea = new LinkArea(0, 0);
            }
        }

        private void SetVisibility(PhotoVisibility visibility) {
            UpdateVisibilityLink(visibility.IsPublic, visibility.IsFamily, visibility.IsFriend);
        }

        /// <summary>
        /// Chooses the text from the granularity. Year shows only the year. YearMonth uses a fixed
        /// format with the invariant culture. Anything else uses the short date of the current
        /// culture. The link covers only the appended date, so a four-digit year gives LinkArea(18,
        /// 4).
        /// </summary>
        private void SetTakenDate(DateTime date, Granularity granularity) {
            string text;
            switch (granularity) {
                case Granularity.Year:
                    text = date.Year.ToString();
                    takenLink.LinkText = string.Concat(TextCodec.DecodeBase64Unicode("VABhAGsAZQBuACAAcwBvAG0AZQB0AGkAbQBlACAAaQBuACAA"), text);
                    takenLink.LinkArea = new LinkArea(18, text.Length);
                    return;
                case Granularity.YearMonth:
                    text = date.ToString(TextCodec.DecodeBase64Unicode("TQBNAE0ATQAgAHkAeQB5AHkA"), DateTimeFormatInfo.InvariantInfo);
                    takenLink.LinkText = string.Concat(TextCodec.DecodeBase64Unicode("VABhAGsAZQBuACAAcwBvAG0AZQB0AGkAbQBlACAAaQBuACAA"), text);
                    takenLink.LinkArea = new LinkArea(18, text.Length);
                    return;
                default:
                    text = date.ToShortDateString();
                    takenLink.LinkText = string.Concat(TextCodec.DecodeBase64Unicode("VABhAGsAZQBuACAAbwBuACAA"), text);
                    takenLink.LinkArea = new LinkArea(9, text.Length);
                    return;
            }
        }

        /// <summary>
        /// Both links start their clickable part at character 12, just after their fixed prefixes,
        /// and cover the date or the user name.
        /// </summary>
        private void SetUploadInfo(DateTime posted, string userName) {
            string date = posted.ToShortDateString();
            uploadedLink.LinkText = string.Concat(TextCodec.DecodeBase64Unicode("VQBwAGwAbwBhAGQAZQBkACAAbwBuACAA"), date);
            uploadedLink.LinkArea = new LinkArea(12, date.Length);
            postedByLink.LinkText = string.Concat(TextCodec.DecodeBase64Unicode("VQBwAGwAbwBhAGQAZQBkACAAYgB5ACAA"), userName);
            postedByLink.LinkArea = new LinkArea(12, userName.Length);
        }

        /// <summary>
        /// Neither branch has a clickable part, so the views line always stays plain text.
        /// </summary>
        private void SetViews(int views) {
            if (views > 0) {
                viewsLink.LinkText = string.Format(TextCodec.DecodeBase64Unicode("VgBpAGUAdwBlAGQAIAB7ADAAfQAgAHQAaQBtAGUAKABzACkA"), views.ToString());
                viewsLink.LinkArea = new LinkArea(0, 0);
                return;
            }
            viewsLink.LinkText = TextCodec.DecodeBase64Unicode("TgBlAHYAZQByACAAdgBpAGUAdwBlAGQA");
            viewsLink.LinkArea = new LinkArea(0, 0);
        }

        /// <summary>
        /// The link begins one character past the number and spans 10 characters. For example, 12
        /// comments gives the number text "12" and LinkArea(3, 10). With no comments, a clickable
        /// area appears only when commenting is allowed.
        /// </summary>
        private void SetCommentsCount(int count) {
            if (count > 0) {
                string number = count.ToString();
                commentsLink.LinkText = string.Format(TextCodec.DecodeBase64Unicode("ewAwAH0AIABjAG8AbQBtAGUAbgB0ACgAcwApAA=="), number);
                commentsLink.LinkArea = new LinkArea(number.Length + 1, 10);
                return;
            }
            if (canComment) {
                commentsLink.LinkText = TextCodec.DecodeBase64Unicode("TgBvACAAYwBvAG0AbQBlAG4AdABzAC4AIABBAGQAZAAgAG4AZQB3AC4ALgAuAA==");
                commentsLink.LinkArea = new LinkArea(13, 10);
                return;
            }
            commentsLink.LinkText = TextCodec.DecodeBase64Unicode("TgBvACAAYwBvAG0AbQBlAG4AdABzAA==");
            commentsLink.LinkArea = new LinkArea(0, 0);
        }

        /// <summary>
        /// Same scheme as comments, but with a span of 7. For example, 3 notes gives "3" and
        /// LinkArea(2, 7). With zero notes, the link exists only when canEdit is true.
        /// </summary>
        private void SetNotesCount(int count) {
            if (count > 0) {
                string number = count.ToString();
                notesLink.LinkText = string.Format(TextCodec.DecodeBase64Unicode("ewAwAH0AIABuAG8AdABlACgAcwApAA=="), number);
                notesLink.LinkArea = new LinkArea(number.Length + 1, 7);
                return;
            }
            if (canEdit) {
                notesLink.LinkText = TextCodec.DecodeBase64Unicode("TgBvACAAbgBvAHQAZQBzAC4AIABBAGQAZAAgAG4AZQB3AC4ALgAuAA==");
                notesLink.LinkArea = new LinkArea(10, 10);
                return;
            }
            notesLink.LinkText = TextCodec.DecodeBase64Unicode("TgBvACAAbgBvAHQAZQBzAA==");
            notesLink.LinkArea = new LinkArea(0, 0);
        }

        /// <summary>
        /// Joins the tag names, appending a fixed separator after each one, then cuts the last two
        /// characters that follow the final tag. The link starts at character 10 and covers the
        /// joined list. An empty array leaves text null, which gives a zero-length link.
        /// </summary>
        private void SetTagsList(PhotoTag[] tags) {
            if (tags != null) {
                string text = null;
                foreach (PhotoTag tag in tags) {
                    text = string.Concat(text, tag.Tag, TextCodec.DecodeBase64Unicode("LAAgAA=="));
                }
                if (text != null && text != string.Empty) {
                    text = text.Remove(text.Length - 2, 2);
                }
                tagsLink.LinkText = string.Format(TextCodec.DecodeBase64Unicode("VABhAGcAZwBlAGQAIABhAHMAIAB7ADAAfQA="), text);
                tagsLink.LinkArea = new LinkArea(10, text == null ? 0 : text.Length);
                return;
            }
            if (canEdit) {
                tagsLink.LinkText = TextCodec.DecodeBase64Unicode("TgBvACAAdABhAGcAcwAuACAAQQBkAGQAIABuAGUAdwA=");
                tagsLink.LinkArea = new LinkArea(9, 7);
                return;
            }
            tagsLink.LinkText = TextCodec.DecodeBase64Unicode("TgBvACAAdABhAGcAcwA=");
            tagsLink.LinkArea = new LinkArea(0, 0);
        }

        /// <summary>
        /// The dimensions line has no clickable area. The width and height are the raw values found
        /// in DisplayInfo.
        /// </summary>
        private void SetDimensions(string width, string height) {
            dimensionsLink.LinkText = string.Format(TextCodec.DecodeBase64Unicode("RABpAG0AZQBuAHMAaQBvAG4AcwAgAGEAcgBlACAAewAwAH0AIAB4ACAAewAxAH0A"), width, height);
            dimensionsLink.LinkArea = new LinkArea(0, 0);
        }

        /// <summary>
        /// The link starts at character 11 and covers exactly the camera name. OnCameraLinkClicked
        /// reads that same range back to recover the name.
        /// </summary>
        private void SetCamera(string camera) {
            cameraLink.LinkText = string.Format(TextCodec.DecodeBase64Unicode("VABhAGsAZQBuACAAdwBpAHQAaAAgAHsAMAB9AA=="), camera);
            cameraLink.LinkArea = new LinkArea(11, camera.Length);
        }

        /// <summary>
        /// Link clicks for visibility go to the privacy tab, and clicks for taken or uploaded dates
        /// go to the dates tab.
        /// </summary>
        private void OnVisibilityLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            SelectTab(privacyTab, TextCodec.DecodeBase64Unicode("UAByAGkAdgBhAGMAeQA="));
        }

        private void OnTakenLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            SelectTab(datesTab, TextCodec.DecodeBase64Unicode("RABhAHQAZQBzAA=="));
        }

        private void OnUploadedLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            SelectTab(datesTab, TextCodec.DecodeBase64Unicode("RABhAHQAZQBzAA=="));
        }

        /// <summary>
        /// When the comments list holds only its placeholder label, clicking the link also starts a
        /// new comment at once.
        /// </summary>
        private void OnCommentsLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            SelectTab(commentsTab, TextCodec.DecodeBase64Unicode(""));
            if (commentsList.Controls.Contains(noCommentsLabel)) {
                OnNewCommentClicked(sender, e);
            }
        }

        /// <summary>
        /// Same as comments: an empty notes list starts a new note straight away.
        /// </summary>
        private void OnNotesLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            SelectTab(notesTab, TextCodec.DecodeBase64Unicode(""));
            if (notesList.Controls.Contains(noNotesLabel)) {
                OnNewNoteClicked(sender, e);
            }
        }

        private void OnTagsLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            SelectTab(tagsTab, TextCodec.DecodeBase64Unicode(""));
        }

        /// <summary>
        /// Recovers the camera name from the link's text and area, replaces one fixed literal with
        /// another inside it, and places the result into a fixed URL template that is opened with
        /// OpenUrl.
        /// </summary>
        private void OnCameraLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            string camera = cameraLink.LinkText.Substring(cameraLink.LinkArea.Start, cameraLink.LinkArea.Length);
            camera = camera.Replace(TextCodec.DecodeBase64Unicode("IAA="), TextCodec.DecodeBase64Unicode("KwA="));
            OpenUrl(string.Format(TextCodec.DecodeBase64Unicode("aAB0AHQAcAA6AC8ALwB3AHcAdwAuAGcAbwBvAGcAbABlAC4AYwBvAG0ALwBzAGUAYQByAGMAaAA/AGIAdABuAEkAPQBJACUAMgA3AG0AKwBGAGUAZQBsAGkAbgBnACsATAB1AGMAawB5ACYAYQBzAF8AcQA9AHsAMAB9AA=="), camera));
        }

        /// <summary>
        /// The profile URL is requested from the connector on the UI thread before it is handed to
        /// OpenUrl.
        /// </summary>
        private void OnOwnerLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            FlickrUrl url = connector.Urls_GetUserProfile(photo.Owner.NSID);
            OpenUrl(url.Url);
        }

        private void AddTagControl(TagEditor.TagEditorControl editor) {
            tagsList.Controls.Add(editor);
        }

        /// <summary>
        /// The placeholder is added only to an empty list. Once added, it counts as a control, so
        /// later checks see a list that is not empty until the label is removed. A how-to line is
        /// appended when editing is allowed.
        /// </summary>
        private void UpdateNoNotesLabel() {
            if (notesList.Controls.Count == 0) {
                notesList.Controls.Add(noNotesLabel);
                noNotesLabel.Text = TextCodec.DecodeBase64Unicode("VABoAGkAcwAgAHAAaABvAHQAbwAgAGQAbwBlAHMAbgAnAHQAIABoAGEAdgBlACAAbgBvAHQAZQBzAC4A");
                if (canEdit) {
                    noNotesLabel.Text = noNotesLabel.Text + TextCodec.DecodeBase64Unicode("DQAKAFQAbwAgAGMAcgBlAGEAdABlACAAYQAgAG4AZQB3ACAAbgBvAHQAZQAsACAAYwBsAGkAYwBrACAAbwBuACAAdABoAGUAIAAiAE4AZQB3ACAATgBvAHQAZQAiACAAYgB1AHQAdABvAG4ALgA=");
                }
            }
        }

        /// <summary>
        /// Same rule as the notes label, gated by canComment instead of canEdit.
        /// </summary>
        private void UpdateNoCommentsLabel() {
            if (commentsList.Controls.Count == 0) {
                commentsList.Controls.Add(noCommentsLabel);
                noCommentsLabel.Text = TextCodec.DecodeBase64Unicode("VABoAGkAcwAgAHAAaABvAHQAbwAgAGQAbwBlAHMAbgAnAHQAIABoAGEAdgBlACAAYwBvAG0AbQBlAG4AdABzAC4A");
                if (canComment) {
                    noCommentsLabel.Text = noCommentsLabel.Text + TextCodec.DecodeBase64Unicode("DQAKAFQAbwAgAGMAcgBlAGEAdABlACAAYQAgAG4AZQB3ACAAYwBvAG0AbQBlAG4AdAAsACAAYwBsAGkAYwBrACAAbwBuACAAdABoAGUAIAAiAE4AZQB3ACAAQwBvAG0AbQBlAG4AdAAiACAAYgB1AHQAdABvAG4ALgA=");
                }
            }
        }

        /// <summary>
        /// Same rule for tags, gated by canEdit.
        /// </summary>
        private void UpdateNoTagsLabel() {
            if (tagsList.Controls.Count == 0) {
                tagsList.Controls.Add(noTagsLabel);
                noTagsLabel.Text = TextCodec.DecodeBase64Unicode("VABoAGkAcwAgAHAAaABvAHQAbwAgAGQAbwBlAHMAbgAnAHQAIABoAGEAdgBlACAAdABhAGcAcwAuAA==");
                if (canEdit) {
                    noTagsLabel.Text = noTagsLabel.Text + TextCodec.DecodeBase64Unicode("DQAKAFQAbwAgAGEAZABkACAAbgBlAHcAIAB0AGEAZwBzACwAIABjAGwAaQBjAGsAIABvAG4AIAB0AGgAZQAgACIAQQBkAGQAIABUAGEAZwBzACIAIABiAHUAdAB0AG8AbgAuAA==");
                }
            }
        }

        /// <summary>
        /// The sender is the deleted panel. The count left after removal becomes the new total, so
        /// with 3 panels, deleting one shows 2, and deleting the last one shows the empty text
        /// before the label is added.
        /// </summary>
        private void OnCommentDeleted(object sender, EventArgs e) {
            commentsList.Controls.Remove((PhotoComments.CommentPanel)sender);
            SetCommentsCount(commentsList.Controls.Count);
            UpdateNoCommentsLabel();
        }

        /// <summary>
        /// After the note is removed, the selection region is cleared and redrawn. If notes remain,
        /// the first one is selected.
        /// </summary>
        private void OnNoteDeleted(object sender, EventArgs e) {
            notesList.Controls.Remove((PhotoNotes.PhotoNoteControl)sender);
            SetNotesCount(notesList.Controls.Count);
            pictureBox.Selection = new Region();
            pictureBox.Invalidate();
            UpdateNoNotesLabel();
            SelectFirstNote();
        }

        /// <summary>
        /// Keeps selectedNote and the picture box's SelectedItem in sync, and draws the note's
        /// stored location and size as the selection region.
        /// </summary>
        private void OnNoteSelected(object sender, EventArgs e) {
            selectedNote = pictureBox.SelectedItem = (PhotoNotes.PhotoNoteControl)sender;
            pictureBox.Selection = new Region(new Rectangle(selectedNote.GetNoteLocation(), selectedNote.GetNoteSize()));
        }

        /// <summary>
        /// After the editor is removed, the photo info is fetched again on the UI thread, so the
        /// tags link shows the server's tag list rather than a locally edited one.
        /// </summary>
        private void OnTagDeleted(object sender, EventArgs e) {
            tagsList.Controls.Remove((TagEditor.TagEditorControl)sender);
            ReloadPhotoInfo();
            SetTagsList(photo.TagsCollection.Tags);
            UpdateNoTagsLabel();
        }

        /// <summary>
        /// Removes the placeholder first so the new note is the first real control. The count is
        /// taken from the list, so going from 0 notes to this new one shows 1.
        /// </summary>
        private void OnNewNoteClicked(object sender, EventArgs e) {
            if (notesList.Controls.Contains(noNotesLabel)) {
                notesList.Controls.Remove(noNotesLabel);
            }
            pictureBox.AllowSelection = true;
            PhotoNotes.PhotoNoteControl note = new PhotoNotes.PhotoNoteControl(photo.ID);
            AddNoteControl(note);
            notesList.ScrollControlIntoView(note);
            note.Select();
            SetNotesCount(notesList.Controls.Count);
        }

        /// <summary>
        /// Same flow as a new note: remove the placeholder, add an unsaved panel for this photo,
        /// scroll to it, focus it and recount.
        /// </summary>
        private void OnNewCommentClicked(object sender, EventArgs e) {
            if (commentsList.Controls.Contains(noCommentsLabel)) {
                commentsList.Controls.Remove(noCommentsLabel);
            }
            PhotoComments.CommentPanel comment = new PhotoComments.CommentPanel(photo.ID);
            AddCommentPanel(comment);
            commentsList.ScrollControlIntoView(comment);
            comment.Select();
            SetCommentsCount(commentsList.Controls.Count);
        }

        /// <summary>
        /// The whole text box content goes to Photos_AddTags as one string. Afterwards both the
        /// info links and the tags tab are rebuilt from a fresh fetch. The finally block restores
        /// the cursor even when the call throws, though the exception still propagates.
        /// </summary>
        private void OnAddTagsClicked(object sender, EventArgs e) {
            if (newTagsTextBox.Text == null || newTagsTextBox.Text == string.Empty) {
                ZalbeTia.MsgBox.Show(TextCodec.DecodeBase64Unicode("WQBvAHUAIABtAHUAcwB0ACAAcwBwAGUAYwBpAGYAeQAgAGEAdAAgAGwAZQBhAHMAdAAgAG8AbgBlACAAdABhAGcAIAB0AG8AIABhAGQAZAAuAA=="), TextCodec.DecodeBase64Unicode("QwBhAG4AbgBvAHQAIABhAGQAZAAgAHQAYQBnAHMA"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
                return;
            }
            try {
                tagsTab.Cursor = Cursors.WaitCursor;
                connector.Photos_AddTags(photo.ID, newTagsTextBox.Text);
                ReloadPhotoInfo();
                DisplayTags(photo);
            } finally {
                tagsTab.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Each note control saves itself. The as-cast skips non-note controls, such as the
        /// placeholder label.
        /// </summary>
        private void OnSaveNotesClicked(object sender, EventArgs e) {
            foreach (Control control in notesList.Controls) {
                PhotoNotes.PhotoNoteControl note = control as PhotoNotes.PhotoNoteControl;
                if (note != null) {
                    note.SaveNote();
                }
            }
        }

        /// <summary>
        /// Each note control reverts its own edits. Controls that are not notes are skipped.
        /// </summary>
        private void OnCancelNotesClicked(object sender, EventArgs e) {
            foreach (Control control in notesList.Controls) {
                PhotoNotes.PhotoNoteControl note = control as PhotoNotes.PhotoNoteControl;
                if (note != null) {
                    note.CancelEdit();
                }
            }
        }

        private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
        }

        /// <summary>
        /// Does nothing unless private is now checked. Private forces both permissions to nobody
        /// and disables every wider choice.
        /// </summary>
        private void OnPrivateClicked(object sender, EventArgs e) {
            if (privateRadio.Checked) {
                addMetaNobodyRadio.Checked = commentNobodyRadio.Checked = true;
                commentFriendsFamilyRadio.Enabled = commentContactsRadio.Enabled = commentEverybodyRadio.Enabled = false;
                addMetaFriendsFamilyRadio.Enabled = addMetaContactsRadio.Enabled = addMetaEverybodyRadio.Enabled = false;
            }
        }

        private void OnFamilyClicked(object sender, EventArgs e) {
            RestrictPermissions(familyRadio);
        }

        private void OnFriendsClicked(object sender, EventArgs e) {
            RestrictPermissions(friendsRadio);
        }

        private void OnFriendsFamilyClicked(object sender, EventArgs e) {
            RestrictPermissions(friendsFamilyRadio);
        }

        /// <summary>
        /// Public re-enables every comment and add-meta choice that the private and restricted
        /// settings had disabled.
        /// </summary>
        private void OnPublicClicked(object sender, EventArgs e) {
            if (publicRadio.Checked) {
                commentFriendsFamilyRadio.Enabled = commentContactsRadio.Enabled = commentEverybodyRadio.Enabled = true;
                addMetaFriendsFamilyRadio.Enabled = addMetaContactsRadio.Enabled = addMetaEverybodyRadio.Enabled = true;
            }
        }

        /// <summary>
        /// For the family and friend visibilities, only nobody and friends-and-family stay
        /// selectable. For example, comment set to everybody with family chosen becomes
        /// friends-and-family, and the same applies to add-meta.
        /// </summary>
        private void RestrictPermissions(ZalbeTia.RadioButton radio) {
            if (radio.Checked) {
                commentFriendsFamilyRadio.Enabled = addMetaFriendsFamilyRadio.Enabled = true;
                commentContactsRadio.Enabled = commentEverybodyRadio.Enabled = false;
                addMetaContactsRadio.Enabled = addMetaEverybodyRadio.Enabled = false;
                if (commentContactsRadio.Checked || commentEverybodyRadio.Checked) {
                    commentFriendsFamilyRadio.Checked = true;
                }
                if (addMetaContactsRadio.Checked || addMetaEverybodyRadio.Checked) {
                    addMetaFriendsFamilyRadio.Checked = true;
                }
            }
        }

        /// <summary>
        /// ShowStatus is called with the neighbour's ID. DisplayContext disables these buttons when
        /// that neighbour's bitmap is null.
        /// </summary>
        private void OnPreviousPhotoClicked(object sender, EventArgs e) {
            ShowStatus(context.PrevPhoto.ID);
        }

        private void OnNextPhotoClicked(object sender, EventArgs e) {
            ShowStatus(context.NextPhoto.ID);
        }

        /// <summary>
        /// Only the first selection rectangle is applied to the selected editable note. The float
        /// values are truncated by the int cast, so an X of 10.7 becomes 10.
        /// </summary>
        private void OnApplyNoteSelection(object sender, EventArgs e) {
            if (selectedNote != null && selectedNote.GetCanEdit()) {
                RectangleF[] rectangles = pictureBox.SelectionRectangles;
                if (rectangles.Length > 0) {
                    RectangleF rectangle = rectangles[0];
                    Point location = new Point((int)rectangle.Location.X, (int)rectangle.Location.Y);
                    Size size = new Size((int)rectangle.Size.Width, (int)rectangle.Size.Height);
                    selectedNote.SetNoteLocation(location);
                    selectedNote.SetNoteSize(size);
                }
            }
        }

        /// <summary>
        /// Follows the picture box's selected item. A note gets its rectangle drawn, and no item
        /// empties the current region.
        /// </summary>
        private void OnPictureSelectionChanged(object sender, EventArgs e) {
            selectedNote = pictureBox.SelectedItem;
            if (selectedNote != null) {
                pictureBox.Selection = new Region(new Rectangle(selectedNote.GetNoteLocation(), selectedNote.GetNoteSize()));
                return;
            }
            pictureBox.Selection.MakeEmpty();
        }

        private void OnTitleMouseClick(object sender, MouseEventArgs e) {
            SelectTab(metaTab, TextCodec.DecodeBase64Unicode("TQBlAHQAYQA="));
        }

        private void OnDescriptionMouseClick(object sender, MouseEventArgs e) {
            SelectTab(metaTab, TextCodec.DecodeBase64Unicode("TQBlAHQAYQA="));
        }

        /// <summary>
        /// Rebuilds the date links from the dates panel after an edit. Its MinDate serves as the
        /// upload date.
        /// </summary>
        private void OnDatesChanged(object sender, EventArgs e) {
            SetTakenDate(datesPanel.ExactDate(), datesPanel.Granularity());
            SetUploadInfo(datesPanel.MinDate(), photo.Owner.UserName);
        }

        /// <summary>
        /// Fetches the photo again by ID on the calling thread and redraws the info links. The wait
        /// cursor shows for the length of the call.
        /// </summary>
        private void ReloadPhotoInfo() {
            detailsPanel.Cursor = Cursors.WaitCursor;
            photo = connector.Photos_GetInfo(photo.ID);
            DisplayInfo();
            detailsPanel.Cursor = Cursors.Default;
        }

        /// <summary>
        /// The URL is handed to the operating system through Process.Start. If that fails, the
        /// exception message is shown in a dialog, and the cursor is reset in either case.
        /// </summary>
        private void OpenUrl(string url) {
            try {
                Cursor = Cursors.WaitCursor;
                Process.Start(new ProcessStartInfo(url));
            } catch (Exception ex) {
                ZalbeTia.MsgBox.Show(string.Format(TextCodec.DecodeBase64Unicode("VABoAGUAcgBlACAAdwBhAHMAIABhACAAcAByAG8AYgBsAGUAbQAgAG8AcABlAG4AZQBpAG4AZwAgAHkAbwB1AHIAIABkAGUAZgBhAHUAbAB0ACAAdwBlAGIAIABiAHIAbwB3AHMAZQByAC4ACgAKAEUAcgByAG8AcgA6ACAAewAwAH0A"), ex.Message), TextCodec.DecodeBase64Unicode("RQByAHIAbwByACAAbwBwAGUAbgBpAG4AZwAgAHcAZQBiACAAYgByAG8AdwBzAGUAcgA="), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
            } finally {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The sender is the downloader. DisplayPhoto re-posts itself to the UI thread if this
        /// event fires on another thread.
        /// </summary>
        private void OnPhotoDownloaded(object sender, FlickrPhotoEventArgs e) {
            FlickrPhotoDownloader downloader = sender as FlickrPhotoDownloader;
            photoBitmap = downloader.DownloadedPhoto;
            DisplayPhoto();
        }

        /// <summary>
        /// Runs on the worker queue. It fetches the comment list over the network and leaves
        /// marshalling to DisplayComments.
        /// </summary>
        private void LoadComments(QueuedThreadState state) {
            comments = connector.Photos_Comments_GetList(photo.ID);
            DisplayComments();
        }

        /// <summary>
        /// Worker-queue step: load the neighbour data, then hand the display off to the UI thread.
        /// </summary>
        private void LoadContextThread(QueuedThreadState state) {
            LoadContext();
            DisplayContext();
        }

        private void OnTagsListMouseClick(object sender, MouseEventArgs e) {
            SelectTab(tagsTab, TextCodec.DecodeBase64Unicode(""));
        }

        private void OnCommentsListMouseClick(object sender, MouseEventArgs e) {
            SelectTab(commentsTab, TextCodec.DecodeBase64Unicode(""));
        }

        /// <summary>
        /// These mouse handlers switch tabs only for the left button.
        /// </summary>
        private void OnNotesLinkMouseClick(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                SelectTab(notesTab, TextCodec.DecodeBase64Unicode(""));
            }
        }

        private void OnDatesLinkMouseClick(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                SelectTab(datesTab, TextCodec.DecodeBase64Unicode("RABhAHQAZQBzAA=="));
            }
        }

        private void OnVisibilityLinkMouseClick(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                SelectTab(privacyTab, TextCodec.DecodeBase64Unicode("UAByAGkAdgBhAGMAeQA="));
            }
        }

        private void OnMetaLinkMouseClick(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                SelectTab(metaTab, TextCodec.DecodeBase64Unicode("TQBlAHQAYQA="));
            }
        }

        /// <summary>
        /// Switching tabsHost.SelectedPanel is the only effect, so the caption argument does not
        /// change what is shown.
        /// </summary>
        private void SelectTab(ZalbeTia.HostedPanel panel, string caption) {
            tabsHost.SelectedPanel = panel;
        }

        /// <summary>
        /// Note regions are drawn and selectable only on the notes tab. Any other tab clears the
        /// selection and turns off both drawing and selection.
        /// </summary>
        private void OnSelectedTabChanged(object sender, ZalbeTia.PanelsHost.HostedPanelEventArgs e) {
            if (e.SelectedPanel == notesTab) {
                pictureBox.AllowSelection = true;
                pictureBox.DrawSelection = true;
                SelectFirstNote();
                return;
            }
            selectedNote = pictureBox.SelectedItem = null;
            pictureBox.DrawSelection = false;
            pictureBox.Selection = new Region();
            pictureBox.AllowSelection = false;
        }

        /// <summary>
        /// The placeholder label's presence marks an empty list, so selection is turned off.
        /// Otherwise the first control is a note, and its rectangle becomes the selection.
        /// </summary>
        private void SelectFirstNote() {
            if (notesList.Controls.Contains(noNotesLabel)) {
                pictureBox.AllowSelection = false;
                return;
            }
            selectedNote = notesList.Controls[0] as PhotoNotes.PhotoNoteControl;
            pictureBox.Selection = new Region(new Rectangle(selectedNote.GetNoteLocation(), selectedNote.GetNoteSize()));
            pictureBox.SelectedItem = selectedNote;
        }

        private void OnFavoriteButtonClick(object sender, EventArgs e) {
            ToggleFavorite();
        }

        /// <summary>
        /// An IsFavorite of 0 adds the photo without asking. Any other value asks first, with No as
        /// the default button, before removing it.
        /// </summary>
        private void ToggleFavorite() {
            if (photo.IsFavorite == 0) {
                try {
                    connector.Favorites_Add(photo.ID);
                    favoriteButton.Image = Dranefen.Flickr.Properties.Resources.ResourceBitmap15();
                    favoriteButton.Text = TextCodec.DecodeBase64Unicode("UgBlAG0AbwB2AGUA");
                    favoriteMenuItem.Text = TextCodec.DecodeBase64Unicode("UgBlAG0AbwB2AGUAIABmAHIAbwBtACAARgBhAHYAbwByAGkAdABlAHMA");
                    toolTip.SetToolTipText(favoriteButton, TextCodec.DecodeBase64Unicode("UgBlAG0AbwB2AGUAIABmAHIAbwBtACAARgBhAHYAbwByAGkAdABlAHMA"));
                    favoriteMenuItem.Image = Dranefen.Flickr.Properties.Resources.ResourceBitmap15();
                    // The flag and the button visuals change only after the server call returns,
                    // because a FlickrException jumps straight to the catch.
                    photo.IsFavorite = 1;
                    ZalbeTia.MsgBox.Show(TextCodec.DecodeBase64Unicode("UABoAG8AdABvACAAaABhAHMAIABiAGUAZQBuACAAYQBkAGQAZQBkACAAdABvACAAeQBvAHUAcgAgAGYAYQB2AG8AcgBpAHQAZQBzAA=="), TextCodec.DecodeBase64Unicode("RgBhAHYAbwByAGkAdABlAHMA"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, this);
                } catch (FlickrException ex) {
                    ZalbeTia.MsgBox.Show(string.Format(TextCodec.DecodeBase64Unicode("QwBhAG4AbgBvAHQAIABhAGQAZAAgAHQAaABpAHMAIABwAGgAbwB0AG8AIAB0AG8AIAB5AG8AdQByACAAZgBhAHYAbwByAGkAdABlAHMAIABsAGkAcwB0AC4ACgAKAFIAZQBhAHMAbwBuADoAIAB7ADAAfQA="), ex.Error), TextCodec.DecodeBase64Unicode("QwBhAG4AbgBvAHQAIABhAGQAZAAgAHQAbwAgAHkAbwB1AHIAIABmAGEAdgBvAHIAaQB0AGUAcwA="), MessageBoxButtons.OK, MessageBoxIcon.Hand, this);
                }
                return;
            }
            ZalbeTia.DialogResultType result = ZalbeTia.MsgBox.Show(TextCodec.DecodeBase64Unicode("UgBlAG0AbwB2AGUAIAB0AGgAZQAgAHAAaABvAHQAbwAgAGYAcgBvAG0AIAB5AG8AdQByACAAZgBhAHYAbwByAGkAdABlAHMAPwA="), TextCodec.DecodeBase64Unicode("UgBlAG0AbwB2AGUAIABmAHIAbwBtACAARgBhAHYAbwByAGkAdABlAHMA"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, this);
            if (result == ZalbeTia.DialogResultType.Yes) {
                try {
                    connector.Favorites_Remove(photo.ID);
                    photo.IsFavorite = 0;
                    favoriteButton.Image = Dranefen.Flickr.Properties.Resources.ResourceBitmap14();
                    favoriteButton.Text = TextCodec.DecodeBase64Unicode("QQBkAGQA");
                    favoriteMenuItem.Text = TextCodec.DecodeBase64Unicode("QQBkAGQAIAB0AG8AIABGAGEAdgBvAHIAaQB0AGUAcwA=");
                    toolTip.SetToolTipText(favoriteButton, TextCodec.DecodeBase64Unicode("QQBkAGQAIAB0AG8AIABGAGEAdgBvAHIAaQB0AGUAcwA="));
                    favoriteMenuItem.Image = Dranefen.Flickr.Properties.Resources.ResourceBitmap14();
                    ZalbeTia.MsgBox.Show(TextCodec.DecodeBase64Unicode("UABoAG8AdABvACAAaABhAHMAIABiAGUAZQBuACAAcgBlAG0AbwB2AGUAZAAgAGYAcgBvAG0AIAB5AG8AdQByACAAZgBhAHYAbwByAGkAdABlAHMAIABsAGkAcwB0AC4A"), TextCodec.DecodeBase64Unicode("RgBhAHYAbwByAGkAdABlAHMA"), MessageBoxButtons.OK, MessageBoxIcon.Information, this);
                } catch (FlickrException ex) {
                    ZalbeTia.MsgBox.Show(string.Format(TextCodec.DecodeBase64Unicode("QwBhAG4AbgBvAHQAIAByAGUAbQBvAHYAZQAgAHQAaABpAHMAIABwAGgAbwB0AG8AIABmAHIAbwBtACAAeQBvAHUAcgAgAGYAYQB2AG8AcgBpAHQAZQBzACAAbABpAHMAdAAuAAoACgBSAGUAYQBzAG8AbgA6ACAAewAwAH0A"), ex.Error), TextCodec.DecodeBase64Unicode("QwBhAG4AbgBvAHQAIAByAGUAbQBvAHYAZQAgAGYAcgBvAG0AIAB5AG8AdQByACAAZgBhAHYAbwByAGkAdABlAHMA"), MessageBoxButtons.OK, MessageBoxIcon.Hand, this);
                }
            }
        }

        /// <summary>
        /// Another way in to ShowStatus for the same photo ID.
        /// </summary>
        public void ShowMessage(string photoId) {
            ShowStatus(photoId);
        }

        public void ClearState() {
        }

        /// <summary>
        /// Maps the radios to the flags for Photos_SetPerms. Private leaves all three flags at 0,
        /// and friends-and-family sets both family and friend, for example (0, 1, 1). Permissions
        /// default to Nobody when no wider radio is checked. The visibility link is redrawn from
        /// the values just sent.
        /// </summary>
        private void OnSavePermissionsClicked(object sender, EventArgs e) {
            try {
                privacyTab.Cursor = Cursors.WaitCursor;
                int isPublic = 0;
                int isFriend = 0;
                int isFamily = 0;
                PermissionGroups permComment = PermissionGroups.Nobody;
                PermissionGroups permAddMeta = PermissionGroups.Nobody;
                if (familyRadio.Checked) {
                    isFamily = 1;
                } else if (friendsRadio.Checked) {
                    isFriend = 1;
                } else if (friendsFamilyRadio.Checked) {
                    isFamily = 1;
                    isFriend = 1;
                } else if (publicRadio.Checked) {
                    isPublic = 1;
                }
                if (commentFriendsFamilyRadio.Checked) {
                    permComment = PermissionGroups.FriendsAndFamily;
                } else if (commentContactsRadio.Checked) {
                    permComment = PermissionGroups.Contacts;
                } else if (commentEverybodyRadio.Checked) {
                    permComment = PermissionGroups.Everybody;
                }
                if (addMetaFriendsFamilyRadio.Checked) {
                    permAddMeta = PermissionGroups.FriendsAndFamily;
                } else if (addMetaContactsRadio.Checked) {
                    permAddMeta = PermissionGroups.Contacts;
                } else if (addMetaEverybodyRadio.Checked) {
                    permAddMeta = PermissionGroups.Everybody;
                }
                connector.Photos_SetPerms(photo.ID, isPublic, isFriend, isFamily, permComment, permAddMeta);
                UpdateVisibilityLink(isPublic == 1, isFamily == 1, isFriend == 1);
            } finally {
                privacyTab.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Uses the tags collection's string form with the all-tags mode. When that string is null,
        /// it searches by title with the any-tag mode instead.
        /// </summary>
        private void OnSearchSimilarClicked(object sender, EventArgs e) {
            FullPhotoDetails details = photo;
            string tags = details.TagsCollection.ToString();
            TagModes mode = TagModes.AllTags;
            string text = string.Empty;
            if (tags == null) {
                text = details.Title;
                mode = TagModes.AnyTag;
            }
            // Positional search arguments: free text, an empty string, tags, mode, then four
            // DateTime.MinValue entries.
            parentPanel.Search(new object[] {
                text,
                string.Empty,
                tags,
                mode,
                DateTime.MinValue,
                DateTime.MinValue,
                DateTime.MinValue,
                DateTime.MinValue });
        }

        /// <summary>
        /// Deletes only after a Yes answer; the dialog defaults to No. Any exception is reported in
        /// a dialog rather than propagated, and the cursor is reset in finally.
        /// </summary>
        private void OnDeleteClicked(object sender, EventArgs e) {
            ZalbeTia.DialogResultType result = ZalbeTia.MsgBox.Show(TextCodec.DecodeBase64Unicode("QQByAGUAIAB5AG8AdQAgAHMAdQByAGUAIAB5AG8AdQAgAHcAYQBuAHQAIAB0AG8AIABkAGUAbABlAHQAZQAgAHQAaABpAHMAIABwAGgAbwB0AG8APwA="), TextCodec.DecodeBase64Unicode("RABlAGwAZQB0AGUAIABQAGgAbwB0AG8A"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2, this);
            if (result != ZalbeTia.DialogResultType.Yes) {
                return;
            }
            Cursor = Cursors.WaitCursor;
            try {
                connector.Photos_Delete(photo.ID);
                ZalbeTia.MsgBox.Show(TextCodec.DecodeBase64Unicode("UABoAG8AdABvACAAaABhAHMAIABiAGUAZQBuACAAcwB1AGMAYwBlAHMAcwBmAHUAbABsAHkAIABkAGUAbABlAHQAZQBkAC4A"), TextCodec.DecodeBase64Unicode("UABoAG8AdABvACAARABlAGwAZQB0AGUAZAA="), MessageBoxButtons.OK, MessageBoxIcon.Information, this);
                // Only after a successful delete does the parent remove this photo's details view.
                parentPanel.RemoveImageDetails(photo.ID);
            } catch (Exception ex) {
                ZalbeTia.MsgBox.Show(string.Format(TextCodec.DecodeBase64Unicode("VQBuAGEAYgBsAGUAIAB0AG8AIABkAGUAbABlAHQAZQAgAHAAaABvAHQAbwAuAAoACgBFAHIAcgBvAHIAOgAgAHsAMAB9AA=="), ex.Message), TextCodec.DecodeBase64Unicode("QwBhAG4AbgBvAHQAIABEAGUAbABlAHQAZQAgAFAAaABvAHQAbwA="), MessageBoxButtons.OK, MessageBoxIcon.Hand, this);
            } finally {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Asks the parent to remove the details view for the current photo ID.
        /// </summary>
        private void OnCloseClicked(object sender, EventArgs e) {
            parentPanel.RemoveImageDetails(photo.ID);
        }

        private void OnFavoriteMenuClicked(object sender, EventArgs e) {
            ToggleFavorite();
        }

        /// <summary>
        /// Hands the photo's owner to the parent panel, which lists that owner's photos.
        /// </summary>
        private void OnOwnerPhotosClicked(object sender, EventArgs e) {
            parentPanel.GetOwnerPhotos(photo.Owner);
        }

        /// <summary>
        /// Opens a modal form for the owner's NSID, owned by this panel.
        /// </summary>
        private void OnUserPhotosClicked(object sender, EventArgs e) {
            PhotoBrowser.UserPhotosForm form = new PhotoBrowser.UserPhotosForm(photo.Owner.NSID);
            form.ShowDialog(this);
        }

        private void OnPrintMenuClicked(object sender, EventArgs e) {
            PrintPhoto();
        }

        /// <summary>
        /// Prints the downloaded bitmap, with the photo title passed along to the dialog.
        /// </summary>
        private void PrintPhoto() {
            Dranefen.General.MainApplication.ShowPrintDialog(photoBitmap, photo.Title, this);
        }

        /// <summary>
        /// Two fixed entries select a fit mode, and any other text is parsed as a zoom value. The
        /// guard is set around the change so the Zoom and resize handlers do not rewrite the text
        /// while the user is typing it.
        /// </summary>
        private void OnZoomTextChanged(object sender, EventArgs e) {
            if (updatingZoom) {
                return;
            }
            updatingZoom = true;
            string text = zoomComboBox.Text;
            if (text != null && text == TextCodec.DecodeBase64Unicode("RgBpAHQA")) {
                pictureBox.Fit(ZalbeTia.AdvancedPictureBox.FitTypes.BestFit);
            } else if (text != null && text == TextCodec.DecodeBase64Unicode("UwBoAHIAaQBuAGsA")) {
                pictureBox.Fit(ZalbeTia.AdvancedPictureBox.FitTypes.ShrinkToFit);
            } else {
                SetZoom(zoomComboBox.Text);
            }
            updatingZoom = false;
        }

        /// <summary>
        /// A fixed marker is stripped before parsing, and the result is treated as a percentage.
        /// For example, text that parses to 150 gives Zoom 1.5.
        /// </summary>
        private void SetZoom(string text) {
            float zoom = 1f;
            float.TryParse(text.Replace(TextCodec.DecodeBase64Unicode("JQA="), string.Empty), out zoom);
            pictureBox.Zoom = zoom / 100f;
        }

        /// <summary>
        /// Writes the zoom back as a truncated percentage. A Zoom of 0.755 gives 75.5, which the
        /// cast turns into 75.
        /// </summary>
        private void UpdateZoomText() {
            zoomComboBox.Text = string.Format(TextCodec.DecodeBase64Unicode("ewAwAH0AJQA="), ((int)(pictureBox.Zoom * 100f)).ToString());
        }

        /// <summary>
        /// Zoom changes made by the picture box itself, not through the combo box, update the shown
        /// percentage.
        /// </summary>
        private void OnZoomChanged(object sender, EventArgs e) {
            if (!updatingZoom) {
                UpdateZoomText();
            }
        }

        /// <summary>
        /// Resizing can refit the image and change its zoom, so the text is refreshed unless a zoom
        /// change is already in progress.
        /// </summary>
        private void OnPictureResized(object sender, EventArgs e) {
            if (!updatingZoom) {
                UpdateZoomText();
            }
        }

        private void OnPrintClicked(object sender, EventArgs e) {
            PrintPhoto();
        }
    }
}
