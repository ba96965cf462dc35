/*
 * Keeps the showroom window's controls in step with the host's boards and selection, and starts
 * slideshows and the image viewer. The Update and Sync methods read host state (boards, focus,
 * selection, playback, texture memory) and set the enabled state, values and status text of
 * buttons, menus, the level scroll bar and the size track bar. The slideshow entry points all
 * reduce their input to an array of file paths and end in the four-argument StartSlideshow, which
 * sets up the slideshow form and its stage from the configuration and shows the form. The viewer
 * is created on first use, and its delete, edit, quick-edit and slideshow requests are routed back
 * here, with failures reported by clearing the event's Handled flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalbeTia;
using System.Drawing;
using System.IO;
using Dranefen.Slideshow;

namespace Dranefen.Showroom
{
	public partial class ShowroomEnviroment
    {
        /// <summary>
        /// Enables the level scroll bar and its minimum and maximum buttons only for a board that
        /// has levels to choose from; otherwise all three are disabled.
        /// </summary>
        private void UpdateThumbnailsLevelControls()
        {
            Board board = this.Host.Boards.FocusedBoard;
            // With exactly one board, that board is used even when no board has focus.
            if (this.Host.Boards.Count == 1)
            {
                board = this.Host.Boards[0];
            }

            if (board != null && board.MaxThumbnailsLevel > 0)
            {
                this.LevelScrollBar.Enabled = true;
                // A WinForms scroll bar can only reach Maximum - LargeChange + 1, so adding
                // LargeChange - 1 makes the top reachable value equal MaxThumbnailsLevel; e.g.
                // level 3 with LargeChange 2 gives Maximum 4, and 4 - 2 + 1 = 3.
                this.LevelScrollBar.Maximum = board.MaxThumbnailsLevel + this.LevelScrollBar.LargeChange - 1;
                this.LevelScrollBar.Value = board.ThumbnailsLevel;
                this.LevelMinimumButton.Enabled = this.LevelMaximumButton.Enabled = true;
                return;
            }

            this.LevelScrollBar.Enabled = this.LevelMinimumButton.Enabled = this.LevelMaximumButton.Enabled = false;
        }

        private void SyncZoomTrackBar()
        {
            // Without a focused board there is nothing to mirror, so the track bar keeps its
            // value.
            if (!this.Host.Boards.Focused)
            {
                return;
            }

            SuspendThumbnailResize();
            Board board = this.Host.Boards.FocusedBoard;
            // The track bar shows the focused board's width scaled by ZoomFactor and truncated to
            // an integer; e.g. width 150 at factor 0.5 gives 75. The write sits between
            // SuspendThumbnailResize and ResumeThumbnailResize, so the two calls must stay paired.
            this.ThumbnailSizeTrackBar.Value = (int)(board.ThumbnailWidth * this.ZoomFactor);
            ResumeThumbnailResize();
        }

        private void UpdatePlaybackMenu()
        {
            // Removing boards and the playback menu are both blocked while the host is playing.
            this.RemoveBoardMenuItem.Enabled = this.PlaybackMenuItem.Enabled = !this.Host.IsPlaying();
        }

        private void UpdateSelectionMenus()
        {
            // Board-level menus and the size, selection and center controls are usable only when
            // at least one board exists.
            bool hasBoards = this.Host.Boards.Count > 0;
            this.ThumbnailsLevelMenuItem.Enabled = this.ThumbnailsSizeMenuItem.Enabled = hasBoards;
            this.BoardsMenuItem.Enabled = hasBoards;
            this.SmallerThumbnailsButton.Enabled = this.SelectionMenuItem.Enabled = hasBoards;
            this.LargerThumbnailsButton.Enabled = hasBoards;
            this.CenterButton.Enabled = hasBoards;
        }

        private void UpdateThumbnailButtons()
        {
            // Every action on selected thumbnails is enabled by the same test: at least one
            // thumbnail is selected.
            bool hasSelection = this.Host.SelectedThumbnails.Count > 0;
            this.ActionsButton.Enabled = hasSelection;
            this.uploadButton.Enabled = hasSelection;
            this.ToBasketButton.Enabled = this.RemoveButton.Enabled = hasSelection;
            this.DeleteButton.Enabled = hasSelection;
            this.SelectionToBasketMenuItem.Enabled = this.RemoveSelectionMenuItem.Enabled = hasSelection;
            this.PrintButton.Enabled = hasSelection;
        }

        /// <summary>
        /// Builds the status label from two parts: a board and image summary, with a warning added
        /// when texture memory is low, followed by a selection summary that is empty when nothing
        /// is selected.
        /// </summary>
        private void UpdateStatusText()
        {
            string status;
            if (this.Host.Boards.Count > 0)
            {
                status = string.Format(TextHelpers.DecodeBase64Text("ewAwAH0AIABiAG8AYQByAGQAKABzACkAIABsAG8AYQBkAGUAZAAgAHcAaQB0AGgAIAB7ADEAfQAgAGkAbQBhAGcAZQBzAA=="),
                    this.Host.Boards.Count, this.Host.Boards.GetTotalThumbnailsCount());
            }
            else
            {
                status = string.Format(TextHelpers.DecodeBase64Text("UgBlAGEAZAB5AC4A"));
            }

            // The warning is appended only when the device's available texture memory is below the
            // host's minimum.
            if (this.Host.Device.AvailableTextureMemory < this.Host.MinimumTextureMemory)
            {
                status = status + TextHelpers.DecodeBase64Text("KABXAGEAcgBuAGkAbgBnADoAIABZAG8AdQByACAAZwByAGEAcABoAGkAYwBzACAAYwBhAHIAZAAgAGkAcwAgAG8AdQB0ACAAbwBmACAAdgBpAGQAZQBvACAAbQBlAG0AbwByAHkAKQA=");
            }

            string selection;
            // Selected thumbnails and selected boards are counted together, so either kind of
            // selection produces the selection text; the thumbnail count is format argument 0 and
            // the board count is argument 1.
            if (this.Host.SelectedThumbnails.Count + this.Host.SelectedBoards.Count > 0)
            {
                selection = string.Format(TextHelpers.DecodeBase64Text("DQAKAHsAMQB9ACAAYgBvAGEAcgBkACgAcwApACAAYQBuAGQAIAB7ADAAfQAgAGkAbQBhAGcAZQAoAHMAKQAgAHMAZQBsAGUAYwB0AGUAZAA="),
                    this.Host.SelectedThumbnails.Count, this.Host.SelectedBoards.Count);
            }
            else
            {
                selection = string.Empty;
            }

            this.StatusLabel.Text = string.Format(TextHelpers.DecodeBase64Text("ewAwAH0AewAxAH0A"), status, selection);
        }

        private void StartAllBoardsSlideshow()
        {
            // The host's board collection is copied into an array of the same size, because
            // StartSlideshowFromBoards takes Board[].
            Board[] boards = new Board[this.Host.Boards.Count];
            int index = 0;
            foreach (Board board in this.Host.Boards)
            {
                boards[index] = board;
                index++;
            }
            StartSlideshowFromBoards(boards, null);
        }

        private void StartBoardSlideshow(Board board)
        {
            StartBoardsSlideshow(new Board[] { board });
        }

        private void StartBoardSlideshowAt(Board board, string startImagePath)
        {
            StartSlideshowFromBoards(new Board[] { board }, startImagePath);
        }

        private void StartBoardsSlideshow(Board[] boards)
        {
            StartSlideshowFromBoards(boards, null);
        }

        private void StartSlideshowFromBoards(Board[] boards, string startImagePath)
        {
            // Gathers the thumbnails of every board, board by board and in each board's index
            // order, and then turns them into file names for the slideshow.
            ReferencedThumbnailCollection thumbnails = new ReferencedThumbnailCollection();
            foreach (Board board in boards)
            {
                for (int i = 0; i < board.Thumbnails.Count; i++)
                {
                    Thumbnail thumbnail = board.Thumbnails[i];
                    thumbnails.Add(ref thumbnail);
                }
            }

            string[] files = thumbnails.GetFileNames();
            // Board slideshows always use the configured engine type and allow transitions.
            StartSlideshow(files, startImagePath, GetConfiguration().SlideshowEngineType, true);
        }

        public void StartSlideshow(string[] collection, string startImagePath)
        {
            StartSlideshow(collection, startImagePath, GetConfiguration().SlideshowEngineType, true);
        }

        public void StartSlideshow(string[] collection, string startImagePath, EngineType engineType, bool transitions)
        {
            // The tour is stopped and full screen is left before the slideshow form is built.
            StopTour();
            this.Host.ExitFullScreen();
            SlideshowForm form = new SlideshowForm();
            if (this.Host.IsFullScreen)
            {
                this.Host.ExitFullScreen();
            }

            // Camera swing is switched off while the stage is configured and loaded, then set back
            // to its saved value before the slideshow plays.
            this.SavedSwingEnabled = this.Host.CurrentCamera.SwingEnabled;
            this.Host.CurrentCamera.SwingEnabled = false;

            SlideshowStage stage = form.Stage;
            stage.AllowPlaying = transitions;
            stage.EngineType = engineType;
            stage.BackgroundBrush = new SolidBrush(GetConfiguration().SlideshowBackgroundColor);
            stage.ImageFitType = GetConfiguration().SlideshowImageFitType;
            form.Size = new Size(GetConfiguration().SlideshowWindowWidth, GetConfiguration().SlideshowWindowHeight);

            // A full-screen slideshow sizes the stage to the primary screen; otherwise the stage
            // keeps its current control size.
            if (GetConfiguration().SlideshowFullScreen)
            {
                stage.StageSize = Screen.PrimaryScreen.Bounds.Size;
            }
            else
            {
                stage.StageSize = stage.Size;
            }

            try
            {
                // If initializing the chosen engine throws, the stage falls back to the GDI
                // engine; an exception from that second attempt reaches the caller.
                stage.InitializeEngine();
            }
            catch
            {
                stage.EngineType = EngineType.GDI;
                stage.InitializeEngine();
            }

            // With a null collection, no slides are added and no skip is attempted, but the stage
            // is still played and the form is still shown.
            if (collection != null)
            {
                foreach (string path in collection)
                {
                    Slide slide = new Slide();
                    slide.Time = GetConfiguration().SlideshowSlideTime;
                    slide.TransitionTime = GetConfiguration().SlideshowSlideTransitionTime;
                    slide.ImagePath = path;
                    slide.SetImageTransitionType(GetConfiguration().SlideshowImageTransitionType);
                    // When text display is on, each slide shows its own file path near the
                    // top-left corner, at 2% of the stage in each direction.
                    if (GetConfiguration().SlideshowShowText)
                    {
                        slide.Text = path;
                        slide.Font = new Font(TextHelpers.DecodeBase64Text(""), 10f, FontStyle.Bold);
                        slide.TextRelativePosition = new PointF(0.02f, 0.02f);
                        slide.SetTextTransitionType(GetConfiguration().SlideshowTextTransitionType);
                        slide.FontColor = GetConfiguration().SlideshowTextColor;
                    }
                    stage.Slides.Add(slide);
                }

                // Skipping to a start image happens only after all slides have been added, and
                // only when a path is given.
                if (!string.IsNullOrEmpty(startImagePath))
                {
                    stage.SkipTo(startImagePath);
                }
            }

            this.Host.CurrentCamera.SwingEnabled = this.SavedSwingEnabled;
            form.RefreshNavigationButtons();
            stage.Play();
            // The form is disposed once ShowSlideshowDialog returns.
            form.ShowSlideshowDialog(this, GetConfiguration().SlideshowFullScreen);
            form.Dispose();
        }

        private void CreateImageViewer()
        {
            this.Viewer = new ImageViewer();
            this.Viewer.ImageDeleteRequest += new ImageViewer.FileInfoEventHandler(OnImageDeleteRequest);
            this.Viewer.ImageEditRequest += new ImageViewer.FileInfoEventHandler(OnImageEditRequest);
            this.Viewer.ImageQuickEditRequest += new ImageViewer.QuickEditEventHandler(OnImageQuickEditRequest);
            this.Viewer.StartSlideshowRequest += new ImageViewer.FileInfoEventHandler(OnStartSlideshowRequest);
        }

        public void ViewImage(string currentFile, List<string> filesCollection)
        {
            // The viewer is created on first use and then reused, so its four request handlers are
            // attached only once.
            if (this.Viewer == null)
            {
                CreateImageViewer();
            }
            // The viewer gets the whole file list for navigation, then opens on currentFile.
            this.Viewer.FilesList = filesCollection;
            this.Viewer.LoadImage(currentFile);
            this.Viewer.ShowDialog(this);
        }

        /// <summary>
        /// Any exception from EditImage is swallowed and reported to the viewer by setting Handled
        /// to false.
        /// </summary>
        private void OnImageEditRequest(object sender, ImageViewer.FileEventArgs e)
        {
            try
            {
                this.EditImage(e.FileInfo.FullName);
            }
            catch
            {
                e.Handled = false;
            }
        }

        #region Image requests

        void OnImageDeleteRequest(object sender, ImageViewer.FileEventArgs e)
        {
            try
            {
                // File.Delete does not throw when the file is already missing, so only other
                // failures, such as access or I/O errors, clear Handled.
                System.IO.File.Delete(e.FileInfo.FullName);
            }
            catch
            {
                e.Handled = false;
            }
        }

        void OnImageQuickEditRequest(object sender, ImageViewer.QuickEditEventArgs e)
        {
            // The boolean result of ApplyQuickEdit is passed back to the viewer as Handled.
            e.Handled = ApplyQuickEdit(e.FileInfo.FullName, e.Action);
        }
        #endregion

        private void OnStartSlideshowRequest(object sender, ImageViewer.FileEventArgs e)
        {
            try
            {
                string[] collection;
                // The viewer's current file list is copied to an array, and a slideshow over it
                // starts at the requested file; any failure clears Handled.
                collection = new string[this.Viewer.FilesList.Count];
                this.Viewer.FilesList.CopyTo(collection);
                StartSlideshow(collection, e.FileInfo.FullName);
            }
            catch
            {
                e.Handled = false;
            }
        }
	}
}
