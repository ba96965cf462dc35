namespace Dranefen.Showroom
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Dranefen.General;
    using ShowroomBoards;
    using ZalbeTia;
    using ZalbeTia.Controls;

    /// <summary>
    /// The environment's constructor and designer part: the showroom host with its toolbars, menus and
    /// the handlers wired by what their bodies do.
    /// </summary>
    public partial class ShowroomEnviroment
    {
        private IconButton menuButton;

        private IconButton fullScreenButton;

        private IconButton overlayButton;

        private IconButton basketButton;

        private IconButton uploadButton;

        private ToolStripMenuItem focusedBoardMenuItem;

        private ToolStripMenuItem thumbnailMenuItem;

        private ToolStripMenuItem boardTitleMenuItem;

        private ToolStripMenuItem focusMenuItem;

        private ToolStripMenuItem addToBasketMenuItem;

        private ToolStripMenuItem thumbnailSelectionMenuItem;

        private ToolStripMenuItem thumbnailSelectionActionMenuItem;

        private ToolStripMenuItem removeSelectedBoardsMenuItem;

        private ToolStripMenuItem selectedBoardsActionMenuItem;

        private ToolStripMenuItem boardEditMenuItem;

        private ToolStripSeparator boardEditSeparator;

        private ToolStripMenuItem refreshBoardMenuItem;

        /// <summary>
        /// The options menu opened from the menu button.
        /// </summary>
        private ContextMenuStrip mainContextMenu
        {
            get { return this.optionsMenu; }
        }

        public ShowroomEnviroment()
        {
            this.ZoomFactor = 50f;
            this.CameraSwingOnLabel = "Camera swing: on";
            this.CameraSwingOffLabel = "Camera swing: off";
            this.CameraControlKey = Keys.Space;
            this.maxLength = 40;
            this.InitializeComponent();
            this.InitializeFormats();
            this.idleCommand = new OnIdleCommand(60000);
            this.idleCommand.Update += new EventHandler(this.OnIdleTimeout);
            // settings changed elsewhere (Preferences) reach the view, so saving its state keeps them
            this.GetConfiguration().ParameterChanged += this.OnConfigurationChanged;
            this.Disposed += delegate { this.idleCommand.Stop(); this.GetConfiguration().ParameterChanged -= this.OnConfigurationChanged; };
        }

        private static ToolStripMenuItem MenuItem(string text, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            if (click != null)
                item.Click += click;
            return item;
        }

        private IconButton ToolButton(Control parent, string text, string toolTipText, EventHandler click)
        {
            IconButton button = new IconButton();
            button.Dock = DockStyle.Left;
            button.Width = text.Length > 2 ? 64 : 28;
            button.Text = text;
            this.toolTip.SetToolTipText(button, toolTipText);
            if (click != null)
                button.Click += click;
            parent.Controls.Add(button);
            button.BringToFront();
            return button;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new ZalbeTia.Components.ToolTip();
            this.Host = new ShowroomHost();
            this.fullScreenPanel = new System.Windows.Forms.Panel();
            this.toolbarPanel = new SimplePanel();
            this.QuickEditPanel = new SimplePanel();
            this.leftPanel = new SimplePanel();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.LevelScrollBar = new VScrollBar();
            this.ThumbnailSizeTrackBar = new HorizontalTrackBar();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.mainMenu = new ShowroomMenuStrip();
            this.boardMenu = new ShowroomMenuStrip();
            this.thumbnailMenu = new ShowroomMenuStrip();
            this.optionsMenu = new ContextMenuStrip(this.components);
            this.formationMenu = new ContextMenuStrip(this.components);
            this.actionsMenu = new ContextMenuStrip(this.components);
            this.treeContextMenu = new ContextMenuStrip(this.components);
            this.fullScreenPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Host: the 3-D showroom and its context menus (general, board, thumbnail)
            // 
            this.Host.Dock = DockStyle.Fill;
            this.Host.AllowDrop = true;
            this.Host.Name = "Host";
            this.Host.GeneralContextMenu = this.mainMenu;
            this.Host.BoardContextMenu = this.boardMenu;
            this.Host.ThumbnailContextMenu = this.thumbnailMenu;
            this.mainMenu.Opening += delegate { this.UpdateToolstrip(); };
            this.boardMenu.Opening += delegate { this.UpdateToolstrip(); };
            this.Host.DragEnter += new DragEventHandler(this.OnFileDragEnter);
            this.Host.DragDrop += new DragEventHandler(this.HandleDragDrop);
            this.Host.KeyDown += new KeyEventHandler(this.PreviewKeyDownHandler);
            this.Host.KeyUp += new KeyEventHandler(this.PreviewKeyUpHandler);
            this.Host.FormationChanged += new EventHandler(this.OnShowroomResized);
            this.Host.RefreshRequested += new EventHandler(this.OnLayoutRefreshRequested);
            this.Host.ThumbnailsSelectionChanged += new EventHandler(this.OnLayoutRefreshRequested);
            this.Host.BoardsSelectionChanged += new EventHandler(this.OnLayoutRefreshRequested);
            this.Host.BoardAdded += new BoardEventEventHandler(this.OnBoardSelectionChanged);
            this.Host.BoardRemoved += new BoardEventEventHandler(this.OnBoardSelectionChanged);
            this.Host.BoardRemoved += new BoardEventEventHandler(this.OnBoardRemoved);
            this.Host.FocusChanged += new BoardEventEventHandler(this.OnBoardFocusChanged);
            this.Host.FocusChanged += new BoardEventEventHandler(this.UpdateMenuEnabledState);
            this.Host.ThumbnailsCountChanged += new BoardEventEventHandler(this.OnThumbnailsCountChanged);
            this.Host.ThumbnailsLevelChanged += new BoardEventEventHandler(this.OnBoardActivity);
            this.Host.BoardsCleared += new EventHandler(this.OnTourEnded);
            this.Host.BoardStateCleaning += new BoardStateEventHandler(this.OnBoardStateRequested);
            this.Host.FullScreenModeChanged += new EventHandler(this.UpdateFullScreenToolTip);
            this.Host.StartingLoadingTextures += new EventHandler(this.ResetProgress);
            this.Host.LoadingTexturesProgressChanged += new ProgressEventHandler(this.OnLoadProgressChanged);
            this.Host.CompletingLoadingTextures += new EventHandler(this.CompleteProgress);
            this.Host.ContentChanged += new EventHandler(this.ShowOverlayButton);
            this.Host.ProgressChanged += new ProgressEventHandler(this.OnTourProgressChanged);
            this.Host.LoadCompleted += new EventHandler(this.HideOverlayButton);
            this.Host.Drawing2D += new PaintEventHandler(this.OnShowroomPaint);
            this.Host.GeneralContextShowing += new ContextMenuShow(this.UpdateSelectionMenuState);
            this.Host.BoardContextShowing += new ContextMenuShow(this.UpdateBoardMenuText);
            this.Host.ThumbnailContextShowing += new ContextMenuShow(this.UpdateThumbnailMenuText);
            this.Host.BoardDoubleClick += new BoardEventHandler(this.SyncBoardFocus);
            this.Host.ThumbnailDoubleClick += new ThumbnailEventHandler(this.OnThumbnailSelected);
            this.Host.MouseClick += new ItemEventHandler(this.OnItemSelected);
            this.Host.MouseDown += new ItemEventHandler(this.OnShowroomMouseDown);
            this.Host.MouseWheel += new ItemEventHandler(this.OnShowroomMouseWheel);
            // 
            // toolbarPanel: options, formations, navigation, selection actions, quick edit, full screen
            // 
            this.toolbarPanel.Dock = DockStyle.Top;
            this.toolbarPanel.Height = 28;
            this.toolbarPanel.Name = "toolbarPanel";
            this.menuButton = ToolButton(this.toolbarPanel, "Menu", "Showroom options", new EventHandler(this.UpdateTourMenu));
            this.formationButton = ToolButton(this.toolbarPanel, "Formation", "Formation of the boards", new EventHandler(this.OpenFormationMenu));
            this.previousButton = ToolButton(this.toolbarPanel, "<", "Previous board", new EventHandler(this.RotateFormationPrevious));
            this.nextButton = ToolButton(this.toolbarPanel, ">", "Next board", new EventHandler(this.RotateFormationNext));
            this.unfocusButton = ToolButton(this.toolbarPanel, "Unfocus", "Stop the tour and zoom out", new EventHandler(this.OnStopAndUnfocus));
            this.basketButton = ToolButton(this.toolbarPanel, "Basket", "Add the focused board to the basket", new EventHandler(this.AddFocusedBoardToBasket));
            this.CenterButton = ToolButton(this.toolbarPanel, "Center", "Center the view", new EventHandler(this.RecenterView));
            this.ActionsButton = ToolButton(this.toolbarPanel, "Actions", "Actions on the boards", new EventHandler(this.OnActionsButtonClick));
            this.ToBasketButton = ToolButton(this.toolbarPanel, "To basket", "Add the selected images to the basket", new EventHandler(this.OnAddSelectedImagesToBasket));
            this.RemoveButton = ToolButton(this.toolbarPanel, "Remove", "Remove the selected images", new EventHandler(this.OnRemoveSelected));
            this.DeleteButton = ToolButton(this.toolbarPanel, "Delete", "Delete the selected images", new EventHandler(this.OnRemoveSelected));
            this.PrintButton = ToolButton(this.toolbarPanel, "Print", "Print the selected images", new EventHandler(this.OnPrintThumbnails));
            this.uploadButton = ToolButton(this.toolbarPanel, "Upload", "Upload the selected images", new EventHandler(this.OnUploadToFlickr));
            this.QuickEditPanel.Dock = DockStyle.Left;
            this.QuickEditPanel.Width = 112;
            this.QuickEditPanel.Name = "QuickEditPanel";
            this.toolbarPanel.Controls.Add(this.QuickEditPanel);
            this.QuickEditPanel.BringToFront();
            ToolButton(this.QuickEditPanel, "L", "Rotate the selected images counterclockwise", new EventHandler(this.RotateSelectedCounterclockwise));
            ToolButton(this.QuickEditPanel, "R", "Rotate the selected images clockwise", new EventHandler(this.RotateSelectedClockwise));
            ToolButton(this.QuickEditPanel, "H", "Flip the selected images horizontally", new EventHandler(this.FlipSelectedHorizontally));
            ToolButton(this.QuickEditPanel, "V", "Flip the selected images vertically", new EventHandler(this.FlipSelectedVertically));
            this.fullScreenButton = ToolButton(this.toolbarPanel, "Full", "Enter Full Screen Mode", new EventHandler(this.ToggleFullScreen));
            this.overlayButton = ToolButton(this.toolbarPanel, "Loading", "Loading boards", null);
            this.overlayButton.Visible = false;
            // 
            // leftPanel: thumbnails level of the focused board
            // 
            this.leftPanel.Dock = DockStyle.Left;
            this.leftPanel.Width = 24;
            this.leftPanel.Name = "leftPanel";
            this.LevelMinimumButton = new IconButton();
            this.LevelMinimumButton.Dock = DockStyle.Top;
            this.LevelMinimumButton.Height = 24;
            this.LevelMinimumButton.Text = "-";
            this.LevelMinimumButton.Click += new EventHandler(this.ResetLevelToMinimum);
            this.LevelMaximumButton = new IconButton();
            this.LevelMaximumButton.Dock = DockStyle.Bottom;
            this.LevelMaximumButton.Height = 24;
            this.LevelMaximumButton.Text = "+";
            this.LevelMaximumButton.Click += new EventHandler(this.ResetLevelToMaximum);
            this.LevelScrollBar.Dock = DockStyle.Fill;
            this.LevelScrollBar.Enabled = false;
            this.LevelScrollBar.Name = "LevelScrollBar";
            this.LevelScrollBar.ValueChanged += new EventHandler(this.ApplyThumbnailsLevel);
            this.LevelScrollBar.Scroll += new ScrollEventHandler(this.OnTrackBarScroll);
            this.LevelScrollBar.MouseEnter += new EventHandler(this.FocusLevelScrollBar);
            this.leftPanel.Controls.Add(this.LevelScrollBar);
            this.leftPanel.Controls.Add(this.LevelMinimumButton);
            this.leftPanel.Controls.Add(this.LevelMaximumButton);
            // 
            // bottomPanel: status and thumbnail size
            // 
            this.bottomPanel.Dock = DockStyle.Bottom;
            this.bottomPanel.Height = 34;
            this.bottomPanel.Name = "bottomPanel";
            this.StatusLabel.Dock = DockStyle.Fill;
            this.StatusLabel.Name = "StatusLabel";
            this.ThumbnailSizeTrackBar.Dock = DockStyle.Right;
            this.ThumbnailSizeTrackBar.Width = 160;
            this.ThumbnailSizeTrackBar.Minimum = 10;
            this.ThumbnailSizeTrackBar.Maximum = 200;
            this.ThumbnailSizeTrackBar.LargeChange = 10;
            this.ThumbnailSizeTrackBar.Value = 70;
            this.ThumbnailSizeTrackBar.Name = "ThumbnailSizeTrackBar";
            this.toolTip.SetToolTipText(this.ThumbnailSizeTrackBar, "Thumbnails size");
            this.ThumbnailSizeTrackBar.ValueChanged += new TrackBarBase.ValueChangedHandler(this.OnThumbnailSizeChanged);
            this.bottomPanel.Controls.Add(this.StatusLabel);
            this.bottomPanel.Controls.Add(this.ThumbnailSizeTrackBar);
            this.SmallerThumbnailsButton = ToolButton(this.bottomPanel, "-", "Smaller thumbnails", new EventHandler(this.ScrollTrackBarBackward));
            this.SmallerThumbnailsButton.Dock = DockStyle.Right;
            this.LargerThumbnailsButton = ToolButton(this.bottomPanel, "+", "Larger thumbnails", new EventHandler(this.ScrollTrackBarForward));
            this.LargerThumbnailsButton.Dock = DockStyle.Right;
            // 
            // mainMenu: the showroom's general menu
            // 
            this.SelectionMenuItem = MenuItem("Boards selection", null);
            this.SelectionMenuItem.DropDownItems.Add(MenuItem("Select all boards", new EventHandler(this.OnSelectAllBoards)));
            this.SelectionMenuItem.DropDownItems.Add(MenuItem("Clear the selection", new EventHandler(this.OnClearBoardSelection)));
            this.selectedBoardsActionMenuItem = MenuItem("Selected boards", null);
            this.selectedBoardsActionMenuItem.DropDownItems.Add(MenuItem("Add their selected images to the basket", new EventHandler(this.OnAddSelectedImagesToBasketClick)));
            this.selectedBoardsActionMenuItem.DropDownItems.Add(MenuItem("Remove them", new EventHandler(this.OnRemoveSelectedBoardsClick)));
            this.BoardsMenuItem = MenuItem("All boards", null);
            this.BoardsMenuItem.DropDownItems.Add(MenuItem("Add all images to the basket", new EventHandler(this.OnAddAllImagesToBasketClick)));
            this.BoardsMenuItem.DropDownItems.Add(MenuItem("Slideshow", new EventHandler(this.OnAllBoardsSlideshowClick)));
            this.BoardsMenuItem.DropDownItems.Add(MenuItem("Remove all boards", new EventHandler(this.OnRemoveAllBoardsClick)));
            this.ThumbnailsLevelMenuItem = MenuItem("Thumbnails level", null);
            this.ThumbnailsLevelMenuItem.DropDownItems.Add(MenuItem("Minimum", new EventHandler(this.ResetLevelToMinimum)));
            this.ThumbnailsLevelMenuItem.DropDownItems.Add(MenuItem("Maximum", new EventHandler(this.ResetLevelToMaximum)));
            this.ThumbnailsSizeMenuItem = MenuItem("Thumbnails size", null);
            this.ThumbnailsSizeMenuItem.DropDownItems.Add(MenuItem("Larger", new EventHandler(this.ScrollTrackBarForward)));
            this.ThumbnailsSizeMenuItem.DropDownItems.Add(MenuItem("Smaller", new EventHandler(this.ScrollTrackBarBackward)));
            this.SelectionToBasketMenuItem = MenuItem("Add the selected images to the basket", new EventHandler(this.OnAddSelectedImagesToBasket));
            this.RemoveSelectionMenuItem = MenuItem("Remove the selected images", new EventHandler(this.OnRemoveSelected));
            this.mainMenu.Items.AddRange(new ToolStripItem[] { this.SelectionMenuItem, this.selectedBoardsActionMenuItem, this.BoardsMenuItem,
                new ToolStripSeparator(), this.ThumbnailsLevelMenuItem, this.ThumbnailsSizeMenuItem, new ToolStripSeparator(), this.SelectionToBasketMenuItem, this.RemoveSelectionMenuItem });
            // 
            // boardMenu: a board's menu
            // 
            this.boardTitleMenuItem = MenuItem(string.Empty, new EventHandler(this.OnShowBoardProperties));
            this.boardTitleMenuItem.Paint += new PaintEventHandler(this.PaintMenuItem);
            this.focusMenuItem = MenuItem("Zoom In", new EventHandler(this.OnBoardFocusRequested));
            this.addToBasketMenuItem = MenuItem("Add to Basket", new EventHandler(this.OnAddBoardToBasket));
            this.thumbnailSelectionMenuItem = MenuItem("Images selection", null);
            this.thumbnailSelectionMenuItem.DropDownItems.Add(MenuItem("Select all images", new EventHandler(this.OnSelectAllThumbnails)));
            this.thumbnailSelectionMenuItem.DropDownItems.Add(MenuItem("Clear the selection", new EventHandler(this.OnClearThumbnailSelection)));
            this.thumbnailSelectionActionMenuItem = MenuItem("Add the selected images to the basket", new EventHandler(this.OnAddBoardImagesToBasket));
            this.PlaybackMenuItem = MenuItem("Slideshow", new EventHandler(this.OnBoardSlideshow));
            this.RemoveBoardMenuItem = MenuItem("Remove board", new EventHandler(this.OnRemoveBoard));
            this.removeSelectedBoardsMenuItem = MenuItem("Remove the selected boards", new EventHandler(this.OnRemoveSelectedBoards));
            this.boardEditSeparator = new ToolStripSeparator();
            this.boardEditMenuItem = MenuItem("Workspace", null);
            this.boardEditMenuItem.DropDownItems.Add(MenuItem("Lock", new EventHandler(this.OnLockWorkspace)));
            this.boardEditMenuItem.DropDownItems.Add(MenuItem("Unlock", new EventHandler(this.OnUnlockWorkspace)));
            this.refreshBoardMenuItem = MenuItem("Refresh", new EventHandler(this.OnRefreshBoard));
            this.boardMenu.Items.AddRange(new ToolStripItem[] { this.boardTitleMenuItem, this.focusMenuItem, this.addToBasketMenuItem,
                this.thumbnailSelectionMenuItem, this.thumbnailSelectionActionMenuItem, this.PlaybackMenuItem,
                MenuItem("Paste", new EventHandler(this.OnPasteToBoard)), new ToolStripSeparator(), this.RemoveBoardMenuItem, this.removeSelectedBoardsMenuItem,
                this.boardEditSeparator, this.boardEditMenuItem, this.refreshBoardMenuItem });
            // 
            // thumbnailMenu: a thumbnail's menu
            // 
            this.thumbnailMenuItem = MenuItem(string.Empty, new EventHandler(this.OnThumbnailSelected));
            this.thumbnailMenuItem.Paint += new PaintEventHandler(this.PaintMenuItem);
            ToolStripMenuItem quickEditMenuItem = MenuItem("Quick edit", null);
            quickEditMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                MenuItem("Rotate clockwise", new EventHandler(this.OnRotateClockwise)),
                MenuItem("Rotate counterclockwise", new EventHandler(this.OnRotateCounterclockwise)),
                MenuItem("Flip horizontally", new EventHandler(this.OnFlipHorizontal)),
                MenuItem("Flip vertically", new EventHandler(this.OnFlipVertical)),
                new ToolStripSeparator(),
                MenuItem("Resize to 800x600", new EventHandler(this.OnResizeTo800x600)),
                MenuItem("Resize to 1024x768", new EventHandler(this.OnResizeTo1024x768)),
                MenuItem("Resize to 1920x1440", new EventHandler(this.OnResizeTo1920x1440)),
                MenuItem("Reduce by 50%", new EventHandler(this.OnReduceBy50)),
                MenuItem("Enlarge by 100%", new EventHandler(this.OnIncreaseBy100)),
                new ToolStripSeparator(),
                MenuItem("Fix brightness", new EventHandler(this.OnFixBrightness)),
                MenuItem("Fix levels", new EventHandler(this.OnFixLevels)),
                MenuItem("Remove noise", new EventHandler(this.OnRemoveNoise)) });
            this.thumbnailMenu.Items.AddRange(new ToolStripItem[] { this.thumbnailMenuItem,
                MenuItem("View", new EventHandler(this.OnThumbnailSelected)),
                MenuItem("Edit", new EventHandler(this.OnEditThumbnail)),
                MenuItem("EXIF", new EventHandler(this.OnShowExifEditor)),
                quickEditMenuItem,
                new ToolStripSeparator(),
                MenuItem("Add to Basket", new EventHandler(this.OnAddToBasket)),
                MenuItem("Slideshow from here", new EventHandler(this.OnSlideshowFromThumbnail)),
                MenuItem("Paste here", new EventHandler(this.OnMoveToBoard)),
                MenuItem("Remove", new EventHandler(this.OnRemoveSelected)),
                new ToolStripSeparator(),
                MenuItem("Print", new EventHandler(this.OnPrintThumbnails)),
                MenuItem("Upload", new EventHandler(this.OnUploadToFlickr)),
                MenuItem("Properties", new EventHandler(this.OnShowThumbnailProperties)) });
            // 
            // optionsMenu: tour, camera, focus mode, focused board
            // 
            this.tourMenuItem = MenuItem(string.Empty, new EventHandler(this.OnToggleTourClick));
            this.CameraSwingMenuItem = MenuItem(this.CameraSwingOffLabel, new EventHandler(this.ToggleCameraSwing));
            this.ManualFocusMenuItem = MenuItem("Move the camera to the boards", new EventHandler(this.OnFocusModeOff));
            this.BringBoardsToCameraMenuItem = MenuItem("Bring the boards to the camera", new EventHandler(this.OnFocusModeOn));
            this.focusedBoardMenuItem = MenuItem("Focused board", null);
            this.focusedBoardMenuItem.Enabled = false;
            this.focusedBoardMenuItem.DropDownItems.Add(MenuItem("Add to Basket", new EventHandler(this.OnAddFocusedBoardToBasket)));
            this.focusedBoardMenuItem.DropDownItems.Add(MenuItem("Zoom Out", new EventHandler(this.OnStopAndUnfocus)));
            this.optionsMenu.Items.AddRange(new ToolStripItem[] { this.tourMenuItem, this.CameraSwingMenuItem, new ToolStripSeparator(),
                this.ManualFocusMenuItem, this.BringBoardsToCameraMenuItem, this.focusedBoardMenuItem });
            // 
            // formationMenu: the formations
            // 
            this.cylinderMenuItem = MenuItem("Cylinder", new EventHandler(this.SetFormationCylinder));
            this.colosseumMenuItem = MenuItem("Colosseum", new EventHandler(this.SetFormationColosseum));
            this.horizontalWheelMenuItem = MenuItem("Horizontal Wheel", new EventHandler(this.SetFormationHorizontalWheel));
            this.verticalWheelMenuItem = MenuItem("Vertical Wheel", new EventHandler(this.SetFormationVerticalWheel));
            this.discsMenuItem = MenuItem("Discs", new EventHandler(this.SetFormationDiscs));
            this.carouselMenuItem = MenuItem("Carousel", new EventHandler(this.SetFormationCarousel));
            this.formationMenu.Items.AddRange(new ToolStripItem[] { this.cylinderMenuItem, this.colosseumMenuItem, this.horizontalWheelMenuItem,
                this.verticalWheelMenuItem, this.discsMenuItem, this.carouselMenuItem, new ToolStripSeparator(),
                MenuItem("Camera offset on", new EventHandler(this.EnableFormationCameraOffset)),
                MenuItem("Camera offset off", new EventHandler(this.DisableFormationCameraOffset)) });
            // 
            // actionsMenu: actions on the boards
            // 
            this.actionsMenu.Items.AddRange(new ToolStripItem[] {
                MenuItem("Slideshow of all boards", new EventHandler(this.OnAllBoardsSlideshow)),
                MenuItem("Add all images to the basket", new EventHandler(this.OnAddAllImagesToBasket)),
                MenuItem("Add the selected images to the basket", new EventHandler(this.OnAddSelectedImagesToBasket)),
                MenuItem("Remove all boards", new EventHandler(this.OnRemoveAllBoards)) });
            // 
            // treeContextMenu: folder nodes dragged with the right button
            // 
            this.treeAddFoldersItem = MenuItem("Add the folders", new EventHandler(this.OnAddFolderClick));
            this.treeAddFolderTreeItem = MenuItem("Add the folders and their subfolders", new EventHandler(this.OnAddFolderTreeClick));
            this.treeAddSubFoldersItem = MenuItem("Add the subfolders", new EventHandler(this.OnAddSubFoldersClick));
            this.treeContextMenu.Items.AddRange(new ToolStripItem[] { this.treeAddFoldersItem, this.treeAddFolderTreeItem, this.treeAddSubFoldersItem });
            // 
            // fullScreenPanel: what full screen mode shows
            // 
            this.fullScreenPanel.Dock = DockStyle.Fill;
            this.fullScreenPanel.Name = "fullScreenPanel";
            this.fullScreenPanel.Controls.Add(this.Host);
            this.fullScreenPanel.Controls.Add(this.leftPanel);
            this.fullScreenPanel.Controls.Add(this.bottomPanel);
            this.fullScreenPanel.Controls.Add(this.toolbarPanel);
            // 
            // ShowroomEnviroment
            // 
            this.Controls.Add(this.fullScreenPanel);
            this.Name = "ShowroomEnviroment";
            this.Size = new Size(640, 480);
            this.Disposed += new EventHandler(this.OnComponentDisposing);
            this.fullScreenPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
