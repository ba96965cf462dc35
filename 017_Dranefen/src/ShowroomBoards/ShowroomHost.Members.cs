using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Dranefen.General;
using Dranefen.Showroom;
using Dranefen.Showroom.Albums;
using SearchPanel;
using ZalbeTia;
using Board = Dranefen.Showroom.Board;
using Thumbnail = Dranefen.Showroom.Thumbnail;

namespace ShowroomBoards
{
    /// <summary>
    /// The members the showroom's callers use under their own names, and the host's own helpers
    /// (album and search source subscriptions, file deletion and transfer to a folder).
    /// </summary>
    internal sealed partial class ShowroomHost
    {
        /// <summary>
        /// Whether thumbnails can be dropped, moved and pasted between the boards (the workspace lock).
        /// </summary>
        private bool editable = true;

        #region Callers' names

        public bool ContainsFolder(string folderPath) { return this.IsKnownFolder(folderPath); }

        /// <summary>
        /// Reloads the thumbnails of the board of a folder whose content changed.
        /// </summary>
        public void RefreshFolder(string folderPath) { this.FocusFolder(folderPath); }

        public void RenamePath(string oldPath, string newPath) { this.QueueFolderBoard(oldPath, newPath); }

        public Board GetBoard(object item) { return this.FindBoard(item); }

        public bool IsAlbumOpen(Album album) { return this.ContainsAlbum(album); }

        public void StartBatch(ImageSource source, bool reuseBoard, string referenceName) { this.AddSourceBoard(source, reuseBoard, referenceName); }

        public void AddFolderBoard(string folderPath) { this.AddFolder(folderPath); }

        public bool IsFolder(Board board) { return this.IsFolderBoard(board); }

        public string GetFolderPath(Board board) { return this.GetBoardPath(board); }

        public bool IsAlbum(Board board) { return this.IsAlbumBoard(board); }

        public Album GetAlbum(Board board) { return this.GetBoardAlbum(board); }

        public string[] GetLoadedBoards() { return this.GetBoardPaths(); }

        public void LoadBoards(string[] entries, AlbumsList albums) { this.LoadPathsAndAlbums(entries, albums); }

        public void RemoveMultipleSelection(ReferencedThumbnailCollection thumbnails) { this.DeleteThumbnails(thumbnails); }

        public void RemoveItem(Thumbnail thumbnail) { this.DeleteThumbnail(thumbnail); }

        /// <summary>
        /// Marks the selected thumbnails for pasting: copied (true) or cut (false).
        /// </summary>
        public void CopyToClipboard(bool copy) { this.SetNormalMode(copy); }

        public void SelectBoardThumbnails(Board board) { this.PasteCutThumbnails(board); }

        public void MoveToBoard(Board board, Thumbnail thumbnail) { this.PasteCutThumbnailsAt(board, thumbnail); }

        public void StopLoading() { this.AbortLoading(); }

        /// <summary>
        /// Puts the camera back where the formation places it.
        /// </summary>
        public void ResetCamera() { this.Boards.RepositionCamera(); }

        /// <summary>
        /// Draws the scene again.
        /// </summary>
        public void Render() { this.UpdateScene(); }

        public bool IsPlaying() { return this.IsAnimating; }

        /// <summary>
        /// A board of search results.
        /// </summary>
        public bool IsCustomBoard(Board board) { return this.IsSourceBoard(board); }

        /// <summary>
        /// A board whose images can be added and removed (an album).
        /// </summary>
        public bool IsEditableBoard(Board board) { return this.IsAlbumBoard(board); }

        /// <summary>
        /// The video memory, in bytes, below which the status warns.
        /// </summary>
        public int MinimumTextureMemory
        {
            get { return this.MemoryLimit; }
        }

        #endregion

        #region Boards

        /// <summary>
        /// Selects the board: it gets the focus (the current board stays the search results board).
        /// </summary>
        public void SelectBoard(Board board)
        {
            board.Focus();
        }

        public void RemoveFolder(string folderPath)
        {
            Board board = this.FindBoard(new DirectoryInfo(folderPath).FullName);
            if (board != null)
                this.DeleteBoard(board);
        }

        public void CloseAlbum(Album album)
        {
            Board board = this.FindBoard(album);
            if (board != null)
                this.DeleteBoard(board);
        }

        /// <summary>
        /// Locks (false) or unlocks (true) the workspace: a locked showroom takes no drops.
        /// </summary>
        public void SetEditable(bool value)
        {
            this.editable = value;
            this.AllowDrop = value;
        }

        #endregion

        #region Albums and search sources

        private void AttachAlbum(Album album)
        {
            album.ImageAdded += this.OnImageAdded;
            album.ImageRemoved += this.OnImageRemoved;
            album.Cleared += this.OnImagesCleared;
            album.Changed += this.OnAlbumPropertiesChanged;
        }

        private void DetachAlbum(Album album)
        {
            album.ImageAdded -= this.OnImageAdded;
            album.ImageRemoved -= this.OnImageRemoved;
            album.Cleared -= this.OnImagesCleared;
            album.Changed -= this.OnAlbumPropertiesChanged;
        }

