using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using DPoint = System.Drawing.Point;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Dranefen;
using ZalbeTia;
using Dranefen.General;
using Dranefen.General.Threading;
using Dranefen.Showroom;
using Dranefen.Showroom.Albums;
using SearchPanel;
using SearchPlugin.Models;
using ProgressDialogs;
using MainApplication=Dranefen.General.MainApplication;
using Board=Dranefen.Showroom.Board;
using Thumbnail=Dranefen.Showroom.Thumbnail;
using FormationTypes=Dranefen.Showroom.BoardCollection.FormationTypes;

namespace ShowroomBoards
{
    /// <summary>
    /// Manages the boards of the showroom: folders, albums and search results.
    /// </summary>
    internal sealed partial class ShowroomHost : Dranefen.Showroom.InputShowroom
    {
        #region Fields

        /// <summary>
        /// Specifies the formation used to display the boards.
        /// </summary>
        public FormationTypes Formation;

        /// <summary>
        /// Specifies if the low video memory warning has already been displayed.
        /// </summary>
        private bool isVideoMemoryWarning;

        /// <summary>
        /// The disposed state of the showroom.
        /// </summary>
        private bool isAppDisposed;

        /// <summary>
        /// Specifies if the showroom is being disposed.
        /// </summary>
        private bool isInDispose;

        /// <summary>
        /// The count of boards queued for loading.
        /// </summary>
        private int progressThreadsCounter;

        private float thumbnailsLoadingProgress;

        /// <summary>
        /// A list of strings containing the supported image extensions.
        /// </summary>
        private string[] supportedExtensions;

        /// <summary>
        /// The color of the board title.
        /// </summary>
        private Color titleColor;

        /// <summary>
        /// The color of the board subtitle.
        /// </summary>
        private Color defaultFontColor;

        /// <summary>
        /// The color of the board information text.
        /// </summary>
        private Color hoverStateForeColor;

        /// <summary>
        /// The font used for the board title.
        /// </summary>
        private Font hoverStateTextFont;

        /// <summary>
        /// The font used for the board text.
        /// </summary>
        private Font boardTextFont;

        /// <summary>
        /// The format used to draw the board title.
        /// </summary>
        private StringFormat boardTextStringFormat;

        /// <summary>
        /// The format used to draw the other board texts.
        /// </summary>
        private StringFormat thumbnailTextStringFormat;

        /// <summary>
        /// The thread transferring the dropped images.
        /// </summary>
        private Thread transferThread;

        /// <summary>
        /// The dialog displaying the progress of a transfer.
        /// </summary>
        private ProgressForm progressForm;

        /// <summary>
        /// The boards whose texts are redrawn when the application is idle.
        /// </summary>
        private OnIdleUpdateList<Board> boardIconUpdates;

        /// <summary>
        /// Redraws the search results board periodically.
        /// </summary>
        private System.Timers.Timer refreshThumbnailErrorStatus;

        private Board currentBoard;

        private float searchProgress;

        private bool loadingCanceled;

        private bool progressFormCreated;

        private bool transferCanceled;

        private bool suppressUpdates;

        private bool isFirstLoad = true;

        /// <summary>
        /// Associates each board with the folder, album or search source it displays.
        /// </summary>
        private BoardRegistry registry = new BoardRegistry();

        #endregion

        #region Threading

        /// <summary>
        /// A ThreadQueueManager that handles the threads used to load the boards 
        /// in the background.
        /// </summary>
        private ThreadQueueManager LoadingBoardQueue = 
            new ThreadQueueManager(1);

        /// <summary>
        /// Contains the boards loaded in the background and not yet added to the showroom.
        /// </summary>
        private List<Board> unsortedBoards = new List<Board>();

        /// <summary>
        /// The size of each board's texture.
        /// </summary>
        private Size boardTextureSize = new Size(512, 512);

        /// <summary>
        /// The interval, in milliseconds, used to redraw the search results board.
        /// </summary>
        private int  refreshThumbnailErrorTimeout = 100;

        #region Transfer
        private ReferencedThumbnailCollection cutThumbs = new ReferencedThumbnailCollection();

        private bool isNormalMode = true;
        #endregion

        // Constructor.
        public ShowroomHost()
        {
            this.supportedExtensions = MainApplication.Configuration.GetSupportedImageFilesExtensions(
                TextHelpers.DecodeBase64Text("KgAuAA=="), string.Empty);

            this.InitializeComponent();

            CreateFonts();
            this.InitializeIconUpdates();
            this.InitializeRefreshTimer();
        }

        /// <summary>
        /// Gets the progress of the boards loading.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float ThumbnailsLoadingProgress
        {
            get { return thumbnailsLoadingProgress; }
        }

        /// <summary>
        /// Gets the board displaying the current search results.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Board ActiveBoard
        {
            get { return currentBoard; }
        }

        /// <summary>
        /// Gets if the showroom is being disposed.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDisposing
        {
            get { return isInDispose; }
        }

        /// <summary>
        /// Gets if the showroom has been disposed.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDisposed
        {
            get { return isAppDisposed; }
        }

        /// <summary>
        /// Gets or sets the size of the board textures.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size BoardSize
        {
            get { return boardTextureSize; }
            set 
            {
                boardTextureSize = value;
                CreateFonts();
            }
        }

        /// <summary>
        /// Gets or sets if the available video memory is checked before adding a board.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool MemoryCheckEnabled
        {
            get { return ShowroomPanel.Configuration.CheckAvailableMemory; }
            set { ShowroomPanel.Configuration.CheckAvailableMemory = value; }
        }

        /// <summary>
        /// Gets or sets if the count of loaded boards is limited.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool BoardsCountCheckEnabled
        {
            get { return ShowroomPanel.Configuration.CheckBoardsCount; }
            set { ShowroomPanel.Configuration.CheckBoardsCount = value; }
        }

        /// <summary>
        /// Gets or sets the maximum count of boards that the showroom can load.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MaxBoardsCount
        {
            get { return ShowroomPanel.Configuration.BoardsCountLimit; }
            set { ShowroomPanel.Configuration.BoardsCountLimit = value; }
        }

