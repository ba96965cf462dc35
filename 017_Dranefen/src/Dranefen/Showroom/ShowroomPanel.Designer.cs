using System;
using System.Windows.Forms;
using ZalbeTia;
using ZalbeTia.Controls;
using App.Showroom;
using SearchPanel;

namespace Dranefen.Showroom
{
    public partial class ShowroomPanel
    {
        private ZalbeTia.Button btnBrowseFolder;

        private ZalbeTia.Button btnStartBatch;

        private System.Windows.Forms.Panel pnlBatchButtons;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tipToolActions = new ZalbeTia.Components.ToolTip();
            this.tabbedHost = new TabbedPanelsHost();
            this.localFoldersPanel = new HostedPanel();
            this.browserBatchPanel = new HostedPanel();
            this.batchProcessorPanel = new HostedPanel();
            this.localFoldersPanelContent = new SimplePanel();
            this.tvLocalBrowser = new FolderTreeView();
            this.pnlLocalButtons = new System.Windows.Forms.Panel();
            this.btnFoldersExpand = new IconButton();
            this.btnFoldersCollapse = new IconButton();
            this.chkFolderShowOnlyFolderWithImages = new ZalbeTia.CheckBox();
            this.trkFoldersRowHeight = new HorizontalTrackBar();
            this.albumsPanelContent = new SimplePanel();
            this.lstAlbums = new AlbumsShowroom();
            this.headerFiles = new Header();
            this.pnlBrowserFile = new System.Windows.Forms.Panel();
            this.radBrowserFile = new ZalbeTia.RadioButton();
            this.radBrowserFolder = new ZalbeTia.RadioButton();
            this.radBrowserAlbumSelected = new ZalbeTia.RadioButton();
            this.radBrowserAlbumCurrent = new ZalbeTia.RadioButton();
            this.pnlBrowserAlbum = new System.Windows.Forms.Panel();
            this.radBrowserSelectedFolders = new ZalbeTia.RadioButton();
            this.radBrowserContent = new ZalbeTia.RadioButton();
            this.pnlLocalBrowserRecursive = new System.Windows.Forms.Panel();
            this.txtLocalBrowserDirectoryPath = new TextBox();
            this.btnBrowseFolder = new ZalbeTia.Button();
            this.chkRecursiveSearch = new ZalbeTia.CheckBox();
            this.pnlBatchButtons = new System.Windows.Forms.Panel();
            this.btnAddFiles = new ZalbeTia.Button();
            this.btnStartBatch = new ZalbeTia.Button();
            this.imageSource = new ImageSource();
            this.ctrlHider = new ControlHider();
            this.showroomEnviroment = new ShowroomEnviroment();
            this.mnuBatch = new ContextMenuStrip(this.components);
            this.mnuBatchRemoveFolders = new ToolStripMenuItem();
            this.mnuBatchDeleteFolders = new ToolStripMenuItem();
            this.mnuBatchDeleteFiles = new ToolStripMenuItem();
            this.mnuBatchSep2 = new ToolStripSeparator();
            this.mnuLocalNew = new ToolStripMenuItem();
            this.mnuBatchSelect = new ToolStripMenuItem();
            this.mnuLocalDelete = new ToolStripMenuItem();
            this.mnuBatchUnselect = new ToolStripMenuItem();
            this.mnuLocalSep1 = new ToolStripSeparator();
            this.mnuLocalRefreshSubtree = new ToolStripMenuItem();
            this.mnuBatchReports = new ToolStripMenuItem();
            this.mnuLocalCollapseAll = new ToolStripMenuItem();
            this.mnuLocal = new ContextMenuStrip(this.components);
            this.mnuLocalProperties = new ToolStripMenuItem();
            this.mnuLocalAddSubdirectoriesRecursive = new ToolStripMenuItem();
            this.mnuLocalAddMixSubdirectoriesRecursive = new ToolStripMenuItem();
            this.mnuLocalSep2 = new ToolStripSeparator();
            this.mnuLocalReports = new ToolStripMenuItem();
            this.tabbedHost.BeginInit();
            this.tabbedHost.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvLocalBrowser: the picture folders; its menu acts on the selected folders
            // 
            this.tvLocalBrowser.ContextMenuStrip = this.mnuBatch;
            this.tvLocalBrowser.Dock = DockStyle.Fill;
            this.tvLocalBrowser.Name = "tvLocalBrowser";
            this.tvLocalBrowser.NodeMouseDoubleClick += new GraphicTreeNodeMouseClickEventHandler(this.OnFolderNodeMouseClick);
            this.tvLocalBrowser.ContextMenuStripShow += new GraphicTreeViewCancelEventHandler(this.OnFolderContextMenuOpening);
            // 
            // btnFoldersExpand, btnFoldersCollapse
            // 
            this.btnFoldersExpand.Location = new System.Drawing.Point(2, 3);
            this.btnFoldersExpand.Name = "btnFoldersExpand";
            this.btnFoldersExpand.Size = new System.Drawing.Size(22, 22);
            this.btnFoldersExpand.Text = "+";
            this.tipToolActions.SetToolTipText(this.btnFoldersExpand, "Expand all folders");
            this.btnFoldersExpand.Click += new EventHandler(this.OnFoldersExpandClick);
            this.btnFoldersCollapse.Location = new System.Drawing.Point(26, 3);
            this.btnFoldersCollapse.Name = "btnFoldersCollapse";
            this.btnFoldersCollapse.Size = new System.Drawing.Size(22, 22);
            this.btnFoldersCollapse.Text = "-";
            this.tipToolActions.SetToolTipText(this.btnFoldersCollapse, "Collapse all folders");
            this.btnFoldersCollapse.Click += new EventHandler(this.OnFoldersCollapseClick);
            // 
            // chkFolderShowOnlyFolderWithImages: checked shows all the folders
            // 
            this.chkFolderShowOnlyFolderWithImages.Location = new System.Drawing.Point(52, 5);
            this.chkFolderShowOnlyFolderWithImages.Name = "chkFolderShowOnlyFolderWithImages";
            this.chkFolderShowOnlyFolderWithImages.Size = new System.Drawing.Size(110, 18);
            this.chkFolderShowOnlyFolderWithImages.Text = "All folders";
            this.tipToolActions.SetToolTipText(this.chkFolderShowOnlyFolderWithImages, "Show the folders without images too");
            this.chkFolderShowOnlyFolderWithImages.CheckedChanged += new ZalbeTia.CheckBox.CheckedChangedHandler(this.OnShowOnlyFoldersWithImagesChanged);
            // 
            // trkFoldersRowHeight
            // 
            this.trkFoldersRowHeight.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.trkFoldersRowHeight.Location = new System.Drawing.Point(166, 5);
            this.trkFoldersRowHeight.Maximum = 48;
            this.trkFoldersRowHeight.Minimum = 16;
            this.trkFoldersRowHeight.Name = "trkFoldersRowHeight";
            this.trkFoldersRowHeight.Size = new System.Drawing.Size(72, 18);
            this.trkFoldersRowHeight.Value = 20;
            this.tipToolActions.SetToolTipText(this.trkFoldersRowHeight, "Rows height");
            this.trkFoldersRowHeight.ValueChanged += new TrackBarBase.ValueChangedHandler(this.OnFoldersRowHeightChanged);
            // 
            // pnlLocalButtons
            // 
            this.pnlLocalButtons.Controls.Add(this.btnFoldersExpand);
            this.pnlLocalButtons.Controls.Add(this.btnFoldersCollapse);
            this.pnlLocalButtons.Controls.Add(this.chkFolderShowOnlyFolderWithImages);
            this.pnlLocalButtons.Controls.Add(this.trkFoldersRowHeight);
            this.pnlLocalButtons.Dock = DockStyle.Bottom;
            this.pnlLocalButtons.Height = 28;
            this.pnlLocalButtons.Name = "pnlLocalButtons";
            // 
            // localFoldersPanelContent
            // 
            this.localFoldersPanelContent.Controls.Add(this.tvLocalBrowser);
            this.localFoldersPanelContent.Controls.Add(this.pnlLocalButtons);
            this.localFoldersPanelContent.Dock = DockStyle.Fill;
            this.localFoldersPanelContent.Name = "localFoldersPanelContent";
            // 
            // localFoldersPanel
            // 
            this.localFoldersPanel.Controls.Add(this.localFoldersPanelContent);
            this.localFoldersPanel.Name = "localFoldersPanel";
            this.localFoldersPanel.Text = "Folders";
            // 
            // lstAlbums
            // 
            this.lstAlbums.Dock = DockStyle.Fill;
            this.lstAlbums.Name = "lstAlbums";
            this.lstAlbums.SetImageContextMenu(this.mnuLocal);
            this.lstAlbums.AlbumClicked += new AlbumEvents.AlbumEventHandler(this.OnAlbumSelected);
            this.lstAlbums.AlbumDoubleClicked += new AlbumEvents.AlbumEventHandler(this.OnAlbumDoubleClick);
            this.lstAlbums.AlbumContextMenuRequested += new AlbumEvents.AlbumEventHandler(this.OnAlbumContextMenuOpening);
            // 
            // albumsPanelContent
            // 
            this.albumsPanelContent.Controls.Add(this.lstAlbums);
            this.albumsPanelContent.Dock = DockStyle.Fill;
            this.albumsPanelContent.Name = "albumsPanelContent";
            // 
            // browserBatchPanel
            // 
            this.browserBatchPanel.Controls.Add(this.albumsPanelContent);
            this.browserBatchPanel.Name = "browserBatchPanel";
            this.browserBatchPanel.Text = "Albums";
            // 
            // headerFiles
            // 
            this.headerFiles.Dock = DockStyle.Top;
            this.headerFiles.Height = 20;
            this.headerFiles.Name = "headerFiles";
            this.headerFiles.Text = "Search in";
            // 
            // pnlBrowserFile: where the files come from
            // 
            this.radBrowserFile.Checked = true;
            this.radBrowserFile.Location = new System.Drawing.Point(4, 2);
            this.radBrowserFile.Name = "radBrowserFile";
            this.radBrowserFile.Size = new System.Drawing.Size(220, 18);
            this.radBrowserFile.Text = "A folder";
            this.radBrowserFile.CheckedChanged += new ZalbeTia.CheckBox.CheckedChangedHandler(this.OnBrowserFileCheckedChanged);
            this.radBrowserFolder.Location = new System.Drawing.Point(4, 20);
            this.radBrowserFolder.Name = "radBrowserFolder";
            this.radBrowserFolder.Size = new System.Drawing.Size(220, 18);
            this.radBrowserFolder.Text = "Folders selected in the tree";
            this.radBrowserFolder.CheckedChanged += new ZalbeTia.CheckBox.CheckedChangedHandler(this.OnBrowserFolderCheckedChanged);
            this.radBrowserAlbumSelected.Location = new System.Drawing.Point(4, 38);
            this.radBrowserAlbumSelected.Name = "radBrowserAlbumSelected";
            this.radBrowserAlbumSelected.Size = new System.Drawing.Size(220, 18);
            this.radBrowserAlbumSelected.Text = "The albums";
            this.radBrowserAlbumCurrent.Location = new System.Drawing.Point(4, 56);
            this.radBrowserAlbumCurrent.Name = "radBrowserAlbumCurrent";
            this.radBrowserAlbumCurrent.Size = new System.Drawing.Size(220, 18);
            this.radBrowserAlbumCurrent.Text = "The showroom's boards";
            this.pnlBrowserFile.Controls.Add(this.radBrowserFile);
            this.pnlBrowserFile.Controls.Add(this.radBrowserFolder);
            this.pnlBrowserFile.Controls.Add(this.radBrowserAlbumSelected);
            this.pnlBrowserFile.Controls.Add(this.radBrowserAlbumCurrent);
            this.pnlBrowserFile.Dock = DockStyle.Top;
            this.pnlBrowserFile.Height = 76;
            this.pnlBrowserFile.Name = "pnlBrowserFile";
            // 
            // pnlBrowserAlbum: which files of the selected folders
            // 
            this.radBrowserContent.Checked = true;
            this.radBrowserContent.Location = new System.Drawing.Point(20, 2);
            this.radBrowserContent.Name = "radBrowserContent";
            this.radBrowserContent.Size = new System.Drawing.Size(200, 18);
            this.radBrowserContent.Text = "Their images";
            this.radBrowserSelectedFolders.Location = new System.Drawing.Point(20, 20);
            this.radBrowserSelectedFolders.Name = "radBrowserSelectedFolders";
            this.radBrowserSelectedFolders.Size = new System.Drawing.Size(200, 18);
            this.radBrowserSelectedFolders.Text = "All the tree's images";
            this.pnlBrowserAlbum.Controls.Add(this.radBrowserContent);
            this.pnlBrowserAlbum.Controls.Add(this.radBrowserSelectedFolders);
            this.pnlBrowserAlbum.Dock = DockStyle.Top;
            this.pnlBrowserAlbum.Height = 40;
            this.pnlBrowserAlbum.Name = "pnlBrowserAlbum";
            this.pnlBrowserAlbum.Visible = false;
            // 
            // pnlLocalBrowserRecursive: the folder to search
            // 
            this.txtLocalBrowserDirectoryPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtLocalBrowserDirectoryPath.Location = new System.Drawing.Point(20, 2);
            this.txtLocalBrowserDirectoryPath.Name = "txtLocalBrowserDirectoryPath";
            this.txtLocalBrowserDirectoryPath.Size = new System.Drawing.Size(180, 20);
            this.btnBrowseFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBrowseFolder.Location = new System.Drawing.Point(204, 2);
            this.btnBrowseFolder.Name = "btnBrowseFolder";
            this.btnBrowseFolder.Size = new System.Drawing.Size(30, 20);
            this.btnBrowseFolder.Text = "...";
            this.tipToolActions.SetToolTipText(this.btnBrowseFolder, "Choose the folder");
            this.btnBrowseFolder.Click += new EventHandler(this.OnBrowseFolderClick);
            this.chkRecursiveSearch.Location = new System.Drawing.Point(20, 26);
            this.chkRecursiveSearch.Name = "chkRecursiveSearch";
            this.chkRecursiveSearch.Size = new System.Drawing.Size(200, 18);
            this.chkRecursiveSearch.Text = "Include subfolders";
            this.pnlLocalBrowserRecursive.Controls.Add(this.txtLocalBrowserDirectoryPath);
            this.pnlLocalBrowserRecursive.Controls.Add(this.btnBrowseFolder);
            this.pnlLocalBrowserRecursive.Controls.Add(this.chkRecursiveSearch);
            this.pnlLocalBrowserRecursive.Dock = DockStyle.Top;
            this.pnlLocalBrowserRecursive.Height = 48;
            this.pnlLocalBrowserRecursive.Name = "pnlLocalBrowserRecursive";
            // 
            // pnlBatchButtons: load the files into the search, show the results as a board
            // 
            this.btnAddFiles.Location = new System.Drawing.Point(4, 3);
            this.btnAddFiles.Name = "btnAddFiles";
            this.btnAddFiles.Size = new System.Drawing.Size(110, 22);
            this.btnAddFiles.Text = "Load files";
            this.tipToolActions.SetToolTipText(this.btnAddFiles, "Load the chosen files into the search");
            this.btnAddFiles.Click += new EventHandler(this.OnCollectFilesClick);
            this.btnStartBatch.Location = new System.Drawing.Point(120, 3);
            this.btnStartBatch.Name = "btnStartBatch";
            this.btnStartBatch.Size = new System.Drawing.Size(110, 22);
            this.btnStartBatch.Text = "Results board";
            this.tipToolActions.SetToolTipText(this.btnStartBatch, "Show the search results as a board");
            this.btnStartBatch.Click += new EventHandler(this.OnStartBatchClick);
            this.pnlBatchButtons.Controls.Add(this.btnAddFiles);
            this.pnlBatchButtons.Controls.Add(this.btnStartBatch);
            this.pnlBatchButtons.Dock = DockStyle.Top;
            this.pnlBatchButtons.Height = 28;
            this.pnlBatchButtons.Name = "pnlBatchButtons";
            // 
            // imageSource
            // 
            this.imageSource.Dock = DockStyle.Fill;
            this.imageSource.Name = "imageSource";
            // 
            // batchProcessorPanel (docked controls: the last added is the topmost)
            // 
            this.batchProcessorPanel.Controls.Add(this.imageSource);
            this.batchProcessorPanel.Controls.Add(this.pnlBatchButtons);
            this.batchProcessorPanel.Controls.Add(this.pnlLocalBrowserRecursive);
            this.batchProcessorPanel.Controls.Add(this.pnlBrowserAlbum);
            this.batchProcessorPanel.Controls.Add(this.pnlBrowserFile);
            this.batchProcessorPanel.Controls.Add(this.headerFiles);
            this.batchProcessorPanel.Name = "batchProcessorPanel";
            this.batchProcessorPanel.Text = "Search";
            // 
            // tabbedHost
            // 
            this.tabbedHost.Controls.Add(this.localFoldersPanel);
            this.tabbedHost.Controls.Add(this.browserBatchPanel);
            this.tabbedHost.Controls.Add(this.batchProcessorPanel);
            this.tabbedHost.Dock = DockStyle.Left;
            this.tabbedHost.ItemsSizeMode = TabbedPanelsHost.ItemsSizeModes.Fill;
            this.tabbedHost.Name = "tabbedHost";
            this.tabbedHost.SelectedPanel = this.localFoldersPanel;
            this.tabbedHost.Width = 250;
            this.tabbedHost.SelectedPanelChanged += new EventHandler<PanelsHost.HostedPanelEventArgs>(this.OnHostedPanelSelected);
            // 
            // ctrlHider: hides and shows the files panel; docked, it does not size itself (the two resized it in turn without end)
            // 
            this.ctrlHider.AutoSize = false;
            this.ctrlHider.Control = this.tabbedHost;
            this.ctrlHider.Dock = DockStyle.Left;
            this.ctrlHider.Name = "ctrlHider";
            this.ctrlHider.Width = 8;
            this.ctrlHider.Click += new EventHandler(this.OnToggleFilesPanel);
            // 
            // showroomEnviroment
            // 
            this.showroomEnviroment.ApplicationPanel = this;
            this.showroomEnviroment.SetHost(this.lstAlbums);
            this.showroomEnviroment.Dock = DockStyle.Fill;
            this.showroomEnviroment.Name = "showroomEnviroment";
            // 
            // mnuBatch: the folder tree's menu
            // 
            this.mnuBatch.Items.AddRange(new ToolStripItem[] {
                this.mnuBatchRemoveFolders, this.mnuBatchDeleteFolders, this.mnuBatchDeleteFiles, this.mnuBatchSep2,
                this.mnuLocalNew, this.mnuBatchSelect, this.mnuLocalDelete, this.mnuBatchUnselect, this.mnuLocalSep1,
                this.mnuLocalRefreshSubtree, this.mnuBatchReports, this.mnuLocalCollapseAll });
            this.mnuBatch.Name = "mnuBatch";
            this.mnuBatchRemoveFolders.Name = "mnuBatchRemoveFolders";
            this.mnuBatchRemoveFolders.Text = "Add to the showroom";
            this.mnuBatchRemoveFolders.Click += new EventHandler(this.OnAddFoldersClick);
            this.mnuBatchDeleteFolders.Name = "mnuBatchDeleteFolders";
            this.mnuBatchDeleteFolders.Text = "Add with subfolders";
            this.mnuBatchDeleteFolders.Click += new EventHandler(this.OnAddFoldersRecursiveClick);
            this.mnuBatchDeleteFiles.Name = "mnuBatchDeleteFiles";
            this.mnuBatchDeleteFiles.Text = "Add subfolders only";
            this.mnuBatchDeleteFiles.Click += new EventHandler(this.OnAddSubfoldersRecursiveClick);
            this.mnuLocalNew.Name = "mnuLocalNew";
            this.mnuLocalNew.Text = "New folder";
            this.mnuLocalNew.Click += new EventHandler(this.OnNewFolderClick);
            this.mnuBatchSelect.Name = "mnuBatchSelect";
            this.mnuBatchSelect.ShortcutKeyDisplayString = "F2";
            this.mnuBatchSelect.Text = "Rename";
            this.mnuBatchSelect.Click += new EventHandler(this.OnRenameFolderClick);
            this.mnuLocalDelete.Name = "mnuLocalDelete";
            this.mnuLocalDelete.Text = "Delete";
            this.mnuLocalDelete.Click += new EventHandler(this.OnDeleteFoldersClick);
            this.mnuBatchUnselect.Name = "mnuBatchUnselect";
            this.mnuBatchUnselect.Text = "Properties";
            this.mnuBatchUnselect.Click += new EventHandler(this.OnFolderPropertiesClick);
            this.mnuLocalRefreshSubtree.Name = "mnuLocalRefreshSubtree";
            this.mnuLocalRefreshSubtree.Text = "Refresh";
            this.mnuLocalRefreshSubtree.Click += new EventHandler(this.OnRefreshFoldersClick);
            this.mnuBatchReports.Name = "mnuBatchReports";
            this.mnuBatchReports.Text = "Expand all";
            this.mnuBatchReports.Click += new EventHandler(this.OnExpandFoldersClick);
            this.mnuLocalCollapseAll.Name = "mnuLocalCollapseAll";
            this.mnuLocalCollapseAll.Text = "Collapse all";
            this.mnuLocalCollapseAll.Click += new EventHandler(this.OnCollapseFoldersClick);
            // 
            // mnuLocal: an album's menu
            // 
            this.mnuLocal.Items.AddRange(new ToolStripItem[] {
                this.mnuLocalProperties, this.mnuLocalAddSubdirectoriesRecursive, this.mnuLocalAddMixSubdirectoriesRecursive,
                this.mnuLocalSep2, this.mnuLocalReports });
            this.mnuLocal.Name = "mnuLocal";
            this.mnuLocalProperties.Name = "mnuLocalProperties";
            this.mnuLocalProperties.Text = "Open";
            this.mnuLocalProperties.Click += new EventHandler(this.OnOpenAlbumClick);
            this.mnuLocalAddSubdirectoriesRecursive.Name = "mnuLocalAddSubdirectoriesRecursive";
            this.mnuLocalAddSubdirectoriesRecursive.Click += new EventHandler(this.OnZoomAlbumClick);
            this.mnuLocalAddMixSubdirectoriesRecursive.Name = "mnuLocalAddMixSubdirectoriesRecursive";
            this.mnuLocalAddMixSubdirectoriesRecursive.Text = "Details";
            this.mnuLocalAddMixSubdirectoriesRecursive.Click += new EventHandler(this.OnAlbumDetailsClick);
            this.mnuLocalReports.Name = "mnuLocalReports";
            this.mnuLocalReports.Text = "Remove";
            this.mnuLocalReports.Click += new EventHandler(this.OnRemoveAlbumClick);
            // 
            // ShowroomPanel
            // 
            this.Controls.Add(this.showroomEnviroment);
            this.Controls.Add(this.ctrlHider);
            this.Controls.Add(this.tabbedHost);
            this.Name = "ShowroomPanel";
            this.Size = new System.Drawing.Size(900, 600);
            this.tabbedHost.EndInit();
            this.tabbedHost.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