        private void AttachSource(ImageSource source)
        {
            source.ResultFound += this.OnSearchResult;
            source.SearchProgressed += this.OnSearchProgress;
            source.SearchStopped += this.OnSearchCompleted;
            source.SearchReset += this.OnSearchCanceled;
            source.SearchStarted += this.OnSearchStarted;
        }

        private void DetachSource(ImageSource source)
        {
            source.ResultFound -= this.OnSearchResult;
            source.SearchProgressed -= this.OnSearchProgress;
            source.SearchStopped -= this.OnSearchCompleted;
            source.SearchReset -= this.OnSearchCanceled;
            source.SearchStarted -= this.OnSearchStarted;
        }

        #endregion

        #region Files

        /// <summary>
        /// Removes a thumbnail's image: from its album on an album board, from the disk elsewhere.
        /// </summary>
        private void DeleteThumbnailFile(Thumbnail thumbnail, bool confirm)
        {
            string path = thumbnail.Info.FullName;
            Board board = thumbnail.Board;

            if (confirm && MsgBox.Show(string.Format("Delete '{0}'?", thumbnail.Info.Name), "Delete",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) != DialogResultType.Yes)
                return;

            try
            {
                if (this.IsAlbumBoard(board))
                {
                    this.BeginSuppressUpdates();
                    this.GetBoardAlbum(board).Images.Remove(path);
                    this.EndSuppressUpdates();
                }
                else
                {
                    File.Delete(path);
                }
                board.Thumbnails.Remove(thumbnail);
            }
            catch (Exception exception)
            {
                this.ShowDeleteError(exception, thumbnail.Info.Name);
            }
        }

        /// <summary>
        /// Copies or moves the images of the request into the folder of the destination board.
        /// Runs on the transfer thread while the progress dialog is displayed.
        /// </summary>
        private void TransferToFolder(object state)
        {
            while (!this.progressForm.Created)
            {
                Thread.Sleep(10);
            }

            ThumbnailDropRequest request = state as ThumbnailDropRequest;
            // The files are copied or moved here; the boards change on the control's thread, where the
            // scene is animated.
            this.Invoke((MethodInvoker)delegate { this.BeginTransfer(request); });

            string destinationPath = this.GetBoardPath(request.DestinationBoard);
            bool askOverwrite = true;
            bool overwriteAll = false;
            int processedCount = 0;
            ReferencedThumbnailCollection thumbnails = new ReferencedThumbnailCollection(request.Thumbnails);

            foreach (Thumbnail thumbnail in thumbnails)
            {
                if (this.transferCanceled)
                    break;

                FileInfo source = thumbnail.Info;
                FileInfo target = new FileInfo(Path.Combine(destinationPath, source.Name));

                this.progressForm.SetStatusText(string.Format(
                    TextHelpers.DecodeBase64Text("ewAwAH0AIAB7ADEAfQAgAHQAbwAgACcAewAyAH0AJwA="),
                    request.ActionVerbName, source.Name, destinationPath));

                if (!string.Equals(source.FullName, target.FullName, StringComparison.OrdinalIgnoreCase))
                {
                    bool overwrite = overwriteAll;
                    if (target.Exists && askOverwrite)
                    {
                        bool applyToAll;
                        this.AskOverwrite(target, out overwrite, out applyToAll);
                        if (applyToAll)
                        {
                            askOverwrite = false;
                            overwriteAll = overwrite;
                        }
                    }

                    if (!target.Exists || overwrite)
                    {
                        try
                        {
                            if (request.CopyMode)
                            {
                                File.Copy(source.FullName, target.FullName, true);
                                this.Invoke((MethodInvoker)delegate
                                {
                                Thumbnail copy = thumbnail.CopyToBoard(request.DestinationBoard, request.Position);
                                copy.Info = new FileInfo(target.FullName);
                                });
                            }
                            else
                            {
                                if (target.Exists)
                                    File.Delete(target.FullName);
                                File.Move(source.FullName, target.FullName);
                                this.Invoke((MethodInvoker)delegate
                                {
                                if (this.IsAlbumBoard(thumbnail.Board))
                                {
                                    Album sourceAlbum = this.GetBoardAlbum(thumbnail.Board);
                                    this.BeginSuppressUpdates();
                                    sourceAlbum.Images.Remove(source.FullName);
                                    this.EndSuppressUpdates();
                                }
                                thumbnail.MoveToBoard(request.DestinationBoard, request.Position);
                                thumbnail.Info = new FileInfo(target.FullName);
                                });
                            }
                        }
                        catch (Exception exception)
                        {
                            this.ShowTransferError(exception, source.Name);
                        }
                    }
                }

                processedCount++;
                this.progressForm.ReportProgress((float)processedCount / thumbnails.Count);
            }

            this.Invoke((MethodInvoker)delegate { this.EndTransfer(request); });
        }

        #endregion
    }
}