        /// <summary>
        /// Gets or sets the minimum amount of video memory that the showroom 
        /// will try to preserve while loading.
        /// </summary>
        [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MemoryLimit
        {
            get { return ShowroomPanel.Configuration.AvailableMemoryLimit; }
            set { ShowroomPanel.Configuration.AvailableMemoryLimit = value; }
        }

        /// <summary>
        /// Gets the interval, in milliseconds, used to redraw the search results board.
        /// </summary>
        public int GetRefreshIntervalMs()
        {
            return this.refreshThumbnailErrorTimeout;
        }

        /// <summary>
        /// Sets the interval, in milliseconds, used to redraw the search results board.
        /// </summary>
        public void SetRefreshIntervalMs(int value)
        {
            this.refreshThumbnailErrorTimeout = value;
            if (this.refreshThumbnailErrorStatus != null)
                this.refreshThumbnailErrorStatus.Interval = value;
        }

        #region Initialization Methods
        /// <summary>
        /// Creates the colors, fonts and formats used to draw the board texts.
        /// </summary>
        private void CreateFonts()
        {
            this.titleColor = Color.White;

            defaultFontColor = Color.White;
            hoverStateForeColor = Color.FromArgb(150, 150, 150);

            Fontexer.DefaultShadowColor = Color.FromArgb(128, Color.Black);

            hoverStateTextFont = new Font("", (int)(this.BoardSize.Height / 25.6),
                FontStyle.Bold | FontStyle.Italic);
            this.boardTextFont = new Font(TextHelpers.DecodeBase64Text("QwBlAG4AdAB1AHIAeQAgAEcAbwB0AGgAaQBjAA=="),
                (int)(this.BoardSize.Height / 51.2), FontStyle.Bold);

            boardTextStringFormat = new StringFormat();
            boardTextStringFormat.LineAlignment = StringAlignment.Near;

            thumbnailTextStringFormat = new StringFormat();
        }

        /// <summary>
        /// Subscribes to the events of the loading queue.
        /// </summary>
        private void InitializeComponent()
        {
            this.LoadingBoardQueue.AllThreadsAborted +=
                new EventHandler(this.OnAllThreadsAborted);
            this.LoadingBoardQueue.AllThreadsCompleted +=
                new EventHandler(this.OnAllThreadsCompleted);
            this.LoadingBoardQueue.ThreadThrewException +=
                new QueuedThreadExceptionHandler(this.OnQueuedThreadException);
        }

        /// <summary>
        /// Creates the list of boards whose texts are redrawn when the application is idle.
        /// </summary>
        private void InitializeIconUpdates()
        {
            this.boardIconUpdates = new OnIdleUpdateList<Board>();
            this.boardIconUpdates.Update += new EventHandler(this.OnBoardIconUpdates);
        }

        /// <summary>
        /// Creates the timer that redraws the search results board.
        /// </summary>
        private void InitializeRefreshTimer()
        {
            this.refreshThumbnailErrorStatus = new System.Timers.Timer();
            this.refreshThumbnailErrorStatus.Interval = this.refreshThumbnailErrorTimeout;
            // The board is redrawn on the control's thread.
            this.refreshThumbnailErrorStatus.SynchronizingObject = this;
            this.refreshThumbnailErrorStatus.Elapsed += new System.Timers.ElapsedEventHandler(this.RefreshThumbnailErrorStatusEvent);
        }
        #endregion

        #endregion

        #region Board Lookup

        /// <summary>
        /// Determines if a board displays the specified folder.
        /// </summary>
        public bool IsKnownFolder(string folderPath)
        {
            DirectoryInfo dir = new DirectoryInfo(folderPath);
            return this.registry.ContainsItem(dir.FullName);
        }

        /// <summary>
        /// Determines if a board displays the specified album.
        /// </summary>
        public bool ContainsAlbum(Album album)
        {
            return this.registry.ContainsItem(album);
        }

        /// <summary>
        /// Determines if a board displays the specified search source.
        /// </summary>
        public bool ContainsSource(ImageSource source)
        {
            return this.registry.ContainsItem(source);
        }

        /// <summary>
        /// Determines if the board is managed by the showroom.
        /// </summary>
        public bool ContainsBoard(Board board)
        {
            return this.registry.ContainsBoard(board);
        }

        /// <summary>
        /// Gets the path of the folder displayed in the board.
        /// </summary>
        public string GetBoardPath(Board board)
        {
            if (!this.ContainsBoard(board))
                throw new Exception("The board doesn't contain a folder path");

            return this.registry.GetItem(board) as string;
        }

        /// <summary>
        /// Gets the album displayed in the board.
        /// </summary>
        public Album GetBoardAlbum(Board board)
        {
            if (!this.ContainsBoard(board))
                throw new Exception("The board doesn't contain an album");

            return this.registry.GetItem(board) as Album;
        }

        /// <summary>
        /// Gets the search source displayed in the board.
        /// </summary>
        public ImageSource GetBoardSource(Board board)
        {
            if (!this.ContainsBoard(board))
                throw new Exception("The board doesn't contain a transferable group");

            return this.registry.GetItem(board) as ImageSource;
        }

        /// <summary>
        /// Gets the board displaying the specified item.
        /// </summary>
        public Board FindBoard(object item)
        {
            return this.registry.GetBoard(item);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a new board containing the specified folder's thumbnails at the end of the showroom.
        /// </summary>
        /// <param name="folderPath">The folder that contains the images to load.</param>
        public void AddFolder(string folderPath)
        {
            this.AddFolderWithOptions(folderPath, true);
        }

        /// <summary>
        /// Adds a new board containing the specified folder's thumbnails.
        /// If the folder is already displayed, its board is focused.
        /// </summary>
        public void AddFolderWithOptions(string folderPath, bool loadInBackground)
        {
            if (!Directory.Exists(folderPath))
                throw new Exception(TextHelpers.DecodeBase64Text("UABhAHQAaAAgAG4AbwB0ACAAZQB4AGkAcwB0AHMALgA="));

            DirectoryInfo dir = new DirectoryInfo(folderPath);

            if (this.registry.ContainsItem(dir.FullName))
            {
                this.registry.GetBoard(folderPath).Focus();
                return;
            }

            if (!this.VerifyVideoMemoryLimit())
                return;

            Board board = new Board(this);
            this.registry.AddItem(board, dir.FullName);

            if (loadInBackground)
            {
                if (this.progressThreadsCounter == 0)
                {
                    this.RaiseContentChanged(this, EventArgs.Empty);
                }
                // Create the thread that loads the board
                // and add it to the thread queue.
                progressThreadsCounter++;
                LoadingBoardQueue.EnqueueThread(
                    new QueuedThreadStart(LoadFolderThread),
                    new object[] { dir.FullName });
            }
            else
            {
                LoadSpecificBoard(dir.FullName, false);
            }

            dir = null;
        }

        #region Album Management

        /// <summary>
        /// Adds a new board with the specified album, 
        /// which contains a thumbnail collection.
        /// </summary>
        public void AddAlbum(Album album)
        {
            this.AddAlbumWithOptions(album, true);
        }

        /// <summary>
        /// Adds a new board with the specified album.
        /// If the album is already displayed, its board is focused.
        /// </summary>
        public void AddAlbumWithOptions(Album album, bool loadInBackground)
        {
            if (this.registry.ContainsItem(album))
            {
                this.registry.GetBoard(album).Focus();
                return;
            }
            if (!this.VerifyVideoMemoryLimit())
            {
                return;
            }                

            Board board = new Board(this);
            this.registry.AddItem(board, album);
            this.AttachAlbum(album);

            if (loadInBackground)
            {
                if (this.progressThreadsCounter == 0)
                {
                    this.RaiseContentChanged(this, EventArgs.Empty);
                }
                // Create the thread that loads the board
                // and add it to the thread queue.
                progressThreadsCounter++;
                LoadingBoardQueue.EnqueueThread(
                    new QueuedThreadStart(LoadAlbumThread),
                    new object[] { album });
            }
            else
            {
                this.LoadSpecificBoard(album, false);
            }
        }
        #endregion

        #region Search Management
        /// <summary>
        /// Adds a board displaying the results of the specified search source.
        /// </summary>
        public void AddSourceBoard(ImageSource source, bool reuseBoard, string referenceName) 
        {
            if (source == null)
                throw new Exception(TextHelpers.DecodeBase64Text("UwBlAGEAcgBjAGgAIABwAGEAbgBlAGwAIABjAGEAbgBuAG8AdAAgAGIAZQAgAG4AdQBsAGwALgA="));

            Board board = null;

            if (reuseBoard && this.registry.ContainsItem(source))
            {
                board = this.registry.GetBoard(source);
                board.Thumbnails.Clear();
            }
            else
            {
                if (this.registry.ContainsItem(source))
                    this.registry.RemoveItem(source);
                else
                    this.AttachSource(source);

                board = new Board(this);
                this.registry.AddItem(board, source);
                base.Boards.Add(board);
            }

            // Show a new board which contains the new set of thumbnails.
            board.Title = TextHelpers.DecodeBase64Text("UwBlAGEAcgBjAGgAIABSAGUAcwB1AGwAdABzAA==");
            board.Subtitle = referenceName;

            this.currentBoard = board;
            // Focus on that board
            currentBoard.Focus();
            this.DrawBoardText(board, BoardIconKind.Placeholder);

            this.refreshThumbnailErrorStatus.Start();
        }
        #endregion

        #region Board Management

        /// <summary>
        /// Reloads the thumbnails of the board displaying the specified folder.
        /// </summary>
        public void FocusFolder(string folderPath)
        {
            if (!this.registry.ContainsItem(folderPath))
                throw new Exception(TextHelpers.DecodeBase64Text("RABpAHIAZQBjAHQAbwByAHkAIABuAG8AdAAgAGUAeABpAHMAdABzACAAaQBuACAAcwBoAG8AdwByAG8AbwBtAC4A"));

            Board board = this.registry.GetBoard(folderPath);
            this.RefreshBoard(board);
        }

        /// <summary>
        /// Reloads the thumbnails of a folder board.
        /// </summary>
        public void RefreshBoard(Board board)
        {
            if (this.IsFolderBoard(board))
            {
                board.Thumbnails.Clear();
                this.FillFolderBoard(this.GetBoardPath(board), board);
            }
        }

        public void OpenFolder(string folderPath)
        {
            DirectoryInfo dir = new DirectoryInfo(folderPath);
            string fullName = dir.FullName;

            if (!this.registry.ContainsItem(fullName))
                throw new Exception(TextHelpers.DecodeBase64Text("RABpAHIAZQBjAHQAbwByAHkAIABuAG8AdAAgAGUAeABpAHMAdABzACAAaQBuACAAcwBoAG8AdwByAG8AbwBtAC4A"));

            this.SelectBoard(this.registry.GetBoard(fullName));
        }

        public void OpenAlbum(Album album)
        {
            if (!this.registry.ContainsItem(album))
                throw new Exception(string.Empty);

            this.SelectBoard(this.registry.GetBoard(album));
        }

        public void OpenSource(ImageSource source)
        {
            if (!this.registry.ContainsItem(source))
                throw new Exception(TextHelpers.DecodeBase64Text("UwBlAGEAcgBjAGgAIABwAGEAbgBlAGwAIABuAG8AdAAgAGUAeABpAHMAdABzACAAaQBuACAAcwBoAG8AdwByAG8AbwBtAC4A"));

            this.SelectBoard(this.registry.GetBoard(source));
        }

        /// <summary>
        /// Unregisters the specified board and removes it from the showroom.
        /// </summary>
        public void DeleteBoard(Board board)
        {
            if (this.IsSourceBoard(board))
            {
                ImageSource source = this.GetBoardSource(board);
                source.SaveMatches = false;
                source.SaveMatchesEnabled = false;
            }

            this.UnregisterBoard(board);

            if (base.Boards.Contains(board))
            {
                base.Boards.Remove(board);
            }

            this.RemoveOrphanCutThumbnails();
        }

        /// <summary>
        /// Unloads all boards from the showroom and disposes them.
        /// </summary>
        public void ClearBoards()
        {
            this.LoadingBoardQueue.Abort(AbortMethods.Soft);

            // Wait for the threads to return from their current execution loop.
            LoadingBoardQueue.WaitUntilAllThreadsCompleted();

            // Unload all the boards from the showroom 
            base.Boards.Clear();

            // Dispose all the board references.
            foreach (KeyValuePair<Board, List<object>> pair in this.registry)
            {
                pair.Key.Dispose();
            }

            this.registry.ClearAll();
        }

        /// <summary>
        /// Aborts the loading of the boards.
        /// </summary>
        public void AbortLoading()
        {
            this.AbortThreads(AbortMethods.Soft);
        }

        /// <summary>
        /// Aborts the loading threads with the specified method.
        /// </summary>
        public void AbortThreads(AbortMethods abortMethod)
        {
            this.LoadingBoardQueue.Abort(abortMethod);
        }

        /// <summary>
        /// Cancels the loading of the boards.
        /// </summary>
        internal void CancelLoading()
        {
            this.loadingCanceled = true;
            this.AbortThreads(AbortMethods.Soft);
        }

        /// <summary>
        /// Redraws the texts of the board displaying the specified folder.
        /// </summary>
        public void RefreshFolderBoard(string folderPath)
        {
            Board board = this.registry.GetBoard(folderPath);
            this.DrawBoardText(board, BoardIconKind.Folder);
        }

        /// <summary>
        /// Redraws the texts of the board displaying the specified album.
        /// </summary>
        public void RefreshAlbumBoard(Album album)
        {
            Board board = this.registry.GetBoard(album);
            this.DrawBoardText(board, BoardIconKind.Album);
        }

        /// <summary>
        /// Redraws the texts of the specified board.
        /// </summary>
        public void RefreshBoardIcon(Board board)
        {
            this.UpdateBoardIcon(board);
        }

        /// <summary>
        /// Updates the board of a folder that has been renamed or moved.
        /// </summary>
        public void QueueFolderBoard(string oldPath, string newPath)
        {
            if (!this.IsKnownFolder(oldPath))
                return;

            DirectoryInfo dir = new DirectoryInfo(newPath);
            Board board = this.FindBoard(oldPath);
            board.Title = dir.Name;
            board.Subtitle = dir.FullName;
            this.registry.ReplaceItem(oldPath, newPath);
            this.boardIconUpdates.Add(board);
        }

        #endregion

        #endregion

        #region Threading
        
        private void LoadFolderThread(QueuedThreadState state)
        {
            string path = state.Parameters[0] as string;
            LoadSpecificBoard(path, true);
        }

        private void LoadAlbumThread(QueuedThreadState state)
        {
            Album album = state.Parameters[0] as Album;
            LoadSpecificBoard(album, true);
        }

        /// <summary>
        /// Occurs when the threads loading the showroom are aborted.
        /// </summary>
        private void OnAllThreadsAborted(object sender, EventArgs e)
        {
            // Dispose the boards loaded so far.
            this.DisposeUnsortedBoards();
            this.ReloadQueues();

            if (!this.loadingCanceled)
                this.RaiseLoadCompleted(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when all the threads loading the showroom have stopped working.
        /// </summary>
        private void OnAllThreadsCompleted(object sender, EventArgs e)
        {
            this.AddUnsortedBoards();
            this.RaiseLoadCompleted(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when a thread throws an exception.
        /// </summary>
        private void OnQueuedThreadException(object sender, QueuedThreadExceptionEventArgs e)
        {
            string str =
                TextHelpers.DecodeBase64Text("QQBuACAAZQByAHIAbwByACAAbwBjAGMAdQByAHIAZQBkACAAdwBoAGkAbABlACAAdAByAHkAaQBuAGcAIAB0AG8AIABhAGQAZAAgAGEAIABiAG8AYQByAGQAIAB0AG8AIAB0AGgAZQAgAHMAaABvAHcAcgBvAG8AbQA6AA0ACgANAAoA");

            throw new Exception(str + e.Exception.Message, e.Exception);
        }

        /// <summary>
        /// Loads the image thumbnails of a folder into its registered board.
        /// </summary>
        /// <param name="path">The path of the folder containing the images.</param>
        /// <param name="inBackground">If True, the board is kept until all the threads are completed;
        /// otherwise, it is added to the showroom immediately.</param>
        private void LoadSpecificBoard(string path, bool inBackground)
        {
            if (!Directory.Exists(path))
                throw new Exception(TextHelpers.DecodeBase64Text("UABhAHQAaAAgAG4AbwB0ACAAZQB4AGkAcwB0AHMALgA="));

            Board board = this.registry.GetBoard(path);
            board.Alpha = 0;
            this.FillFolderBoard(path, board);

            if (inBackground)
            {
                this.AddUnsortedBoard(board);
                return;
            }

            base.Boards.Add(board);
        }      

        /// <summary>
        /// Loads the image thumbnails of an album into its registered board.
        /// </summary>
        /// <param name="album">The album containing the images.</param>
        /// <param name="inBackground">If True, the board is kept until all the threads are completed;
        /// otherwise, it is added to the showroom immediately.</param>
        private void LoadSpecificBoard(Album album, bool inBackground)
        {
            if (album == null)
                throw new Exception(TextHelpers.DecodeBase64Text("QQBsAGIAdQBtACAAYwBhAG4AbgBvAHQAIABiAGUAIABuAHUAbABsAC4A"));

            Board board = this.registry.GetBoard(album);
            board.Title = album.Title;
            board.Subtitle = album.Description;
            board.Alpha = 0;
            board.Identifier = album.Index;

            // Validate the album's images files list.
            album.Images.ValidateList();

            // Add the album images files list to the thumbnail.
            foreach (string file in album.Images)
                board.Thumbnails.Add(new Thumbnail(board.Thumbnails, file));

            board.Thumbnails.RepositionWithoutAnimation();
            this.DrawBoardText(board, BoardIconKind.Album);

            if (inBackground)
            {
                this.AddUnsortedBoard(board);
                return;
            }

            base.Boards.Add(board);
        }

        /// <summary>
        /// Keeps a board loaded in the background and reports the loading progress.
        /// </summary>
        private void AddUnsortedBoard(Board board)
        {
            this.unsortedBoards.Add(board);
            this.thumbnailsLoadingProgress = (float)this.unsortedBoards.Count / this.progressThreadsCounter;
            this.RaiseProgressChanged(this, new ProgressEventArgs(this.thumbnailsLoadingProgress));
        }

        /// <summary>
        /// Adds the boards loaded in the background to the showroom.
        /// </summary>
        private void AddUnsortedBoards()
        {
            foreach (Board board in this.unsortedBoards)
            {
                base.Boards.Add(board);
            }

            if (this.isFirstLoad)
            {
                this.isFirstLoad = false;
                base.Boards.Formation = this.Formation;
            }

            this.ReloadQueues();
            this.RaiseLoadCompleted(this, EventArgs.Empty);
        }

        /// <summary>
        /// Unregisters and disposes the boards loaded in the background.
        /// </summary>
        private void DisposeUnsortedBoards()
        {
            foreach (Board board in this.unsortedBoards)
            {
                this.registry.RemoveBoard(board);
                Memory.DisposeObject(board);
            }
        }

        /// <summary>
        /// Clears the boards loaded in the background and the loading counter.
        /// </summary>
        private void ReloadQueues()
        {
            this.unsortedBoards.Clear();
            this.progressThreadsCounter = 0;
        }

        #endregion

        #region Boards cleanup

        /// <summary>
        /// Releases the album or search source of the board and unregisters it.
        /// </summary>
        private void UnregisterBoard(Board board)
        {
            if (this.IsAlbumBoard(board))
            {
                this.DetachAlbum(this.GetBoardAlbum(board));
            }
            else if (this.IsSourceBoard(board))
            {
                ImageSource source = this.GetBoardSource(board);
                source.ClearResults();
                this.DetachSource(source);
            }

            if (this.registry.ContainsBoard(board))
            {
                this.registry.RemoveBoard(board);
            }
        }

        /// <summary>
        /// Unregisters and disposes the board removed from the showroom.
        /// </summary>
        protected override void OnBoardRemoved(object sender, BoardEventArgs e)
        {
            this.UnregisterBoard(e.Board);

            // Dispose the board (this will dispose all the item objects as well).
            e.Board.Dispose();

            base.OnBoardRemoved(sender, e);
        }

        /// <summary>
        /// Determines if there is enough video memory to load a board.
        /// A warning is displayed the first time the limit is reached.
        /// </summary>
        private bool VerifyVideoMemoryLimit()
        {
            if (!this.MemoryCheckEnabled)
                return true;

            int availableMemory = this.Device.AvailableTextureMemory;
            if (availableMemory >= this.MemoryLimit)
                return true;

            if (!this.isVideoMemoryWarning)
            {
                string errorMessage =
                    TextHelpers.DecodeBase64Text("WQBvAHUAcgAgAGcAcgBhAHAAaABpAGMAcwAgAGMAYQByAGQAIABpAHMAIAByAHUAbgBuAGkAbgBnACAAbwB1AHQAIABvAGYAIAB2AGkAZABlAG8AIABtAGUAbQBvAHIAeQAuAA==");
                string messageTitle =
                    TextHelpers.DecodeBase64Text("TwB1AHQAIABvAGYAIABWAGkAZABlAG8AIABNAGUAbQBvAHIAeQA=");

                if (MsgBox.Show(errorMessage, messageTitle,
                    MessageBoxButtons.OK, string.Empty, false, true, null,
                    MessageBoxIcon.Exclamation, this)
                    == DialogResultType.Cancel)
                {
                    this.MemoryCheckEnabled = false;
                }

                this.isVideoMemoryWarning = true;
            }

            return false;
        }

        /// <summary>
        /// Fills a board with the images of the specified folder.
        /// </summary>
        private void FillFolderBoard(string path, Board board)
        {
            DirectoryInfo dir = new DirectoryInfo(path);
            board.Title = dir.Name;
            board.Subtitle = dir.FullName;
            board.Identifier = dir.FullName;
            board.Thumbnails.LoadFromFileList(dir.FullName, this.supportedExtensions);
            board.Thumbnails.RepositionWithoutAnimation();
            this.DrawBoardText(board, BoardIconKind.Folder);
        }

        /// <summary>
        /// Determines if the board displays a folder.
        /// </summary>
        public bool IsFolderBoard(Board board)
        {
            if (!this.registry.ContainsBoard(board))
                return false;

            foreach (object item in this.registry.GetItems(board))
            {
                if (item is string)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Determines if the board displays an album.
        /// </summary>
        public bool IsAlbumBoard(Board board)
        {
            if (!this.registry.ContainsBoard(board))
                return false;

            foreach (object item in this.registry.GetItems(board))
            {
                if (item is Album)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Determines if the board displays search results.
        /// </summary>
        public bool IsSourceBoard(Board board)
        {
            if (!this.registry.ContainsBoard(board))
                return false;

            foreach (object item in this.registry.GetItems(board))
            {
                if (item is ImageSource)
                    return true;
            }

            return false;
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Removes the thumbnails of an image removed from an album.
        /// </summary>
        private void OnImageRemoved(object sender, ImagePathEventArgs e)
        {
            if (this.suppressUpdates)
                return;

            List<Thumbnail> collection = Thumbnail.AllThumbnails.GetThumbnail(e.ImagePath());
            Board destinationBoard = this.registry.GetBoard(sender);
            foreach (Thumbnail eachThumbnail in collection)
            {
                if (ReferenceEquals(eachThumbnail.Board, destinationBoard))
                {
                    destinationBoard.Thumbnails.Remove(eachThumbnail);
                }
            }
        }

        /// <summary>
        /// Adds the thumbnail of an image added to an album.
        /// </summary>
        private void OnImageAdded(object sender, ImagePathEventArgs e)
        {
            if (this.suppressUpdates)
                return;

            Board board = this.registry.GetBoard(sender);
            board.Thumbnails.Add(new Thumbnail(board.Thumbnails, e.ImagePath()));
        }

        /// <summary>
        /// Clears the thumbnails of a board whose images have been cleared.
        /// </summary>
        private void OnImagesCleared(object sender, EventArgs e)
        {
            if (this.suppressUpdates)
                return;

            Board board = this.registry.GetBoard(sender);
            board.Thumbnails.Clear();
            this.boardIconUpdates.Add(this.registry.GetBoard(sender));
        }

        /// <summary>
        /// Updates the title and description of an album board.
        /// </summary>
        private void OnAlbumPropertiesChanged(object sender, EventArgs e)
        {
            if (this.suppressUpdates)
                return;

            Album album = sender as Album;
            Board board = this.registry.GetBoard(sender);
            board.Title = album.Title;
            board.Subtitle = album.Description;
            this.boardIconUpdates.Add(board);
        }

        /// <summary>
        /// Occurs when the search is completed.
        /// </summary>
        private void OnSearchCompleted(object sender, EventArgs e)
        {
            this.searchProgress = 1f;
            this.refreshThumbnailErrorStatus.Stop();
            this.SetActiveBoardTitle(TextHelpers.DecodeBase64Text("UwBlAGEAcgBjAGgAIABlAG4AZABlAGQA"));
        }

        /// <summary>
        /// Occurs when the search is canceled.
        /// </summary>
        private void OnSearchCanceled(object sender, EventArgs e)
        {
            this.searchProgress = 1f;
            this.refreshThumbnailErrorStatus.Stop();
            this.SetActiveBoardTitle(TextHelpers.DecodeBase64Text("UwBlAGEAcgBjAGgAIABzAHQAbwBwAHAAZQBkAA=="));
        }

        /// <summary>
        /// Empties the search results board when a search starts.
        /// </summary>
        private void OnSearchStarted(object sender, EventArgs e)
        {
            this.currentBoard.Thumbnails.Clear();
        }

        /// <summary>
        /// Adds a found image to the search results board.
        /// </summary>
        private void OnSearchResult(object sender, Dranefen.PluginsInterface.Searching.SearchResultEventArgs e)
        {
            ThumbnailCollection thumbnails = this.currentBoard.Thumbnails;
            string fileName = e.CurrentFile.Filename.FullName;
            thumbnails.Add(new Thumbnail(this.currentBoard.Thumbnails, fileName), false, false, -1, false);
        }

        /// <summary>
        /// Updates the progress of the search.
        /// </summary>
        private void OnSearchProgress(object sender, Dranefen.PluginsInterface.Searching.SearchProgressEventArgs e)
        {
            this.searchProgress = e.Progress;
            this.currentBoard.Title = string.Format(TextHelpers.DecodeBase64Text("UwBlAGEAcgBjAGgAaQBuAGcAOgAgAHsAMAB9ACAAJQA="), (int)(e.Progress * 100f));
        }

        /// <summary>
        /// Redraws the search results board.
        /// </summary>
        private void RefreshThumbnailErrorStatusEvent(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.DrawBoardText(this.currentBoard, BoardIconKind.Placeholder);
        }

        private void SetActiveBoardTitle(string title)
        {
            this.currentBoard.Title = title;
            this.DrawBoardText(this.currentBoard, BoardIconKind.Placeholder);
        }

        /// <summary>
        /// Redraws the texts of the boards queued for update.
        /// </summary>
        private void OnBoardIconUpdates(object sender, EventArgs e)
        {
            foreach (Board board in this.boardIconUpdates)
            {
                this.UpdateBoardIcon(board);
            }
        }

        #endregion

        #region Board Texts

        private int Scale(int value, float factor)
        {
            return (int)(value * factor);
        }

        private DPoint ScalePoint(Size size, PointF factors)
        {
            return new DPoint(this.Scale(size.Width, factors.X), this.Scale(size.Height, factors.Y));
        }

        private Size ScaleSize(Size size, PointF factors)
        {
            return new Size(this.Scale(size.Width, factors.X), this.Scale(size.Height, factors.Y));
        }

        /// <summary>
        /// Gets a point relative to the board texture size.
        /// </summary>
        private DPoint BoardPoint(float x, float y)
        {
            return this.ScalePoint(this.boardTextureSize, new PointF(x, y));
        }

        /// <summary>
        /// Gets a size relative to the board texture size.
        /// </summary>
        private Size BoardExtent(float width, float height)
        {
            return this.ScaleSize(this.boardTextureSize, new PointF(width, height));
        }

        /// <summary>
        /// Redraws the texts of the board with the icon matching its content.
        /// </summary>
        private void UpdateBoardIcon(Board board)
        {
            if (this.IsFolderBoard(board))
            {
                this.DrawBoardText(board, BoardIconKind.Folder);
                return;
            }
            if (this.IsAlbumBoard(board))
            {
                this.DrawBoardText(board, BoardIconKind.Album);
                return;
            }
            if (this.IsSourceBoard(board))
            {
                this.DrawBoardText(board, BoardIconKind.Placeholder);
                return;
            }
            this.DrawBoardText(board, BoardIconKind.Unknown);
        }

        /// <summary>
        /// Draws the title, subtitle, information text and icon of the board.
        /// </summary>
        private void DrawBoardText(Board board, BoardIconKind iconKind)
        {
            if (this.IsDisposing || this.IsDisposed)
                return;

            if (!this.registry.ContainsBoard(board))
                return;

            Fontexer fontexer = new Fontexer();
            int visibleCount = 0;
            int firstIndex = 0;
            int lastIndex = 0;
            this.GetVisibleRange(board, out firstIndex, out lastIndex, out visibleCount);

            string title, subtitle;
            this.GetBoardTexts(board, out title, out subtitle);

            fontexer.Texts.Add(new Fontexer.TextProperties(title, this.hoverStateTextFont, this.titleColor,
                new Rectangle(this.BoardPoint(0.0390625f, 0.01953125f), this.BoardExtent(0.95703125f, 0.068359375f)),
                this.boardTextStringFormat));
            fontexer.Texts.Add(new Fontexer.TextProperties(subtitle, this.boardTextFont, this.defaultFontColor,
                new Rectangle(this.BoardPoint(0.1171875f, 0.07421875f), this.BoardExtent(0.8496094f, 0.038f))));

            string info = string.Empty;
            if (board.Thumbnails.Count != 0)
            {
                info = string.Format(
                    TextHelpers.DecodeBase64Text("ewAwAH0AIABpAG0AYQBnAGUAcwAgACgAUABhAGcAZQAgAHsAMQB9ACAAbwBmACAAewAyAH0AKQA="),
                    board.Thumbnails.Count, board.ThumbnailsLevel + 1, board.MaxThumbnailsLevel + 1);
            }
            else
            {
                info = string.Format(TextHelpers.DecodeBase64Text("RQBtAHAAdAB5AA=="), new object[0]);
            }

            fontexer.Texts.Add(new Fontexer.TextProperties(info, this.boardTextFont, this.hoverStateForeColor,
                new Rectangle(this.BoardPoint(0.1171875f, 0.1015625f), this.BoardExtent(0.9765625f, 0.0390625f))));

            Size textSize = new Size(this.BoardSize.Width, (int)(this.BoardSize.Height * board.ThumbsArea.Top));
            Bitmap textImage = fontexer.GetTextImage(textSize);

            using (Graphics graphics = Graphics.FromImage(textImage))
            {
                Bitmap icon = this.GetBoardIcon(iconKind);
                graphics.DrawImage(icon, new Rectangle(this.BoardPoint(0.048828125f, 0.078125f), this.BoardExtent(0.0625f, 0.0625f)));
                this.DrawBoardOverlay(graphics, board, iconKind);
            }

            board.TextImage = textImage;
            board.UpdateTextTexture();
            fontexer = null;
            textImage.Dispose();
            textImage = null;
        }

        private Bitmap GetBoardIcon(BoardIconKind iconKind)
        {
            switch (iconKind)
            {
                case BoardIconKind.Folder:
                    return Dranefen.Showroom.Properties.Resources.GetBitmapResource038();
                case BoardIconKind.Album:
                    return Dranefen.Showroom.Properties.Resources.GetBitmapResource027();
                case BoardIconKind.Placeholder:
                    return Dranefen.Showroom.Properties.Resources.GetBitmapResource039();
                default:
                    return Dranefen.Showroom.Properties.Resources.GetBitmapResource034();
            }
        }

        /// <summary>
        /// Draws the search progress bar on a search results board.
        /// </summary>
        private void DrawBoardOverlay(Graphics graphics, Board board, BoardIconKind iconKind)
        {
            if (iconKind != BoardIconKind.Placeholder)
                return;

            if (this.searchProgress < 1f && this.searchProgress > 0f)
            {
                Rectangle bounds = new Rectangle(this.BoardPoint(0.5f, 0.035f), this.BoardExtent(0.4f, 0.04f));
                Rectangle progressBounds = new Rectangle(bounds.Location,
                    new Size((int)(bounds.Width * this.searchProgress), bounds.Height));
                graphics.FillRectangle(new SolidBrush(Color.FromArgb(50, Color.White)), progressBounds);
                graphics.DrawRectangle(new Pen(Color.FromArgb(100, Color.White), 3f), bounds);
            }
        }

        /// <summary>
        /// Gets the title and subtitle displayed on the board.
        /// </summary>
        private void GetBoardTexts(Board board, out string title, out string subtitle)
        {
            if (this.IsFolderBoard(board))
            {
                DirectoryInfo dir = new DirectoryInfo(this.GetBoardPath(board));
                title = dir.Name;
                subtitle = dir.FullName;
                return;
            }
            if (this.IsAlbumBoard(board))
            {
                Album album = this.GetBoardAlbum(board);
                title = album.Title;
                subtitle = album.Description;
                return;
            }
            title = board.Title;
            subtitle = board.Subtitle;
        }

        /// <summary>
        /// Gets the range of thumbnails displayed on the current level of the board.
        /// </summary>
        private void GetVisibleRange(Board board, out int firstIndex, out int lastIndex, out int visibleCount)
        {
            visibleCount = board.Columns * board.Rows;
            firstIndex = board.ThumbnailsLevel * visibleCount + 1;
            lastIndex = (board.ThumbnailsLevel + 1) * visibleCount;
            if (lastIndex > board.Thumbnails.Count)
            {
                lastIndex = board.Thumbnails.Count;
                visibleCount = lastIndex - visibleCount * board.ThumbnailsLevel;
            }
        }

        #endregion

        /// <summary>
        /// Releases the fonts and formats used to draw the board texts.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.isInDispose = true;

            Memory.DisposeObject(hoverStateTextFont);
            Memory.DisposeObject(boardTextFont);
            Memory.DisposeObject(boardTextStringFormat);
            Memory.DisposeObject(thumbnailTextStringFormat);

            // Dispose the resources
            base.Dispose(disposing);
            this.isAppDisposed = true;
            this.isInDispose = false;
        }

        #region Event Handlers
        /// <summary>
        /// Queues the board texts update when the count of thumbnails changes.
        /// </summary>
        protected override void OnThumbnailsCountChanged(object sender, BoardEventArgs e)
        {
            base.OnThumbnailsCountChanged(sender, e);

            this.boardIconUpdates.Add(e.Board);
        }

        /// <summary>
        /// Updates the board texts when the displayed level changes.
        /// </summary>
        protected override void OnThumbnailsLevelChanged(object sender, BoardEventArgs e)
        {
            base.OnThumbnailsLevelChanged(sender, e);

            this.UpdateBoardIcon(e.Board);
        }

        /// <summary>
        /// Queues the board texts update when the count of thumbnails in a level changes.
        /// </summary>
        protected override void OnThumbnailsInLevelCountChanged(object sender, BoardEventArgs e)
        {
            base.OnThumbnailsInLevelCountChanged(sender, e);

            this.boardIconUpdates.Add(e.Board);
        }

        protected override void OnMouseMove(object sender, ItemEventArgs e)
        {
            this.UpdateCursor();
            base.OnMouseMove(sender, e);
        }
        #endregion

        #region Cursors

        /// <summary>
        /// Updates the cursor according to the current mouse operation.
        /// </summary>
        public void UpdateCursor()
        {
            if (base.IsDragging)
            {
                this.ScrollBarCursorDrag();
                return;
            }

            if (this.IsLassoing)
            {
                this.Cursor = CustomCursors.Cross;
                return;
            }

            this.LabelHoveringCursor();
        }

        /// <summary>
        /// Updates the cursor according to the item under the mouse.
        /// </summary>
        private void LabelHoveringCursor()
        {
            if (base.CameraControlMode)
            {
                this.Cursor = CustomCursors.CameraOffset;
                return;
            }

            switch (this.CurrentHoverItem)
            {

                case null:
                    this.Cursor = CustomCursors.Default;
                    break;

                default:
                    if (Control.ModifierKeys == Keys.Shift)
                    {
                        this.Cursor = CustomCursors.RotateThumbnailsLevel;
                        return;
                    }

                    if (this.CurrentHoverItem is Board)
                    {
                        this.Cursor = CustomCursors.OnBoard;
                        return;
                    }


                    this.Cursor = CustomCursors.OnThumbnail;
                    break;
            }
        }

        /// <summary>
        /// Updates the cursor to indicate where the dragged thumbnails will be dropped.
        /// </summary>
        private void ScrollBarCursorDrag()
        {
            if (this.CurrentHoverItem == null)
            {
                this.Cursor = CustomCursors.CantMove;
                return;
            }

            Board board = null;

            if (this.CurrentHoverItem is Board)
            {
                board = this.CurrentHoverItem as Board;
            }
            else
            {
                board = (this.CurrentHoverItem as Thumbnail).Board;
            }

            if (this.IsFolderBoard(board))
            {
                Cursor currentCursor;

                if (base.CopyMode)
                {
                    currentCursor = CustomCursors.CopyToDirectory;
                }
                else
                {
                    currentCursor = CustomCursors.MoveToDirectory;
                }

                this.Cursor = currentCursor;

                return;
            }

            if (this.IsAlbumBoard(board))
            {
                this.Cursor = CustomCursors.AddToAlbum;
                return;
            }

            this.Cursor = CustomCursors.CantMove;
        }

        #endregion

        #region Drop Operations

        /// <summary>
        /// Creates the dialog displaying the progress of a transfer.
        /// </summary>
        private void CreateProgressForm()
        {
            this.progressForm = new ProgressForm();
            this.progressForm.ActionRequested += new EventHandler(this.OnTransferCancelRequested);
            this.progressFormCreated = true;
        }

        /// <summary>
        /// Called when thumbnails are dropped on a board.
        /// </summary>
        protected override void OnThumbnailsDropped(object sender, ThumbnailsDropEventArgs e)
        {
            base.OnThumbnailsDropped(sender, e);

            if (!this.editable)
                return;

            int destinationIndex = -1;
            
            if (e.DestinationThumbnail != null)
            {
                destinationIndex = e.DestinationThumbnail.Index;
            }
          
            ThumbnailDropRequest request = new ThumbnailDropRequest(
                e.DraggedItems, e.DestinationBoard, destinationIndex, base.CopyMode);

            this.BeginResourceAccess(request);
        }

        /// <summary>
        /// Reorders, copies or moves the dropped thumbnails according to the destination board.
        /// </summary>
        private void BeginResourceAccess(ThumbnailDropRequest request)
        {
            ShowroomPanel.suppressEvents = true;
            this.suppressUpdates = true;

            if (!this.progressFormCreated)
            {
               this.CreateProgressForm();
            }

            if (request.DestinationBoard == null)
            {
                ShowroomPanel.suppressEvents = false;
                this.suppressUpdates = false;
                return;
            }

            Board sourceBoard = this.GetCommonBoard(request.Thumbnails);

            if (!request.CopyMode && sourceBoard != null
                && ReferenceEquals(sourceBoard, request.DestinationBoard))
            {
                this.ResourceAccess(request);
            }
            else if (this.IsFolderBoard(request.DestinationBoard))
            {
                this.TransferToFolderBoard(request);
            }
            else if (this.IsAlbumBoard(request.DestinationBoard))
            {
                this.TransferToAlbumBoard(request);
            }

            // Reset flags to start a new drop operation ...
            ShowroomPanel.suppressEvents = false;
            this.suppressUpdates = false;
        }

        /// <summary>
        /// Reorders the thumbnails dropped inside their own board.
        /// </summary>
        private void ResourceAccess(ThumbnailDropRequest request)
        {
            // Batch changes ...
            request.DestinationBoard.Thumbnails.SuspendReposition();

            if (this.IsFolderBoard(request.DestinationBoard))
            {
                this.UpdateShowroomBoard(request);
            }
            else if (this.IsAlbumBoard(request.DestinationBoard))
            {
                this.UpdateShowroomAlbum(request);
            }

            request.DestinationBoard.Thumbnails.ResumeReposition(true);
        }

        /// <summary>
        /// Moves the dropped thumbnails to their new position in a folder board.
        /// </summary>
        private void UpdateShowroomBoard(ThumbnailDropRequest request)
        {
            if (request.Position == -1)
                return;

            this.GetBoardPath(request.DestinationBoard);

            int count = request.Thumbnails.Count;
            for (int index = 0; index < count; index++)
            {
                Thumbnail thumbnail = request.Thumbnails[index];
                thumbnail.MoveToBoard(request.DestinationBoard, request.Position);
            }
        }

        /// <summary>
        /// Moves the dropped thumbnails and their images to their new position in an album board.
        /// </summary>
        private void UpdateShowroomAlbum(ThumbnailDropRequest request)
        {
            if (request.Position == -1)
                return;

            Album sourceAlbum = 
                this.GetBoardAlbum(request.DestinationBoard);

            int count = request.Thumbnails.Count;
            for (int index = 0; index < count; index++)
            {
                Thumbnail thumbnail = request.Thumbnails[index];
                string imageFile =
                    thumbnail.Info.FullName;

                BeginSuppressUpdates();

                sourceAlbum.Images.IndexOf(imageFile);

                sourceAlbum.Images.Remove(imageFile);

                sourceAlbum.Images.Insert(request.Position, imageFile);

                thumbnail.MoveToBoard(request.DestinationBoard, request.Position);

                EndSuppressUpdates();
            }
        }

        /// <summary>
        /// Copies or moves the dropped images to the folder of the destination board.
        /// </summary>
        private void TransferToFolderBoard(ThumbnailDropRequest request)
        {
            string destinationPath = this.GetBoardPath(request.DestinationBoard);
            Thumbnail firstThumbnail = request.Thumbnails[0];

            string itemsName;
            if (request.Thumbnails.Count == 1)
                itemsName = firstThumbnail.Info.Name;
            else
                itemsName = request.Thumbnails.Count + TextHelpers.DecodeBase64Text("IABpAG0AYQBnAGUAcwA=");

            request.ActionName = request.CopyMode
                ? TextHelpers.DecodeBase64Text("QwBvAHAAeQA=")
                : TextHelpers.DecodeBase64Text("TQBvAHYAZQA=");
            request.ActionVerbName = request.CopyMode
                ? TextHelpers.DecodeBase64Text("QwBvAHAAeQBpAG4AZwA=")
                : string.Empty;

            if (!this.ConfirmTransfer(request.ActionName, itemsName, destinationPath))
                return;

            this.transferThread = new Thread(new ParameterizedThreadStart(this.TransferToFolder));
            this.transferThread.Start(request);

            this.progressForm.Text = string.Format(
                TextHelpers.DecodeBase64Text("ewAwAH0AIAAnAHsAMQB9ACcAIAB0AG8AIAAnAHsAMgB9ACcA"),
                request.ActionVerbName,
                itemsName,
                TextHelpers.DecodeBase64Text("IgA=") + destinationPath + TextHelpers.DecodeBase64Text("IgA="));
            this.progressForm.ShowDialog(this);

            this.transferThread.Join();
        }

        /// <summary>
        /// Adds the dropped images to the album of the destination board.
        /// </summary>
        private void TransferToAlbumBoard(ThumbnailDropRequest request)
        {
            Album album = this.GetBoardAlbum(request.DestinationBoard);
            Thumbnail firstThumbnail = request.Thumbnails[0];

            string itemsName;
            if (request.Thumbnails.Count == 1)
                itemsName = firstThumbnail.Info.Name;
            else
                itemsName = request.Thumbnails.Count + TextHelpers.DecodeBase64Text("IABpAG0AYQBnAGUAcwA=");

            request.ActionName = TextHelpers.DecodeBase64Text("QQBkAGQA");
            request.ActionVerbName = string.Empty;

            if (!this.ConfirmTransfer(request.ActionName, itemsName, album.Title))
                return;

            this.transferThread = new Thread(new ParameterizedThreadStart(this.TransferToAlbum));
            this.transferThread.Start(request);

            this.progressForm.Text = string.Format(
                TextHelpers.DecodeBase64Text("QQBkAGQAaQBuAGcAIAAnAHsAMAB9ACcAIAB0AG8AIAAnAHsAMQB9ACcA"),
                itemsName,
                album.Title);
            this.progressForm.ShowDialog(this);

            this.transferThread.Join();
        }

        /// <summary>
        /// Adds the images of the request to the destination album.
        /// Runs on the transfer thread while the progress dialog is displayed.
        /// </summary>
        private void TransferToAlbum(object state)
        {
            while (!this.progressForm.Created)
            {
                Thread.Sleep(10);
            }

            ThumbnailDropRequest request = state as ThumbnailDropRequest;
            // the boards change on the control's thread, where the scene is animated
            this.Invoke((MethodInvoker)delegate { this.BeginTransfer(request); });

            Album album = this.GetBoardAlbum(request.DestinationBoard);
            bool showAgain = true;
            int processedCount = 0;

            foreach (Thumbnail thumbnail in request.Thumbnails)
            {
                if (this.transferCanceled)
                    break;

                if (!ReferenceEquals(thumbnail.Board, request.DestinationBoard))
                {
                    this.progressForm.SetStatusText(string.Format(
                        TextHelpers.DecodeBase64Text("ewAwAH0AIAB7ADEAfQAgAHQAbwAgACcAewAyAH0AJwA="),
                        request.ActionVerbName, thumbnail.Info.Name, album.Title));

                    if (album.Images.Contains(thumbnail.Info.FullName))
                    {
                        if (showAgain)
                            this.ShowAlreadyExists(thumbnail.Info.Name, album.Title, out showAgain);
                    }
                    else if (!request.CopyMode && this.IsAlbumBoard(thumbnail.Board))
                    {
                        this.Invoke((MethodInvoker)delegate
                        {
                        Album sourceAlbum = this.GetBoardAlbum(thumbnail.Board);
                        BeginSuppressUpdates();
                        album.Images.Add(thumbnail.Info.FullName);
                        sourceAlbum.Images.Remove(thumbnail.Info.FullName);
                        thumbnail.MoveToBoard(request.DestinationBoard, request.Position);
                        EndSuppressUpdates();
                        });
                    }
                    else
                    {
                        this.Invoke((MethodInvoker)delegate
                        {
                        album.Images.Add(thumbnail.Info.FullName);
                        thumbnail.CopyToBoard(request.DestinationBoard, request.Position);
                        });
                    }
                }

                processedCount++;
                this.progressForm.ReportProgress((float)processedCount / request.Thumbnails.Count);
            }

            this.Invoke((MethodInvoker)delegate { this.EndTransfer(request); });
        }

        private void BeginTransfer(ThumbnailDropRequest request)
        {
            request.DestinationBoard.Thumbnails.SuspendReposition();
        }

        /// <summary>
        /// Repositions the destination board and closes the progress dialog.
        /// </summary>
        private void EndTransfer(ThumbnailDropRequest request)
        {
            request.DestinationBoard.Thumbnails.ResumeReposition(true);
            InvokeManager.CloseForm(this.progressForm);
            this.transferCanceled = false;
        }

        private void OnTransferCancelRequested(object sender, EventArgs e)
        {
            this.transferCanceled = true;
        }

        /// <summary>
        /// Asks the user to confirm a transfer, unless the confirmation is disabled.
        /// </summary>
        private bool ConfirmTransfer(string actionName, string itemsName, string destination)
        {
            if (!ShowroomPanel.Configuration.AskTransferFiles)
                return true;

            string message = string.Format(
                TextHelpers.DecodeBase64Text("ewAwAH0AIAB7ADEAfQAgAHQAbwAgACcAewAyAH0AJwA/AA=="),
                actionName, itemsName, destination);

            DialogResultType result = MsgBox.Show(message, actionName, MessageBoxButtons.YesNo,
                TextHelpers.DecodeBase64Text("RABvAG4AJwB0ACAAYQBzAGsAIABtAGUAIABhAGcAYQBpAG4A"),
                false, ShowroomPanel.Configuration.AskTransferFiles, null,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, this);

            if (result == DialogResultType.YesToAll || result == DialogResultType.NoToAll)
            {
                ShowroomPanel.Configuration.AskTransferFiles = false;
            }

            if (result == DialogResultType.Yes)
                return true;

            return result == DialogResultType.YesToAll;
        }

        /// <summary>
        /// Asks the user if an existing file must be overwritten.
        /// </summary>
        private void AskOverwrite(FileInfo file, out bool overwrite, out bool applyToAll)
        {
            overwrite = false;
            applyToAll = false;

            string message = string.Format(
                TextHelpers.DecodeBase64Text("QQAgAGYAaQBsAGUAIAB3AGkAdABoACAAdABoAGUAIABuAGEAbQBlACAAJwB7ADAAfQAnACAAYQBsAHIAZQBhAGQAeQAgAGUAeABpAHMAdABzACAAaQBuACAAJwB7ADEAfQAnAC4ADQAKAA0ACgBXAG8AdQBsAGQAIAB5AG8AdQAgAGwAaQBrAGUAIAB0AG8AIABvAHYAZQByAHcAcgBpAHQAZQA/AA=="),
                file.Name, file.Directory.FullName);

            DialogResultType result = MsgBox.Show(message,
                TextHelpers.DecodeBase64Text("TwB2AGUAcgB3AHIAaQB0AGUA"),
                MessageBoxButtons.YesNo,
                TextHelpers.DecodeBase64Text("QQBwAHAAbAB5ACAAZgBvAHIAIABhAGwAbAA="),
                false, true, null, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, this);

            switch (result)
            {
                case DialogResultType.Yes:
                    overwrite = true;
                    break;
                case DialogResultType.YesToAll:
                    overwrite = true;
                    applyToAll = true;
                    break;
                case DialogResultType.No:
                    overwrite = false;
                    break;
                case DialogResultType.NoToAll:
                    overwrite = false;
                    applyToAll = true;
                    break;
            }
        }

        /// <summary>
        /// Displays an error that occurred while transferring an item.
        /// </summary>
        private void ShowTransferError(Exception exception, string itemName)
        {
            string message = string.Format(
                TextHelpers.DecodeBase64Text("QQBuACAAZQByAHIAbwByACAAbwBjAGMAdQByAGUAZAAgAHcAaABpAGwAZQAgAHQAcgB5AGkAbgBnACAAdABvACAAdAByAGEAbgBzAGYAZQByACAAewAwAH0ALgANAAoADQAKAHsAMQB9AA=="),
                itemName, exception.Message);
            string caption = TextHelpers.DecodeBase64Text("RQByAHIAbwByAA==");

            MsgBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand, this);
        }

        /// <summary>
        /// Informs the user that an image already exists in the destination.
        /// </summary>
        private void ShowAlreadyExists(string itemName, string destination, out bool showAgain)
        {
            string message = string.Format(
                TextHelpers.DecodeBase64Text("ewAwAH0AIABhAGwAcgBlAGEAZAB5ACAAZQB4AGkAcwB0AHMAIABpAG4AIAAiAHsAMQB9ACIALgA="),
                itemName, destination);

            showAgain = MsgBox.Show(message, string.Empty, MessageBoxButtons.OK,
                TextHelpers.DecodeBase64Text("RABvAG4AJwB0ACAAcwBoAG8AdwAgAG0AZQAgAGEAZwBhAGkAbgA="),
                false, true, null, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, this)
                != DialogResultType.Cancel;
        }

        /// <summary>
        /// Gets the board owning all the specified thumbnails, or null if they belong to several boards.
        /// </summary>
        private Board GetCommonBoard(ReferencedThumbnailCollection thumbnails)
        {
            Board board = null;

            foreach (Thumbnail thumbnail in thumbnails)
            {
                if (board != null && !ReferenceEquals(board, thumbnail.Board))
                    return null;

                board = thumbnail.Board;
            }

            return board;
        }

        #endregion

        #region Persistence

        /// <summary>
        /// Loads the folders saved with the opened boards.
        /// </summary>
        public void LoadOpenedPaths(string[] entries)
        {
            this.LoadPathsAndAlbums(entries, null);
        }

        /// <summary>
        /// Loads the folders and albums saved with the opened boards.
        /// The entries are pairs of a kind ("0" for a folder, "1" for an album) and a value.
        /// </summary>
        public void LoadPathsAndAlbums(string[] entries, AlbumsList albums)
        {
            if (entries == null)
                return;

            for (int index = 0; index < entries.Length; index += 2)
            {
                string kind = entries[index];
                string value = entries[index + 1];

                if (kind == null)
                    continue;

                if (kind == TextHelpers.DecodeBase64Text("MAA="))
                {
                    if (Directory.Exists(value))
                        this.AddFolder(value);
                }
                else if (kind == TextHelpers.DecodeBase64Text("MQA="))
                {
                    if (albums == null)
                        continue;

                    int albumIndex = -1;
                    int.TryParse(value, out albumIndex);

                    if (albumIndex != -1 && albumIndex < albums.Count)
                    {
                        Album album = albums[albumIndex];
                        if (album != null)
                            this.AddAlbum(album);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the folders and albums of the opened boards as pairs of kind and value.
        /// </summary>
        public string[] GetBoardPaths()
        {
            List<string> paths = new List<string>();

            foreach (Board board in base.Boards)
            {
                if (this.IsFolderBoard(board))
                {
                    paths.Add(TextHelpers.DecodeBase64Text("MAA="));
                    paths.Add(this.GetBoardPath(board));
                }
                else if (this.IsAlbumBoard(board))
                {
                    paths.Add(TextHelpers.DecodeBase64Text("MQA="));
                    paths.Add(this.GetBoardAlbum(board).Index.ToString());
                }
            }

            string[] result = new string[paths.Count];
            paths.CopyTo(result);
            return result;
        }

        #endregion

        #region Events

        public event EventHandler ContentChanged;

        public event ProgressEventHandler ProgressChanged;

        public event EventHandler LoadCompleted;

        public event EventHandler SelectionChanged;

        private void RaiseContentChanged(object sender, EventArgs e)
        {
            if (this.ContentChanged != null)
                this.ContentChanged(this, e);
        }

        private void RaiseProgressChanged(object sender, ProgressEventArgs e)
        {
            if (this.ProgressChanged != null)
                this.ProgressChanged(this, e);
        }

        private void RaiseLoadCompleted(object sender, EventArgs e)
        {
            if (this.LoadCompleted != null)
                this.LoadCompleted(this, e);
        }

        private void RaiseSelectionChanged(object sender, EventArgs e)
        {
            if (this.SelectionChanged != null)
                this.SelectionChanged(this, e);
        }

        #endregion

        #region Cut / Copy / Paste

        /// <summary>
        /// Gets if the thumbnails marked for pasting are copied rather than moved.
        /// </summary>
        public bool GetIsNormalMode()
        {
            return this.isNormalMode;
        }

        /// <summary>
        /// Gets if no thumbnail is marked for pasting.
        /// </summary>
        public bool IsCutCollectionEmpty()
        {
            return this.cutThumbs.Count == 0;
        }

        /// <summary>
        /// Pastes the marked thumbnails into the specified board.
        /// </summary>
        public void PasteCutThumbnails(Board board)
        {
            this.PasteCutThumbnailsAt(board, null);
        }

        /// <summary>
        /// Pastes the marked thumbnails into the specified board, at the position of the specified thumbnail.
        /// </summary>
        public void PasteCutThumbnailsAt(Board board, Thumbnail thumbnail)
        {
            if (board == null || this.cutThumbs.Count == 0)
                return;

            int position = thumbnail == null ? -1 : thumbnail.Index;
            ThumbnailDropRequest request = new ThumbnailDropRequest(this.cutThumbs, board, position, this.isNormalMode);

            this.MarkCutThumbnails(false);
            this.BeginResourceAccess(request);
            this.ClearSelection();
        }

        /// <summary>
        /// Marks the selected thumbnails for pasting.
        /// </summary>
        /// <param name="normalMode">True to copy the thumbnails, false to move them.</param>
        public void SetNormalMode(bool normalMode)
        {
            this.ClearCutThumbnails(false);
            this.isNormalMode = normalMode;
            this.cutThumbs = new ReferencedThumbnailCollection(base.SelectedThumbnails);
            this.MarkCutThumbnails(!normalMode);
            base.UpdateScene();
            this.RaiseSelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Clears the thumbnails marked for pasting.
        /// </summary>
        public void ClearSelection()
        {
            this.ClearCutThumbnails(true);
        }

        private void ClearCutThumbnails(bool raiseEvent)
        {
            if (this.cutThumbs.Count == 0)
                return;

            this.MarkCutThumbnails(false);
            this.cutThumbs.Clear();
            this.isNormalMode = true;
            base.UpdateScene();

            if (raiseEvent)
                this.RaiseSelectionChanged(this, EventArgs.Empty);
        }

        private void MarkCutThumbnails(bool marked)
        {
            foreach (Thumbnail thumbnail in this.cutThumbs)
            {
                thumbnail.MarkCut = marked;
            }
        }

        /// <summary>
        /// Removes from the marked thumbnails those whose board is no longer in the showroom.
        /// </summary>
        private void RemoveOrphanCutThumbnails()
        {
            int index = 0;
            while (index < this.cutThumbs.Count)
            {
                if (base.Boards.Contains(this.cutThumbs[index].Board))
                {
                    index++;
                    continue;
                }

                Thumbnail thumbnail = this.cutThumbs[index];
                this.cutThumbs.Remove(ref thumbnail);
            }
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes the specified thumbnail after confirmation.
        /// </summary>
        public void DeleteThumbnail(Thumbnail thumbnail)
        {
            this.DeleteThumbnailFile(thumbnail, true);
        }

        /// <summary>
        /// Deletes the specified thumbnails after a single confirmation.
        /// </summary>
        public void DeleteThumbnails(ReferencedThumbnailCollection thumbnails)
        {
            if (thumbnails == null || thumbnails.Count == 0)
                return;

            string message = string.Format(TextHelpers.DecodeBase64Text("RABlAGwAZQB0AGUAIAB0AGgAZQAgAHsAMAB9ACAAcwBlAGwAZQBjAHQAZQBkACAAaQBtAGEAZwBlAHMAPwAgAFQAaABlACAAaQBtAGEAZwBlAHMAIABvAGYAIABhAGwAYgB1AG0AIABiAG8AYQByAGQAcwAgAGEAcgBlACAAcgBlAG0AbwB2AGUAZAAgAGYAcgBvAG0AIAB0AGgAZQBpAHIAIABhAGwAYgB1AG0ALAAgAHQAaABlACAAbwB0AGgAZQByAHMAIABhAHIAZQAgAGQAZQBsAGUAdABlAGQAIABmAHIAbwBtACAAdABoAGUAIABkAGkAcwBrAC4A"), thumbnails.Count);

            if (MsgBox.Show(message, TextHelpers.DecodeBase64Text("RABlAGwAZQB0AGUAIABpAG0AYQBnAGUAcwA="), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this)
                == DialogResultType.Yes)
            {
                ReferencedThumbnailCollection toDelete = new ReferencedThumbnailCollection(thumbnails);
                foreach (Thumbnail thumbnail in toDelete)
                {
                    this.DeleteThumbnailFile(thumbnail, false);
                }
            }
        }

        /// <summary>
        /// Displays an error that occurred while deleting an item.
        /// </summary>
        private void ShowDeleteError(Exception exception, string itemName)
        {
            string message = string.Format(
                TextHelpers.DecodeBase64Text("QQBuACAAZQByAHIAbwByACAAbwBjAGMAdQByAGUAZAAgAHcAaABpAGwAZQAgAHQAcgB5AGkAbgBnACAAdABvACAAZABlAGwAZQB0AGUAIAB7ADAAfQAuAA0ACgANAAoAewAxAH0A"),
                itemName, exception.Message);
            string caption = TextHelpers.DecodeBase64Text("RQByAHIAbwByAA==");

            MsgBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand, this);
        }

        #endregion

        /// <summary>
        /// Ignores the album change notifications raised by the showroom itself.
        /// </summary>
        public void BeginSuppressUpdates()
        {
            this.suppressUpdates = true;
        }

        public void EndSuppressUpdates()
        {
            this.suppressUpdates = false;
        }

        /// <summary>
        /// Describes thumbnails dropped or pasted on a board.
        /// </summary>
        private class ThumbnailDropRequest
        {
            private ReferencedThumbnailCollection thumbnails;
            private Board destinationBoard;
            private int position;
            private bool copyMode;
            private string actionVerbName = string.Empty;
            private string actionName = string.Empty;

            public ThumbnailDropRequest(ReferencedThumbnailCollection collection, Board destinationBoard, int position)
            {
                this.thumbnails = new ReferencedThumbnailCollection(collection);
                this.destinationBoard = destinationBoard;
                this.position = position;
            }

            public ThumbnailDropRequest(string actionName, string actionVerbName, ReferencedThumbnailCollection collection, Board destinationBoard, int position)
                : this(collection, destinationBoard, position)
            {
                this.actionName = actionName;
                this.actionVerbName = actionVerbName;
            }

            public ThumbnailDropRequest(string actionName, string actionVerbName, ReferencedThumbnailCollection collection, Board destinationBoard, int position, bool copyMode)
                : this(actionName, actionVerbName, collection, destinationBoard, position)
            {
                this.copyMode = copyMode;
            }

            public ThumbnailDropRequest(ReferencedThumbnailCollection collection, Board destinationBoard, int position, bool copyMode)
                : this(collection, destinationBoard, position)
            {
                this.copyMode = copyMode;
            }

            public string ActionVerbName
            {
                get { return this.actionVerbName; }
                set { this.actionVerbName = value; }
            }

            public string ActionName
            {
                get { return this.actionName; }
                set { this.actionName = value; }
            }

            public Board DestinationBoard
            {
                get { return this.destinationBoard; }
            }

            public ReferencedThumbnailCollection Thumbnails
            {
                get { return this.thumbnails; }
            }

            public int Position
            {
                get { return this.position; }
            }

            public bool CopyMode
            {
                get { return this.copyMode; }
            }
        }

        /// <summary>
        /// The icon drawn on a board.
        /// </summary>
        private enum BoardIconKind : int
        {
            Folder = 0,
            Album = 1,
            Placeholder = 2,
            Unknown = 3,
        }
    }
}
