/*
 * Turns menu, toolbar and drag-and-drop input into calls on the Host object, which owns the
 * boards, albums and folders shown in the room. A drop is sorted by what it carries. Dropped file
 * paths and album thumbnails go straight to Host. Dragged tree nodes are added as folders, or with
 * the right button they open a context menu that acts on the nodes stored in selectedNodes. Board
 * and thumbnail handlers first find the clicked target through GetClickedBoard or
 * GetClickedThumbnail, then hand it to a helper. Host is used without null checks, so it must be
 * assigned before any handler fires.
 */
namespace Dranefen.Showroom
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using App.Showroom;
    using ShowroomBoards;
    using Dranefen;
    using Dranefen.Showroom.Albums;
    using Dranefen.Editor;
    using ZalbeTia;
    using ZalbeTia.Components;
    using ZalbeTia.Controls;
    using Dranefen.PluginServices;
    using Dranefen.PluginsInterface;
    using Dranefen.Slideshow;
    using Dranefen.General;
    
    public partial class ShowroomEnviroment : UserControl
    {
        private bool isSwinging;

        private readonly string CameraSwingOffLabel;

        private readonly string CameraSwingOnLabel;
        
        private readonly float ZoomFactor;
        
        private readonly float zoomMax;

        private bool isDragging;

        private int dragOrigin;

        private int columnCount;

        /// <summary>
        /// Backing store for GetHost and SetHost only; the event handlers in this class never read
        /// it and work through Host instead.
        /// </summary>
        private AlbumsShowroom showroomHost;

        private OnIdleCommand idleCommand;

        private int LastRefreshTick;
        
        private BaseApplicationPanel activePanel;
        
        private bool SavedSwingEnabled;
        
        private Keys CameraControlKey;
        
        private bool keyHandled;
        
        private ImageViewer Viewer;
        
        private StringFormat captionFormat;
        
        private Font captionFont;
        
        private int maxLength;
        
        private bool isBusy;
        
        /// <summary>
        /// Set only by a right-button tree-node drop, so the tree context menu items can still
        /// reach the dragged nodes after HandleDragDrop has returned and the menu is open.
        /// </summary>
        private GraphicTreeNodeSelectionCollection selectedNodes;
        
        private bool Paused;

        private Timer tourTimer;

        private int selectedBoardIndex;
        
        private int thumbnailsLevel;
        
        private int lastTickCount;
        
        private IContainer components;
        
        private ShowroomMenuStrip mainMenu;

        private ToolStripMenuItem fileMenuItem;

        private ToolStripMenuItem SelectionMenuItem;

        private ToolStripMenuItem fileOpenItem;

        private ToolStripMenuItem SelectionToBasketMenuItem;

        private ToolStripSeparator fileSeparatorOne;

        private ToolStripMenuItem BoardsMenuItem;

        private ToolStripMenuItem RemoveSelectionMenuItem;

        private ToolStripSeparator fileSeparatorTwo;

        private ToolStripMenuItem editMenuItem;

        private ToolStripMenuItem ThumbnailsLevelMenuItem;

        private ToolStripSeparator editSeparator;

        private ToolStripMenuItem editCopyItem;

        private ToolStripMenuItem ManualFocusMenuItem;

        private ToolStripMenuItem BringBoardsToCameraMenuItem;

        private ToolStripSeparator focusSeparator;

        private ToolStripMenuItem ThumbnailsSizeMenuItem;

        private ZalbeTia.Components.ToolTip toolTip;

        private ContextMenuStrip optionsMenu;

        private ToolStripMenuItem CameraSwingMenuItem;

        private ToolStripSeparator boardSeparatorOne;

        private ToolStripMenuItem boardRenameItem;

        private ToolStripMenuItem boardDeleteItem;

        private ShowroomMenuStrip boardMenu;

        private ToolStripMenuItem viewZoomInItem;

        private ToolStripMenuItem viewZoomOutItem;

        private ToolStripSeparator viewSeparator;

        private ToolStripMenuItem viewFitItem;

        private ToolStripMenuItem viewActualItem;

        private ToolStripSeparator viewSeparatorTwo;

        private ToolStripMenuItem viewGridItem;

        private ToolStripMenuItem viewListItem;

        private ToolStripSeparator viewSeparatorThree;

        private ToolStripMenuItem PlaybackMenuItem;

        private ToolStripMenuItem toolsOptionsItem;

        private ToolStripMenuItem toolsExifItem;

        private ToolStripSeparator toolsSeparator;

        private ToolStripMenuItem toolsSlideshowItem;

        private ShowroomMenuStrip thumbnailMenu;

        private ToolStripMenuItem helpAboutItem;

        private ToolStripMenuItem helpHelpItem;

        private ToolStripMenuItem helpUpdateItem;

        private ToolStripMenuItem helpWebItem;

        private ToolStripMenuItem helpSupportItem;

        private ToolStripMenuItem helpCheckItem;

        private ToolStripMenuItem helpTourItem;

        private ToolStripSeparator helpSeparator;

        private ToolStripMenuItem helpFeedbackItem;

        private ToolStripSeparator helpSeparatorTwo;

        private ToolStripMenuItem albumMenuItem;

        private ToolStripSeparator albumSeparator;

        private ToolStripMenuItem albumAddItem;

        private ToolStripMenuItem albumRemoveItem;

        private ToolStripMenuItem RemoveBoardMenuItem;

        private ToolStripSeparator albumSeparatorTwo;

        private ToolStripMenuItem albumSortItem;

        private ContextMenuStrip formationMenu;

        private ToolStripMenuItem cylinderMenuItem;

        private ToolStripMenuItem colosseumMenuItem;

        private ToolStripMenuItem horizontalWheelMenuItem;

        private ToolStripMenuItem verticalWheelMenuItem;

        private ToolStripMenuItem discsMenuItem;

        private System.Windows.Forms.Panel fullScreenPanel;

        private SimplePanel leftPanel;

        private VScrollBar LevelScrollBar;

        private IconButton LevelMinimumButton;

        private IconButton LevelMaximumButton;

        private SimplePanel toolbarPanel;

        private ControlHider controlHider;

        private SimplePanel QuickEditPanel;

        private Separator statusSeparator;

        private IconButton openButton;

        private IconButton ToBasketButton;

        private IconButton RemoveButton;

        private IconButton DeleteButton;

        private Separator toolbarSeparator;

        private IconButton playButton;

        private IconButton PrintButton;

        private IconButton LargerThumbnailsButton;

        private IconButton SmallerThumbnailsButton;

        private IconButton CenterButton;

        private SimplePanel sidePanel;

        private IconButton sideToggleButton;

        private System.Windows.Forms.Panel bottomPanel;

        private IconButton infoButton;

        private IconButton shareButton;

        private HorizontalTrackBar ThumbnailSizeTrackBar;

        private IconButton nextButton;

        private IconButton formationButton;

        private IconButton previousButton;

        private IconButton filterButton;

        private IconButton refreshButton;

        /// <summary>
        /// Target of nearly every handler below (folders, albums, boards, pasting), dereferenced
        /// directly, so a null here makes the first drop or board click throw.
        /// </summary>
        internal ShowroomHost Host;

        private System.Windows.Forms.Label StatusLabel;

        private Separator bottomSeparator;

        private ContextMenuStrip treeContextMenu;

        private ToolStripMenuItem treeAddFoldersItem;

        private ToolStripMenuItem treeAddFolderTreeItem;

        /// <summary>
        /// Its Enabled state, like that of treeAddFolderTreeItem, is rewritten on every
        /// right-button tree-node drop, so it reflects the last drop and not the tree as a whole.
        /// </summary>
        private ToolStripMenuItem treeAddSubFoldersItem;

        private ToolStripMenuItem treeCutItem;

        private ToolStripMenuItem treePasteItem;

        private ToolStripMenuItem tourMenuItem;

        private ToolStripMenuItem carouselMenuItem;

        private IconButton unfocusButton;

        private ContextMenuStrip actionsMenu;

        private IconButton ActionsButton;

        private ToolStripMenuItem emptyNewItem;

        private ToolStripMenuItem emptyOpenItem;

        private ToolStripMenuItem emptyPasteItem;

        private ToolStripMenuItem emptyImportItem;

        private ToolStripMenuItem emptyExportItem;

        private ToolStripMenuItem emptySortItem;

        private ToolStripMenuItem emptyViewItem;

        private ToolStripMenuItem emptyRefreshItem;

        private ToolStripMenuItem emptySettingsItem;

        private ToolStripMenuItem emptyHelpItem;

        private ToolStripMenuItem emptyExitItem;

        private ToolStripMenuItem emptyInfoItem;

        private ToolStripMenuItem emptyLinkItem;

        private ToolStripMenuItem emptyFolderItem;

        private ToolStripMenuItem emptyCloseItem;

        private ToolStripMenuItem emptyOptionsItem;

        private ToolStripMenuItem emptyShareItem;
        
        static ShowroomEnviroment()
        {
        }

        /// <summary>
        /// Reads the Configuration member of ShowroomPanel rather than a field of this control.
        /// </summary>
        private ShowroomConfiguration GetConfiguration()
        {
            return ShowroomPanel.Configuration;
        }
        
        /// <summary>
        /// Plain accessor pair over showroomHost with no side effects; setting it does not change
        /// Host.
        /// </summary>
        internal AlbumsShowroom GetHost()
        {
            return this.showroomHost;
        }

        internal void SetHost(AlbumsShowroom value)
        {
            this.showroomHost = value;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Stores and returns the panel as given; a null value is accepted and nothing else in this
        /// class reacts to the change.
        /// </summary>
        public BaseApplicationPanel ApplicationPanel
        {
            get
            {
                return this.activePanel;
            }
            
            set
            {
                this.activePanel = value;
            }
        }

        /// <summary>
        /// Accepts with the Link effect when any of the three formats qualifies. For a thumbnail
        /// list, HasAlbumData opens the data and scans it, so a list of three thumbnails with no
        /// Album tags yields None, while the same list with one album-tagged item yields Link.
        /// </summary>
        private void OnFileDragEnter(object sender, DragEventArgs e)
        {
            bool accepted = HasFileDrop(e) || HasAlbumData(e) || HasTreeNodeData(e);
            e.Effect = accepted ? DragDropEffects.Link : DragDropEffects.None;
        }

        /// <summary>
        /// The checks run in a fixed order: file paths, then album thumbnails, then tree nodes. A
        /// drop that carries both file paths and a thumbnail list therefore only adds folders. The
        /// tour is stopped before anything is added, even when the drop turns out to match no
        /// format.
        /// </summary>
        private void HandleDragDrop(object sender, DragEventArgs e)
        {
            StopTour();
            if (HasFileDrop(e))
            {
                // Each dropped path goes to AddFolder as is, with no check that it is a folder
                // rather than a file.
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string file in files)
                {
                    this.Host.AddFolder(file);
                }
                // Returning here keeps a mixed drop from also being read as albums or tree nodes.
                return;
            }
            if (HasAlbumData(e))
            {
                // The list is read again here, even though HasAlbumData already read it while
                // checking. Every item is passed on, including items whose Tag is not an Album.
                GraphicImagesList images = e.Data.GetData(typeof(GraphicImagesList)) as GraphicImagesList;
                foreach (GraphicImage image in images)
                {
                    this.Host.AddAlbum(image.Tag as Album);
                }
            }
            else if (HasTreeNodeData(e))
            {
                GraphicTreeDragNodeEventArgs args = e.Data.GetData(typeof(GraphicTreeDragNodeEventArgs)) as GraphicTreeDragNodeEventArgs;
                // A right-button drag does not add anything yet. It prepares and opens a menu, so
                // the user can pick how the folders are added.
                if (args.MouseEventArgs.Button == MouseButtons.Right)
                {
                    // With one node, the subfolder and folder-tree entries are enabled only if
                    // that node has children. Example: a leaf folder gives Count 1 and Nodes.Count
                    // 0, so both entries are disabled. With two or more nodes both entries are
                    // enabled without checking children.
                    if (args.Collection.Count == 1)
                    {
                        bool hasChildren = args.Node.Nodes.Count > 0;
                        this.treeAddSubFoldersItem.Enabled = hasChildren;
                        this.treeAddFolderTreeItem.Enabled = hasChildren;
                    }
                    else
                    {
                        this.treeAddFolderTreeItem.Enabled = this.treeAddSubFoldersItem.Enabled = true;
                    }
                    this.selectedNodes = args.Collection;
                    // DragEventArgs X and Y are screen coordinates, matching what
                    // ContextMenuStrip.Show(Point) expects, so the menu opens where the drop
                    // ended.
                    this.treeContextMenu.Show(new Point(e.X, e.Y));
                    return;
                }
                // A left-button drop adds the whole dragged collection at once, with no menu.
                AddFolders(args.Collection, true, false);
            }
        }

        /// <summary>
        /// True as soon as one item in the list carries an Album tag. An empty list, or a list with
        /// no album tags, gives false.
        /// </summary>
        private bool HasAlbumData(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(GraphicImagesList)))
            {
                GraphicImagesList images = e.Data.GetData(typeof(GraphicImagesList)) as GraphicImagesList;
                foreach (GraphicImage image in images)
                {
                    if (image.Tag is Album)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool HasFileDrop(DragEventArgs e)
        {
            return e.Data.GetDataPresent(DataFormats.FileDrop);
        }

        private bool HasTreeNodeData(DragEventArgs e)
        {
            return e.Data.GetDataPresent(typeof(GraphicTreeDragNodeEventArgs));
        }

        private void OnAddAllImagesToBasketClick(object sender, EventArgs e)
        {
            AddFilesToBasket();
        }

        /// <summary>
        /// Passes whatever FocusedBoard holds at click time; no check is made here that a board is
        /// focused.
        /// </summary>
        private void OnAddFocusedBoardToBasket(object sender, EventArgs e)
        {
            AddBoardToBasket(this.Host.Boards.FocusedBoard);
        }

        private void OnAddSelectedImagesToBasketClick(object sender, EventArgs e)
        {
            AddSelectedImagesToBasket();
        }

        private void OnSelectAllBoards(object sender, EventArgs e)
        {
            this.Host.Boards.SelectAll();
        }

        private void OnClearBoardSelection(object sender, EventArgs e)
        {
            this.Host.Boards.ClearSelection();
        }

        private void OnRemoveSelectedBoardsClick(object sender, EventArgs e)
        {
            DeleteSelectedBoards();
        }

        /// <summary>
        /// Goes through ConfirmDeleteBoards rather than a direct delete, unlike the selected-boards
        /// path below, which calls DeleteSelectedBoards directly.
        /// </summary>
        private void OnRemoveAllBoardsClick(object sender, EventArgs e)
        {
            ConfirmDeleteBoards();
        }

        /// <summary>
        /// This handler and OnFocusModeOn keep the two menu items mutually exclusive: each checks
        /// one, unchecks the other and sets the matching FocusType. Here it is manual focus with
        /// CameraToBoard.
        /// </summary>
        private void OnFocusModeOff(object sender, EventArgs e)
        {
            this.BringBoardsToCameraMenuItem.Checked = false;
            this.ManualFocusMenuItem.Checked = true;
            this.Host.Boards.FocusType = BoardCollection.FocusTypes.CameraToBoard;
        }

        /// <summary>
        /// Checks the bring-boards item and sets BoardToCamera, the inverse of OnFocusModeOff.
        /// </summary>
        private void OnFocusModeOn(object sender, EventArgs e)
        {
            this.BringBoardsToCameraMenuItem.Checked = true;
            this.ManualFocusMenuItem.Checked = false;
            this.Host.Boards.FocusType = BoardCollection.FocusTypes.BoardToCamera;
        }

        private void OnAllBoardsSlideshowClick(object sender, EventArgs e)
        {
            StartAllBoardsSlideshow();
        }

        /// <summary>
        /// Toggles focus. Clicking a board that is not focused focuses it, and clicking the focused
        /// board again unfocuses it, so two clicks on the same board return to the unfocused state.
        /// </summary>
        private void OnBoardFocusRequested(object sender, EventArgs e)
        {
            Board board = GetClickedBoard(sender);
            if (this.Host.Boards.FocusedBoard != board)
            {
                this.Host.Boards.Focus(board);
            }
            else
            {
                this.Host.Boards.UnFocus();
            }
        }

        private void OnAddBoardToBasket(object sender, EventArgs e)
        {
            Board board = GetClickedBoard(sender);
            AddBoardToBasket(board);
        }

        private void OnAddBoardImagesToBasket(object sender, EventArgs e)
        {
            Board board = GetClickedBoard(sender);
            AddBoardImagesToBasket(board);
        }

        /// <summary>
        /// Acts only on the thumbnails of the clicked board; selections on other boards are left as
        /// they are.
        /// </summary>
        private void OnSelectAllThumbnails(object sender, EventArgs e)
        {
            Board board = GetClickedBoard(sender);
            board.Thumbnails.SelectAll();
        }

        private void OnClearThumbnailSelection(object sender, EventArgs e)
        {
            Board board = GetClickedBoard(sender);
            board.Thumbnails.ClearSelection();
        }

        /// <summary>
        /// Hands the clicked board to Host as the paste target for thumbnails that were cut
        /// earlier.
        /// </summary>
        private void OnPasteToBoard(object sender, EventArgs e)
        {
            Board board = GetClickedBoard(sender);
            this.Host.PasteCutThumbnails(board);
        }

        private void OnRemoveBoard(object sender, EventArgs e)
        {
            Board board = GetClickedBoard(sender);
            DeleteBoard(board);
        }

        /// <summary>
        /// Performs the same call as OnRemoveSelectedBoardsClick, so either entry point deletes the
        /// selected boards rather than only the clicked one.
        /// </summary>
        private void OnRemoveSelectedBoards(object sender, EventArgs e)
        {
            DeleteSelectedBoards();
        }

        private void OnBoardSlideshow(object sender, EventArgs e)
        {
            Board board = GetClickedBoard(sender);
            StartBoardSlideshow(board);
        }

        /// <summary>
        /// Opens the viewer starting from the clicked thumbnail.
        /// </summary>
        private void OnThumbnailSelected(object sender, EventArgs e)
        {
            Thumbnail thumbnail = GetClickedThumbnail(sender);
            ViewImages(thumbnail);
        }

        /// <summary>
        /// The editor gets the thumbnail's Info.FullName path, not the thumbnail object.
        /// </summary>
        private void OnEditThumbnail(object sender, EventArgs e)
        {
            Thumbnail thumbnail = GetClickedThumbnail(sender);
            EditImage(thumbnail.Info.FullName);
        }

        /// <summary>
        /// ShowroomPanel.suppressEvents is raised before the modal dialog and lowered after it.
        /// Because ShowDialog blocks until the dialog closes, events stay suppressed for the whole
        /// time the editor is open.
        /// </summary>
        private void OnShowExifEditor(object sender, EventArgs e)
        {
            ShowroomPanel.suppressEvents = true;
            Thumbnail thumbnail = GetClickedThumbnail(sender);
            ExifEditorDialog dialog = new ExifEditorDialog(thumbnail.Info.FullName);
            dialog.ShowDialog(this);
            ShowroomPanel.suppressEvents = false;
        }
    }
}
