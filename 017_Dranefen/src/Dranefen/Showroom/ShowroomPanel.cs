/*
 * A Windows Forms panel that links a folder tree, an album list and a board host
 * (`showroomEnviroment.Host`) into one browsing screen. File-system watcher events are sorted by
 * change type into two update lists, `changedFolders` and `deletedFolders`. Each list later raises
 * `Update`, whose handlers refresh or remove those folders on the host. `LoadPanelState` sets up
 * the host only while it reports itself uninitialised, then reloads folder roots and saved layout
 * values. `SavePanelState` stops tree work, flushes its cache and writes those values back. The
 * `settingShowFoldersImages` flag lets code set the images-only checkbox without its change
 * handler writing the setting back and reloading the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Dranefen.General;
using ZalbeTia;
using ZalbeTia.Components;
using ZalbeTia.Controls;
using static ZalbeTia.PanelsHost;
using Dranefen.Showroom.Albums;
using Dranefen.Slideshow;
using App.Showroom;
using SearchPanel;
using ShowroomBoards;
using AlbumEvents;
using FolderRename;

namespace Dranefen.Showroom
{

    public partial class ShowroomPanel : BaseApplicationPanel
    {
        #region Declaration

        /// <summary>
        /// Checked first in OnFileSystemContentChanged; while true, every watcher event is dropped
        /// rather than queued, so changes made in that window are never refreshed later by this
        /// panel.
        /// </summary>
        internal static bool suppressEvents;

        /// <summary>
        /// Static, so every panel instance shares it; read and written for the albums data path,
        /// files panel flag, folder row height and slideshow engine.
        /// </summary>
        public static ShowroomConfiguration Configuration = new ShowroomConfiguration();

        /// <summary>
        /// Filled once in the constructor and used only by the folder search in CollectSourceFiles,
        /// so a later configuration change does not reach it; LoadFolderRoots asks the
        /// configuration afresh instead.
        /// </summary>
        private string[] SupportedImageExtensions;

        /// <summary>
        /// Restored from Configuration.ShowFilesPanel in LoadPanelState, flipped by
        /// OnToggleFilesPanel and written back in SavePanelState.
        /// </summary>
        private bool FilesPanelVisible;

        /// <summary>
        /// Replaced by a new viewer on each ViewImage call.
        /// </summary>
        private ImageViewer imageViewer;

        /// <summary>
        /// Set to true around code-driven changes of chkFolderShowOnlyFolderWithImages so that
        /// OnShowOnlyFoldersWithImagesChanged returns at once instead of writing the setting back
        /// and reloading the roots a second time.
        /// </summary>
        private bool settingShowFoldersImages;

        private bool starting;

        /// <summary>
        /// Disposed in Dispose when disposing is true and the container exists.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Holds the files for a batch run; CollectSourceFiles fills it, StartBatch hands it to the
        /// host, and tab changes pause or stop it.
        /// </summary>
        private ImageSource imageSource;

        /// <summary>
        /// Receives parent folders of created or deleted files; its Update handler and interval are
        /// set in InitializeUpdateLists.
        /// </summary>
        private OnIdleUpdateList<string> changedFolders = new OnIdleUpdateList<string>();

        /// <summary>
        /// Receives paths that OnFileSystemContentChanged judges to be deleted folders; its Update
        /// handler removes them from the host.
        /// </summary>
        private OnIdleUpdateList<string> deletedFolders = new OnIdleUpdateList<string>();


        #region Nested controls

        /// <summary>
        /// Its Host is the target of nearly every action here: adding folders and albums,
        /// refreshing, renaming, removing and running batches.
        /// </summary>
        private ShowroomEnviroment showroomEnviroment;

        private TabbedPanelsHost tabbedHost;

        //---------------------

        private HostedPanel localFoldersPanel;

        private HostedPanel browserBatchPanel;

        private HostedPanel batchProcessorPanel;

        //---------------------

        private SimplePanel localFoldersPanelContent;

        private System.Windows.Forms.Panel pnlLocalBrowserRecursive;

        private TextBox txtLocalBrowserDirectoryPath;

        private ZalbeTia.CheckBox chkRecursiveSearch;

        private ZalbeTia.Button btnAddFiles;

        private System.Windows.Forms.Panel pnlBrowserFile;

        private ZalbeTia.RadioButton radBrowserFile;

        private ZalbeTia.RadioButton radBrowserFolder;

        private ZalbeTia.RadioButton radBrowserAlbumSelected;

        private ZalbeTia.RadioButton radBrowserAlbumCurrent;

        private Header headerFiles;

        private System.Windows.Forms.Panel pnlBrowserAlbum;

        private ZalbeTia.RadioButton radBrowserSelectedFolders;

        private ZalbeTia.RadioButton radBrowserContent;

        //---------------------

        private SimplePanel albumsPanelContent;

        private ControlHider ctrlHider;

        private AlbumsShowroom lstAlbums;

        private ContextMenuStrip mnuLocal;

        private ToolStripMenuItem mnuLocalRefreshSubtree;

        private ToolStripMenuItem mnuLocalAddSubdirectoriesRecursive;

        private ToolStripMenuItem mnuLocalAddMixSubdirectoriesRecursive;

        private ToolStripMenuItem mnuLocalProperties;

        private FolderTreeView tvLocalBrowser;

        /// <summary>
        /// Its value is the tree's item height; LoadPanelState restores it from configuration and
        /// SavePanelState stores it back.
        /// </summary>
        private HorizontalTrackBar trkFoldersRowHeight;

        private System.Windows.Forms.Panel pnlLocalButtons;

        private IconButton btnFoldersExpand;

        private IconButton btnFoldersCollapse;

        private ContextMenuStrip mnuBatch;

        private ToolStripMenuItem mnuBatchRemoveFolders;

        private ToolStripMenuItem mnuBatchDeleteFolders;

        private ToolStripMenuItem mnuBatchDeleteFiles;

        private ZalbeTia.Components.ToolTip tipToolActions;

        private ToolStripMenuItem mnuLocalDelete;

        private ToolStripMenuItem mnuLocalNew;

        private ToolStripSeparator mnuLocalSep2;

        private ToolStripMenuItem mnuBatchSelect;

        private ToolStripMenuItem mnuBatchUnselect;

        private ToolStripSeparator mnuLocalSep1;

        private ToolStripMenuItem mnuLocalReports;

        /// <summary>
        /// Its checked state is always kept as the inverse of ShowFoldersWithImagesOnly, so checked
        /// means all folders are listed.
        /// </summary>
        private ZalbeTia.CheckBox chkFolderShowOnlyFolderWithImages;

        private ToolStripSeparator mnuBatchSep2;

        private ToolStripMenuItem mnuBatchReports;

        private ToolStripMenuItem mnuLocalCollapseAll;

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Subscribes to two static event sources, the configuration and the file-system watchers,
        /// so updates reach this panel from outside it.
        /// </summary>
        public ShowroomPanel()
        {
            // Runs first because the following lines already use lstAlbums and the other control
            // fields.
            this.InitializeComponent();
            this.lstAlbums.LoadDataFile(ShowroomPanel.Configuration.AlbumsDataFilePath);
            // Cached once for folder searches; see SupportedImageExtensions.
            this.SupportedImageExtensions = MainApplication.Configuration.GetSupportedImageFilesExtensions(TextHelpers.DecodeBase64Text("KgAuAA=="), string.Empty);
            MainApplication.Configuration.ParameterChanged += OnConfigurationParameterChanged;
            FileSystemWatchers.FileSystemContentChanged += OnFileSystemContentChanged;
            // Attaches the update-list handlers and sets their common interval.
            InitializeUpdateLists();
        }

        #endregion

        #region File system watcher

        /// <summary>
        /// Sorts a watcher event by change type. Created and Deleted events only queue paths for a
        /// delayed update. Renamed events go to the host at once. Other change types fall through
        /// and are ignored.
        /// </summary>
        private void OnFileSystemContentChanged(object sender, ContentChangedEventArgs ccea)
        {
            if (suppressEvents)
            {
                return;
            }
            ContentChangedEventArgs hp = ccea;

            switch (hp.EventArgs.ChangeType)
            {
                case WatcherChangeTypes.Created:
                    FileSystemEventArgs fsea = ccea.EventArgs as FileSystemEventArgs;
                    string path = fsea.FullPath;
                    // File.Exists is false for a directory, so a newly created folder queues
                    // nothing; only new files mark their parent folder as changed.
                    if (File.Exists(path))
                    {
                        FileInfo fi = new FileInfo(fsea.FullPath);
                        this.changedFolders.Add(fi.Directory.FullName);
                    }
                    break;
                case WatcherChangeTypes.Deleted:
                    FileSystemEventArgs fsea_d = ccea.EventArgs;
                    FileInfo file = new FileInfo(fsea_d.FullPath);
                    // The path is already gone, so its type cannot be checked; a missing extension
                    // is taken to mean a folder. Example: deleting C:\Pics\Trip queues that path
                    // for removal, while deleting C:\Pics\a.jpg queues C:\Pics for refresh. A
                    // folder whose name contains a dot counts as a file here.
                    if (file.Extension == string.Empty)
                    {
                        this.deletedFolders.Add(file.FullName);
                    }
                    else
                    {
                        this.changedFolders.Add(file.Directory.FullName);
                    }
                    break;
                case WatcherChangeTypes.Renamed:
                    RenamedEventArgs rea = ccea.EventArgs as RenamedEventArgs;
                    // A rename is passed straight to the host with old and new full paths, without
                    // the delay the other cases get.
                    this.showroomEnviroment.Host.RenamePath(rea.OldFullPath, rea.FullPath);
                    break;
            }

        }

        #endregion

        #region Interface/Assitant

        private void InitializeUpdateLists()
        {
            // Both lists share one interval of 500, so bursts of events within that span reach the
            // host as one pass per list.
            this.changedFolders.Interval = this.deletedFolders.Interval = 500;
            this.changedFolders.Update += this.OnChangedFoldersUpdate;
            this.deletedFolders.Update += this.OnDeletedFoldersUpdate;
        }

        /// <summary>
        /// Refreshes the folders whose content changed in the file system.
        /// The list is updated sequentially after short timeout, once a file system event occurs.
        /// </summary>
        private void OnChangedFoldersUpdate(object sender, EventArgs e)
        {
            {
                // Each folder is refreshed on its own, and any exception from one is swallowed so
                // the remaining folders still refresh.
                foreach (string folder in this.changedFolders)
                {
                    try
                    {
                        this.showroomEnviroment.Host.RefreshFolder(folder);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Removes the folders which are no longer present in the file system.
        /// The list is updated sequentially after short timeout, once a file system event occurs.
        /// </summary>
        private void OnDeletedFoldersUpdate(object sender, EventArgs e)
        {
            foreach (string folder in this.deletedFolders)
            {
                // Paths the host never showed are skipped, so deleting an unrelated folder does
                // nothing here.
                if (showroomEnviroment.Host.ContainsFolder(folder))
                {
                    showroomEnviroment.Host.RemoveFolder(folder);
                }
            }
        }

        /// <summary>
        /// For the matching parameter names, re-syncs the images-only checkbox under the guard flag
        /// and reloads the tree roots from the current pictures folders. Other names are ignored.
        /// </summary>
        private void OnConfigurationParameterChanged(object sender, ParameterChangedEventArgs e)
        {
            if (e.Name == TextHelpers.DecodeBase64Text("UABpAGMAdAB1AHIAZQBzAEYAbwBsAGQAZQByAHMA") ||
                e.Name == TextHelpers.DecodeBase64Text(""))
            {
                this.settingShowFoldersImages = true;
                this.chkFolderShowOnlyFolderWithImages.Checked = !MainApplication.Configuration.ShowFoldersWithImagesOnly;
                this.settingShowFoldersImages = false;
                List<string> roots = MainApplication.Configuration.PicturesFolders;
                this.LoadFolderRoots(roots);
            }

        }

        #endregion

        #region Panel state

        private ShowroomHost CurrentHost
        {
            get { return this.showroomEnviroment.Host; }
        }

        /// <summary>
        /// The setup block runs only while the host reports itself uninitialised. In that block the
        /// album view is refreshed, the host is initialised, the saved environment is loaded and
        /// the host is started, in that order. Every call then re-syncs the checkbox, files panel,
        /// status details and folder tree.
        /// </summary>
        public override void LoadPanelState()
        {
            // Shown again (after another panel), the showroom resumes the view it has.
            if (!this.showroomEnviroment.Host.Initialized)
            {
                this.lstAlbums.RefreshView();
                this.showroomEnviroment.Host.Initialize();
                this.showroomEnviroment.LoadShowroomEnviroment();
                this.showroomEnviroment.Host.Start();
            }

            {
                this.settingShowFoldersImages = true;
                this.chkFolderShowOnlyFolderWithImages.Checked = !MainApplication.Configuration.ShowFoldersWithImagesOnly;
                this.settingShowFoldersImages = false;
            }

            this.FilesPanelVisible = ShowroomPanel.Configuration.ShowFilesPanel;
            this.tabbedHost.Visible = this.FilesPanelVisible;
            {
                // Passes the host's current board count into the status details through a decoded
                // format text.
                this.Host.UpdateExtraDetails(TextHelpers.DecodeBase64Text("UwBoAG8AdwByAG8AbwBtAA=="), string.Format(TextHelpers.DecodeBase64Text("ewAwAH0AIABiAG8AYQByAGQAcwAgAGwAbwBhAGQAZQBkAA=="), this.CurrentHost.Boards.Count));
            }

            {
                // The cache folder is assigned before the roots are loaded, so the tree already
                // has it when LoadFolderRoots adds them.
                this.tvLocalBrowser.CacheFolder = MainApplication.Configuration.FoldersCache;
                List<string> roots = MainApplication.Configuration.PicturesFolders;
                this.LoadFolderRoots(roots);
                this.trkFoldersRowHeight.Value = ShowroomPanel.Configuration.LocalFoldersItemHeight;
                // The saved height is copied to the tree explicitly as well as to the track bar.
                this.tvLocalBrowser.ItemHeight = this.trkFoldersRowHeight.Value;
            }

            base.LoadPanelState();
        }

        /// <summary>
        /// Aborts any tree work in progress and clears the roots before rebuilding them. Each
        /// listed folder that no longer exists is skipped without a message. The last argument
        /// passes the inverse of the images-only setting, so the tree and the checkbox follow the
        /// same rule.
        /// </summary>
        private void LoadFolderRoots(List<string> folders)
        {
            this.tvLocalBrowser.Abort();
            this.tvLocalBrowser.ClearRoots();
            this.tvLocalBrowser.GetRoots();
            foreach (string folder in folders)
            {
                if (Directory.Exists(folder))
                {
                    this.tvLocalBrowser.AddRoot(folder, MainApplication.Configuration.GetSupportedImageFilesExtensions(), 1, !MainApplication.Configuration.ShowFoldersWithImagesOnly);
                }
            }
        }

        /// <summary>
        /// Tree work is aborted before its cache changes are flushed and compacted. The row height,
        /// album view scale, environment and files-panel flag are then stored before the base save
        /// runs.
        /// </summary>
        public override void SavePanelState()
        {
            this.tvLocalBrowser.Abort();
            this.tvLocalBrowser.FlushCacheChanges();
            this.tvLocalBrowser.CompactCacheFolder();

            ShowroomPanel.Configuration.LocalFoldersItemHeight = this.trkFoldersRowHeight.Value;
            this.lstAlbums.SaveViewScale();
            this.showroomEnviroment.SaveShowroomEnviroment();
            ShowroomPanel.Configuration.ShowFilesPanel = this.FilesPanelVisible;
            base.SavePanelState();
        }

        #endregion

        #region Viewing

        /// <summary>
        /// Runs the viewer as a modal dialog, so this call returns only after it closes. The viewer
        /// is disposed here because a form shown with ShowDialog is only hidden when closed.
        /// </summary>
        public void ViewImage(string currentFile, List<string> filesCollection)
        {
            this.imageViewer = new ImageViewer();
            this.imageViewer.FilesList = filesCollection;
            this.imageViewer.LoadImage(currentFile);
            this.imageViewer.ShowDialog(this);
            this.imageViewer.Dispose();
        }

        /// <summary>
        /// Convenience overload: takes the engine type from the showroom configuration and always
        /// turns transitions on.
        /// </summary>
        public void StartSlideshow(string[] collection, string imagePath)
        {
            this.StartSlideshow
            (
                collection,
                imagePath,
                ShowroomPanel.Configuration.SlideshowEngineType,
                true
            );
        }

        public void StartSlideshow
        (
            string[] collection,
            string imagePath,
            EngineType engineType,
            bool transitions
        )
        {
            this.showroomEnviroment.StartSlideshow(collection, imagePath, engineType, transitions);
        }

        #endregion

        #region File system methods

        /// <summary>
        /// Static, so other code can call it without a panel. A failure to open the properties
        /// window is shown in an error box with the exception message appended instead of being
        /// thrown.
        /// </summary>
        public static void DisplayFileProperties(string path)
        {
            try
            {
                string target = path;
                Files.DisplayFilePropertiesWindow(target);
            }
            catch (Exception exc)
            {
                string message =
                    TextHelpers.DecodeBase64Text("QwBhAG4AbgBvAHQAIABzAGgAbwB3ACAAdABoAGUAIABwAHIAbwBwAGUAcgB0AGkAZQBzADoAIAA=") + exc.Message;
                string caption =
                    TextHelpers.DecodeBase64Text("RQByAHIAbwByAA==");
                MsgBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        #endregion

        #region Panel

        /// <summary>
        /// F2 starts a folder rename, and the key is still passed on to the environment and the
        /// base class afterwards, so they see F2 as well.
        /// </summary>
        public override void OnKeyDownPreview(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F2:
                    RenameSelectedFolder();
                    break;
            }
            this.showroomEnviroment.PerformKeyDown(e);
            base.OnKeyDownPreview(e);
        }

        public override void OnKeyUpPreview(KeyEventArgs e)
        {
            this.showroomEnviroment.PerformKeyUp(e);
            base.OnKeyUpPreview(e);
        }

        /// <summary>
        /// Selecting the batch processor tab resumes the image source; any other tab stops it.
        /// </summary>
        private void OnHostedPanelSelected(object sender, HostedPanelEventArgs e)
        {
            if (e.SelectedPanel == this.batchProcessorPanel)
            {
                this.imageSource.SetPaused(false);
            }
            else if (this.imageSource != null)
            {
                this.imageSource.Stop();
            }
        }

        /// <summary>
        /// The base abort runs first, then the environment's controller is released and any image
        /// source is stopped.
        /// </summary>
        public override void AbortAllOperations()
        {
            base.AbortAllOperations();
            this.showroomEnviroment.ReleaseController();
            if (this.imageSource != null)
            {
                this.imageSource.Stop();
            }
        }

        #endregion

        #region Layout

        private void OnToggleFilesPanel(object sender, EventArgs e)
        {
            this.FilesPanelVisible = !this.FilesPanelVisible;
        }

        #endregion

        #region Batch

        /// <summary>
        /// The second argument is true when the image source already holds files.
        /// </summary>
        private void StartBatch()
        {
            this.showroomEnviroment.Host.StartBatch(this.imageSource, !this.imageSource.IsEmpty(), this.GetSourceDescription());
        }

        /// <summary>
        /// Builds two lines. The first names the chosen source, testing the options in the same
        /// order as CollectSourceFiles: last results first, then current boards, selected albums,
        /// folders, and finally a single folder with an optional recursive suffix. The second line
        /// is the source's own parameter text. Example: with the folder option and the
        /// selected-folders sub-option checked, two text pieces are appended before the line break.
        /// </summary>
        private string GetSourceDescription()
        {
            StringBuilder hb = new StringBuilder();
            hb.Append(TextHelpers.DecodeBase64Text("UwBlAGEAcgBjAGgAIABpAG4AOgAgAA=="));
            if (this.imageSource.UseLastResults())
            {
                hb.Append(TextHelpers.DecodeBase64Text("TABhAHMAdAAgAHIAZQBzAHUAbAB0AHMA"));
            }
            else if (this.radBrowserAlbumCurrent.Checked)
            {
                hb.Append(TextHelpers.DecodeBase64Text("QgBvAGEAcgBkAHMA"));
            }
            else if (this.radBrowserAlbumSelected.Checked)
            {
                hb.Append(TextHelpers.DecodeBase64Text("QQBsAGIAdQBtAHMA"));
            }
            else if (this.radBrowserFolder.Checked)
            {
                if (this.radBrowserSelectedFolders.Checked)
                {
                    hb.Append(TextHelpers.DecodeBase64Text("QQBsAGwAIAA="));
                }
                else
                {
                    hb.Append(TextHelpers.DecodeBase64Text("UwBlAGwAZQBjAHQAZQBkACAA"));
                }
                hb.Append(TextHelpers.DecodeBase64Text("ZgBvAGwAZABlAHIAcwA="));
            }
            else
            {
                hb.Append(TextHelpers.DecodeBase64Text("QQAgAGYAbwBsAGQAZQByAA=="));
                if (this.chkRecursiveSearch.Checked)
                {
                    hb.Append(TextHelpers.DecodeBase64Text("IABpAG4AYwBsAHUAZABpAG4AZwAgAHMAdQBiAGQAaQByAGUAYwB0AG8AcgBpAGUAcwA="));
                }
            }

            hb.AppendLine();

            {
                hb.Append(TextHelpers.DecodeBase64Text("UABhAHIAYQBtAGUAdABlAHIAcwA6ACAA"));
                hb.Append(this.imageSource.GetParametersDescription());
            }

            return hb.ToString();
        }

        #endregion

        #region Montage

        /// <summary>
        /// Returns false only when the single-folder search path is invalid, after telling the
        /// user; every other branch returns true. Its branch order must stay in step with
        /// GetSourceDescription so the description matches the collected files.
        /// </summary>
        private bool CollectSourceFiles()
        {
            {
                // Stops the source before its file list is replaced.
                this.imageSource.Stop();
            }

            if (this.imageSource.UseLastResults())
            {
                // Takes the paths of the thumbnails on the host board tied to this image source.
                Board board = this.showroomEnviroment.Host.GetBoard(this.imageSource);
                this.imageSource.SetFiles(board.Thumbnails.GetPaths());
            }
            else if (this.radBrowserAlbumCurrent.Checked)
            {
                this.imageSource.SetFiles(this.showroomEnviroment.Host.FileList);
            }
            else if (this.radBrowserAlbumSelected.Checked)
            {
                List<string> files = this.lstAlbums.GetAlbumImages();
                this.imageSource.SetFiles(files);
            }
            else if (this.radBrowserFolder.Checked)
            {
                if (this.radBrowserSelectedFolders.Checked)
                {
                    this.imageSource.SetFiles(this.tvLocalBrowser.GetFilesList());
                }
                else
                {
                    List<string> folders = this.tvLocalBrowser.GetSelectionFilesList();
                    this.imageSource.SetFiles(folders);
                }
            }
            else
            {
                string searchPath = this.txtLocalBrowserDirectoryPath.Text;
                // Directory.Exists is false for empty text too, so a blank path box also ends
                // here.
                if (System.IO.Directory.Exists(searchPath) == false)
                {
                    string msg = TextHelpers.DecodeBase64Text("UwBlAGEAcgBjAGgAIABwAGEAdABoACAAaQBzACAAaQBuAHYAYQBsAGkAZAAgAG8AcgAgAGUAbQBwAHQAeQAuAA0ACgBQAGwAZQBhAHMAZQAgAGMAaABhAG4AZwBlACAAYQBuAGQAIAB0AHIAeQAgAGEAZwBhAGkAbgAuAA==");
                    string caption = TextHelpers.DecodeBase64Text("SQBuAHYAYQBsAGkAZAAgAFMAZQBhAHIAYwBoACAAUABhAHQAaAA=");
                    MsgBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Stop, this);
                    return false;
                }
                else
                {
                    bool recursive = this.chkRecursiveSearch.Checked;

                    // Uses the extension list cached in the constructor together with the
                    // recursive checkbox.
                    this.imageSource.SearchFolder(searchPath, SupportedImageExtensions, recursive);
                }
            }
            return true;
        }

        /// <summary>
        /// Starts the dialog at the current path when one is typed; the text changes only when the
        /// user confirms with OK.
        /// </summary>
        private void OnBrowseFolderClick(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (!string.IsNullOrEmpty(this.txtLocalBrowserDirectoryPath.Text))
            {
                fbd.SelectedPath = this.txtLocalBrowserDirectoryPath.Text;
            }
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                this.txtLocalBrowserDirectoryPath.Text = fbd.SelectedPath;
            }
            fbd.Dispose();
        }

        #endregion

        #region Montage region changed

        /// <summary>
        /// The folder sub-options are shown only while the folder option is chosen.
        /// </summary>
        private void OnBrowserFolderCheckedChanged(object sender, EventArgs e)
        {
            this.pnlBrowserAlbum.Visible = this.radBrowserFolder.Checked;
        }

        /// <summary>
        /// The recursive option and path box are shown only while the single-folder option is
        /// chosen.
        /// </summary>
        private void OnBrowserFileCheckedChanged(object sender, EventArgs e)
        {
            this.pnlLocalBrowserRecursive.Visible = this.radBrowserFile.Checked;
        }

        private void OnCollectFilesClick(object sender, EventArgs e)
        {
            this.CollectSourceFiles();
        }

        private void OnStartBatchClick(object sender, EventArgs e)
        {
            this.StartBatch();
        }

        #endregion

        #region Albums Region

        /// <summary>
        /// With more than one album selected, every selected album is opened; otherwise only
        /// SelectedAlbum is opened.
        /// </summary>
        private void OnOpenAlbumClick(object sender, EventArgs e)
        {
            if (this.lstAlbums.SelectedCount > 1)
            {
                foreach (Album album in this.lstAlbums.GetSelectedAlbums())
                {
                    this.showroomEnviroment.Host.AddAlbum(album);
                }
            }
            else
            {
                this.showroomEnviroment.Host.AddAlbum(this.lstAlbums.SelectedAlbum);
            }
        }

        /// <summary>
        /// Toggles zoom: a focused board is unfocused through its collection, any other board is
        /// focused. An album that is not open has no board, so nothing happens.
        /// </summary>
        private void OnZoomAlbumClick(object sender, EventArgs e)
        {
            if (!this.showroomEnviroment.Host.IsAlbumOpen(this.lstAlbums.SelectedAlbum))
            {
                return;
            }
            Board board = this.showroomEnviroment.Host.GetBoard(this.lstAlbums.SelectedAlbum);
            if (board.Focused)
            {
                board.BoardCollection.UnFocus();
            }
            else
            {
                board.Focus();
            }
        }

        private void OnAlbumDetailsClick(object sender, EventArgs e)
        {
            this.lstAlbums.ShowAlbumDetails(this.lstAlbums.SelectedAlbum);
        }

        /// <summary>
        /// The confirmation names the album's title for a single selection, or puts the count first
        /// for several. Example: with 3 albums selected, the text starts with 3. Cancel leaves
        /// everything as it is. Each removed album that is open also has its board closed.
        /// </summary>
        private void OnRemoveAlbumClick(object sender, EventArgs e)
        {
            Album album = this.lstAlbums.SelectedAlbum;
            string target;
            if (this.lstAlbums.SelectedCount == 1)
            {
                target = string.Format(TextHelpers.DecodeBase64Text("IgB7ADAAfQAiAA=="), album.Title);
            }
            else
            {
                target = this.lstAlbums.SelectedCount + TextHelpers.DecodeBase64Text("IABhAGwAYgB1AG0AcwA=");
            }
            string msg = TextHelpers.DecodeBase64Text("UgBlAG0AbwB2AGUAIAA=") + target + TextHelpers.DecodeBase64Text("PwA=");
            if (MsgBox.Show(msg, TextHelpers.DecodeBase64Text("UgBlAG0AbwB2AGUA"), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, this) == DialogResultType.Cancel)
            {
                return;
            }

            if (this.lstAlbums.SelectedCount > 1)
            {
                foreach (Album item in this.lstAlbums.GetSelectedAlbums())
                {
                    this.lstAlbums.RemoveAlbum(item);
                    if (this.showroomEnviroment.Host.IsAlbumOpen(item))
                    {
                        this.showroomEnviroment.Host.CloseAlbum(item);
                    }
                }
            }
            else
            {
                this.lstAlbums.RemoveAlbum(album);
                if (this.showroomEnviroment.Host.IsAlbumOpen(album))
                {
                    this.showroomEnviroment.Host.CloseAlbum(album);
                }
            }
        }

        /// <summary>
        /// Reuses items of the local folder menu for albums. The add-subdirectories item is shown
        /// only for an open album, with its text set by whether the board is focused. The
        /// properties item is shown only for a closed album.
        /// </summary>
        private void OnAlbumContextMenuOpening(object sender, AlbumEventArgs e)
        {
            bool open = this.showroomEnviroment.Host.IsAlbumOpen(e.GetAlbum());
            this.mnuLocalAddSubdirectoriesRecursive.Visible = open;
            this.mnuLocalProperties.Visible = !open;
            if (open)
            {
                Board board = this.showroomEnviroment.Host.GetBoard(e.GetAlbum());
                this.mnuLocalAddSubdirectoriesRecursive.Text = board.Focused
                    ? TextHelpers.DecodeBase64Text("WgBvAG8AbQAgAE8AdQB0AA==")
                    : TextHelpers.DecodeBase64Text("WgBvAG8AbQAgAEkAbgA=");
            }
        }

        /// <summary>
        /// Double-clicking an open album focuses its board; a closed album is left as it is.
        /// </summary>
        private void OnAlbumDoubleClick(object sender, AlbumEventArgs e)
        {
            if (this.showroomEnviroment.Host.IsAlbumOpen(e.GetAlbum()))
            {
                Board board = this.showroomEnviroment.Host.GetBoard(e.GetAlbum());
                board.Focus();
            }
        }

        /// <summary>
        /// A null album leaves the details unchanged. Otherwise the details are built as the
        /// description line (if any), the image count (only when above zero), then the created and
        /// modified dates in short form.
        /// </summary>
        private void OnAlbumSelected(object sender, AlbumEventArgs e)
        {
            Album album = e.GetAlbum();

            if (album != null)
            {
                string title = string.Format(TextHelpers.DecodeBase64Text("ewAwAH0A"), album.Title);
                StringBuilder sb = new StringBuilder();
                if (!string.IsNullOrEmpty(album.Description))
                {
                    sb.AppendLine(album.Description);
                }
                if (album.Images.Count > 0)
                {
                    sb.AppendFormat(TextHelpers.DecodeBase64Text("SQBtAGEAZwBlAHMAOgAgAHsAMAB9AA=="), album.Images.Count);
                    sb.AppendLine();
                }
                sb.AppendFormat(TextHelpers.DecodeBase64Text("QwByAGUAYQB0AGUAZAA6ACAAewAwAH0A"), album.DateCreated.ToShortDateString());
                sb.AppendLine();
                sb.AppendFormat(TextHelpers.DecodeBase64Text("TABhAHMAdAAgAG0AbwBkAGkAZgBpAGUAZAA6ACAAewAwAH0A"), album.DateModified.ToShortDateString());
                base.Host.UpdateExtraDetails(title, sb.ToString());
            }
        }

        #endregion

        #region Local folders

        /// <summary>
        /// A click on any folder node adds that node's path to the host.
        /// </summary>
        private void OnFolderNodeMouseClick(object sender, GraphicTreeNodeMouseClickEventArgs e)
        {
            FolderTreeNode node = (FolderTreeNode)e.Node;
            this.showroomEnviroment.Host.AddFolder(node.LogicalNode.Path);
        }

        /// <summary>
        /// With no node under the pointer, the menu is cancelled. With one node selected, the
        /// delete items need child nodes, root nodes cannot be selected or unselected, and
        /// single-item entries are shown. With several nodes selected, those entries are hidden and
        /// the remaining items are enabled. Collapse-all and reports always need the clicked node
        /// to have children.
        /// </summary>
        private void OnFolderContextMenuOpening(object sender, GraphicTreeViewCancelEventArgs e)
        {
            if (e.Node == null)
            {
                e.Cancel = true;
                return;
            }
            FolderTreeNode node = e.Node as FolderTreeNode;
            if (this.tvLocalBrowser.Selection.Count == 1)
            {
                this.mnuBatchDeleteFolders.Enabled = this.mnuBatchDeleteFiles.Enabled = node.Nodes.Count > 0;
                this.mnuLocalDelete.Visible = this.mnuBatchSelect.Visible = this.mnuLocalNew.Visible = this.mnuLocalSep1.Visible = true;
                this.mnuBatchSelect.Enabled = this.mnuBatchUnselect.Enabled = !(node.LogicalNode is RootFolderTreeNode);
            }
            else
            {
                this.mnuBatchDeleteFolders.Enabled = this.mnuBatchDeleteFiles.Enabled = true;
                this.mnuBatchSelect.Enabled = this.mnuBatchUnselect.Enabled = true;
                this.mnuLocalDelete.Visible = this.mnuBatchSelect.Visible = this.mnuLocalNew.Visible = this.mnuLocalSep1.Visible = false;
            }
            this.mnuLocalCollapseAll.Enabled = this.mnuBatchReports.Enabled = node.Nodes.Count > 0;
        }

        /// <summary>
        /// The three add handlers differ only in the two flags passed with the current tree
        /// selection.
        /// </summary>
        private void OnAddFoldersClick(object sender, EventArgs e)
        {
            this.showroomEnviroment.AddFolders(this.tvLocalBrowser.Selection, true, false);
        }

        private void OnAddFoldersRecursiveClick(object sender, EventArgs e)
        {
            this.showroomEnviroment.AddFolders(this.tvLocalBrowser.Selection, true, true);
        }

        private void OnAddSubfoldersRecursiveClick(object sender, EventArgs e)
        {
            this.showroomEnviroment.AddFolders(this.tvLocalBrowser.Selection, false, true);
        }

        #endregion

        #region Folders filter

        /// <summary>
        /// Applied to the tree at once; the value is saved only by SavePanelState.
        /// </summary>
        private void OnFoldersRowHeightChanged(object sender, EventArgs e)
        {
            int rowHeight = this.trkFoldersRowHeight.Value;
            this.tvLocalBrowser.ItemHeight = rowHeight;
        }

        private void OnFoldersExpandClick(object sender, EventArgs e)
        {
            this.tvLocalBrowser.ExpandAll();
        }

        private void OnFoldersCollapseClick(object sender, EventArgs e)
        {
            this.tvLocalBrowser.CollapseAll();
        }

        /// <summary>
        /// Ignored while the guard flag is set. Otherwise the inverted checkbox state becomes the
        /// setting and the roots are reloaded under it.
        /// </summary>
        private void OnShowOnlyFoldersWithImagesChanged(object sender, EventArgs e)
        {
            if (this.settingShowFoldersImages)
            {
                return;
            }
            MainApplication.Configuration.ShowFoldersWithImagesOnly = !this.chkFolderShowOnlyFolderWithImages.Checked;
            this.LoadFolderRoots(MainApplication.Configuration.PicturesFolders);
        }

        #endregion

        #region New folder

        /// <summary>
        /// While the images-only filter is on, the user is asked first. OK checks the box, which
        /// through OnShowOnlyFoldersWithImagesChanged turns the filter off and reloads the tree.
        /// The method then returns without creating a folder, so a second click is needed.
        /// </summary>
        private void OnNewFolderClick(object sender, EventArgs e)
        {
            if (MainApplication.Configuration.ShowFoldersWithImagesOnly)
            {
                string msg = TextHelpers.DecodeBase64Text("QQAgAG4AZQB3ACAAZgBvAGwAZABlAHIAIABoAG8AbABkAHMAIABuAG8AIABpAG0AYQBnAGUAcwAgAHkAZQB0ACwAIABzAG8AIABpAHQAIABpAHMAIABzAGUAZQBuACAAbwBuAGwAeQAgAHcAaABlAG4AIABhAGwAbAAgAHQAaABlACAAZgBvAGwAZABlAHIAcwAgAGEAcgBlACAAcwBoAG8AdwBuAC4AIABTAGgAbwB3ACAAYQBsAGwAIAB0AGgAZQAgAGYAbwBsAGQAZQByAHMAPwA=");
                string caption = TextHelpers.DecodeBase64Text("RgBvAGwAZABlAHIAcwAgAEQAaQBzAHAAbABhAHkA");
                if (MsgBox.Show(msg, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, this) == DialogResultType.Cancel)
                {
                    return;
                }
                chkFolderShowOnlyFolderWithImages.Checked = true;
                return;
            }


            // A folder is created only when exactly one node is selected; it goes inside that
            // node's path.
            if (this.tvLocalBrowser.Selection.Count == 1)
            {
                FolderTreeNode selectedNode = this.tvLocalBrowser.Selection[0] as FolderTreeNode;
                string folder = selectedNode.LogicalNode.Path;
                DirectoryInfo di = new DirectoryInfo(folder);


                string msg = TextHelpers.DecodeBase64Text("QQBkAGQAIABuAGUAdwAgAGYAbwBsAGQAZQByAD8A");
                string caption = TextHelpers.DecodeBase64Text("QQBkAGQA");
                DialogResultType res = MsgBox.Show(msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, this);
                if (DialogResultType.Yes == res)
                {
                    try
                    {
                        string prefix = TextHelpers.DecodeBase64Text("TgBlAHcAIABGAG8AbABkAGUAcgA=");
                        string dirStr = prefix;
                        // Keeps the base name if it is free; otherwise it formats the base name
                        // with a counter starting at 0 until a free name is found. Example: if the
                        // base name and the counter-0 name both exist, counter 1 is used.
                        for (int i = 0; System.IO.Directory.Exists(System.IO.Path.Combine(di.FullName, dirStr)); i++)
                        {
                            dirStr = string.Format(TextHelpers.DecodeBase64Text("ewAwAH0AIAAoAHsAMQB9ACkA"), prefix, i);
                        }
                        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(di.FullName, dirStr));
                    }
                    catch (Exception exc)
                    {
                        // Any failure while naming or creating the folder is shown in an error box
                        // instead of being thrown.
                        MsgBox.Show(TextHelpers.DecodeBase64Text("VQBuAGEAYgBsAGUAIAB0AG8AIABhAGQAZAAgAGYAbwBsAGQAZQByADoADQAKAA0ACgA=") + exc.Message, TextHelpers.DecodeBase64Text("RQByAHIAbwByAA=="), MessageBoxButtons.OK, MessageBoxIcon.Hand, this);
                    }
                }
            }
        }

        #endregion

        #region Address bar

        /// <summary>
        /// Same path as F2 in OnKeyDownPreview.
        /// </summary>
        private void OnRenameFolderClick(object sender, EventArgs e)
        {
            this.RenameSelectedFolder();
        }

        #endregion

        #region New directory and file

        /// <summary>
        /// Refreshes every selected node, not just the one that was clicked.
        /// </summary>
        private void OnRefreshFoldersClick(object sender, EventArgs e)
        {
            GraphicTreeNodeSelectionCollection dtnc = this.tvLocalBrowser.Selection;
            foreach (GraphicTreeNode gtn in dtnc)
            {
                FolderTreeNode ftn = gtn as FolderTreeNode;
                ftn.RefreshNode();
            }
        }

        private void OnExpandFoldersClick(object sender, EventArgs e)
        {
            GraphicTreeNodeSelectionCollection dtnc = this.tvLocalBrowser.Selection;
            foreach (GraphicTreeNode gtn in dtnc)
            {
                gtn.ExpandAll();
            }
        }

        private void OnCollapseFoldersClick(object sender, EventArgs e)
        {
            GraphicTreeNodeSelectionCollection dtnc = this.tvLocalBrowser.Selection;
            foreach (GraphicTreeNode gtn in dtnc)
            {
                gtn.Collapse(false);
            }
        }

        /// <summary>
        /// Properties are shown only for a single selected folder.
        /// </summary>
        private void OnFolderPropertiesClick(object sender, EventArgs e)
        {
            if (this.tvLocalBrowser.Selection.Count == 1)
            {
                FolderTreeNode fn = this.tvLocalBrowser.Selection[0] as FolderTreeNode;
                DisplayFileProperties(fn.LogicalNode.Path);
            }
        }

        /// <summary>
        /// The caption includes the node's folder name, so each skipped root gets its own box.
        /// </summary>
        private void ShowRootFolderMessage(FolderTreeNode node)
        {
            string message = string.Format(TextHelpers.DecodeBase64Text("UgBvAG8AdAAgAGYAbwBsAGQAZQByACAAbgBvAGQAZQBzACAAYwBhAG4AbgBvAHQAIABiAGUAIABtAG8AZABpAGYAaQBlAGQALgA="));
            string caption = string.Format(TextHelpers.DecodeBase64Text("QwBhAG4AbgBvAHQAIABkAGUAbABlAHQAZQAgAHsAMAB9AA=="), node.LogicalNode.FolderData.Info.Name);
            MsgBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, this);
        }

        #endregion

        #region Selected items

        /// <summary>
        /// All paths are gathered before anything is deleted, so the loop over the selection ends
        /// before the file system changes. Root nodes show a message and are left out.
        /// </summary>
        private void OnDeleteFoldersClick(object sender, EventArgs e)
        {
            string msg = TextHelpers.DecodeBase64Text("RABlAGwAZQB0AGUAIAA=")
                + this.tvLocalBrowser.Selection.Count.ToString()
                + TextHelpers.DecodeBase64Text("IABmAG8AbABkAGUAcgAoAHMAKQAgAGEAbgBkACAAaQB0AHMAIABjAG8AbgB0AGUAbgB0AD8A");
            if (MsgBox.Show(msg, TextHelpers.DecodeBase64Text("RABlAGwAZQB0AGUAIABmAG8AbABkAGUAcgBzAA=="), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, this) != DialogResultType.Yes)
            {
                return;
            }

            List<string> folders = new List<string>();
            GraphicTreeNodeSelectionCollection dtnc = this.tvLocalBrowser.Selection;
            foreach (GraphicTreeNode gtn in dtnc)
            {
                FolderTreeNode ftn = gtn as FolderTreeNode;
                if (ftn.LogicalNode is RootFolderTreeNode)
                {
                    ShowRootFolderMessage(ftn);
                    continue;
                }
                folders.Add(ftn.LogicalNode.Path);
            }
            foreach (string path in folders)
            {
                // A child folder selected along with its parent is already gone once the parent is
                // deleted recursively; this check skips it.
                if (Directory.Exists(path))
                {
                    try
                    {
                        // Deletes recursively. A failure is reported for that folder only, and the
                        // loop continues with the rest.
                        Directory.Delete(path, true);
                    }
                    catch (Exception exc)
                    {
                        MsgBox.Show(TextHelpers.DecodeBase64Text("VQBuAGEAYgBsAGUAIAB0AG8AIABkAGUAbABlAHQAZQAgAGYAbwBsAGQAZQByADoADQAKAA0ACgA=") + exc.Message, TextHelpers.DecodeBase64Text("RQByAHIAbwByAA=="), MessageBoxButtons.OK, MessageBoxIcon.Hand, this);
                    }
                }
            }

        }

        /// <summary>
        /// Acts only on a single selected folder that is not a root node. The rename form opens
        /// modally at the mouse position and is disposed when it closes.
        /// </summary>
        private void RenameSelectedFolder()
        {
            if (this.tvLocalBrowser.Selection.Count == 1)
            {
                FolderTreeNode node = this.tvLocalBrowser.Selection[0] as FolderTreeNode;
                if (node.LogicalNode is RootFolderTreeNode)
                {
                    return;
                }
                FolderTreeNode fn = node;
                FolderRenameForm fpft = new FolderRenameForm(fn);
                fpft.Location = Control.MousePosition;
                fpft.ShowDialog(this);
                fpft.Dispose();
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the component container before the base class runs its own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
