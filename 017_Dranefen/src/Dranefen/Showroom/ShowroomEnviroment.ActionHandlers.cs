/*
 * Handles the showroom's context-menu commands. Each handler finds the thumbnail or board the menu
 * was opened on by climbing from the clicked menu item to its owning ShowroomMenuStrip and reading
 * ClickedItem. It then passes the work to Host, ApplicationPanel.Host, RunQuickEdit or a dialog.
 * Upload, print and remove use Host.SelectedThumbnails when it is non-empty and the single clicked
 * thumbnail otherwise. The basket helpers add paths one at a time and call RepositionBasketImages
 * once after their loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Dranefen.General;
using ZalbeTia;
using Dranefen.Flickr;

namespace Dranefen.Showroom
{
    public partial class ShowroomEnviroment : UserControl
    {
        #region Handlers

        #region FlickrActions

        /// <summary>
        /// A user token is obtained before the upload list is built, so cancelling the account
        /// dialog, or choosing no account, ends the command without showing the upload dialog.
        /// </summary>
        private void OnUploadToFlickr(object sender, EventArgs e)
        {
            // AreUsersExist is called with false, and the current token is read only when it
            // returns true; otherwise the token stays null and the account dialog is shown.
            String userToken = FlickrPanel.Configuration.AreUsersExist(false) ? FlickrPanel.Configuration.CurrentUserToken : null;
            if (string.IsNullOrEmpty(userToken))
            {
                AccountChooseDialog accountDialog = new AccountChooseDialog();

                DialogResult dialogResult = accountDialog.ShowDialog(this);

                if (dialogResult != DialogResult.OK)
                {
                    return;
                }

                // An OK result alone does not guarantee a token, so the token is read again after
                // the dialog closes and checked a second time.
                userToken = FlickrPanel.Configuration.CurrentUserToken;

                if (string.IsNullOrEmpty(userToken))
                {
                    return;
                }
            }

            // Read before the branch but used only when no thumbnails are selected.
            Thumbnail thumbnail = GetClickedThumbnail(sender);
            PhotoUploadDetails[] uploadDetails = null;

            // Each upload entry takes the full path, the file name without its extension and an
            // empty string; for example, C:\Pics\beach.jpg gives beach as the second argument.
            if (Host.SelectedThumbnails.Count > 0)
            {
                uploadDetails = new PhotoUploadDetails[Host.SelectedThumbnails.Count];

                for (int i = 0; i < Host.SelectedThumbnails.Count; i++)
                {
                    uploadDetails[i] = new PhotoUploadDetails(Host.SelectedThumbnails[i].Info.FullName,
                        Path.GetFileNameWithoutExtension(Host.SelectedThumbnails[i].Info.FullName), string.Empty);
                }
            }
            else
            {
                uploadDetails = new PhotoUploadDetails[]{
                    new PhotoUploadDetails(thumbnail.Info.FullName, Path.GetFileNameWithoutExtension(thumbnail.Info.FullName), string.Empty)
                };
            }

            // A UserTokenNotFoundException thrown while building or running the upload dialog is
            // caught here and reported in a message box; any other exception reaches the caller.
            try
            {

                UploadPhotosDialog uploadPhotosDialog = new UploadPhotosDialog(uploadDetails, 3);
                uploadPhotosDialog.StartPosition = FormStartPosition.CenterParent;
                uploadPhotosDialog.ShowDialog(this);
            }
            catch (UserTokenNotFoundException)
            {
                MsgBox.Show(global::TextHelpers.DecodeBase64Text("QQBkAGQAIABhAG4AIABhAGMAYwBvAHUAbgB0ACAAaQBuACAAdABoAGUAIABTAGgAYQByAGkAbgBnACAAcABhAG4AZQBsACAAdABvACAAdQBwAGwAbwBhAGQAIABwAGgAbwB0AG8AcwAuAA=="));
            }
        }

        #endregion

        #region PrintActions
        /// <summary>
        /// currentFile starts as a fixed text used for a multi-image print and is replaced by the
        /// clicked file's path when a single thumbnail is printed.
        /// </summary>
        private void OnPrintThumbnails(object sender, EventArgs e)
        {
            int index;
            List<string> files = new List<string>();
            string currentFile = global::TextHelpers.DecodeBase64Text("UwBlAGwAZQBjAHQAZQBkACAAaQBtAGEAZwBlAHMA");

            bool shouldPrint = true;

            if (Host.SelectedThumbnails.Count > 0)
            {
                // More than 100 selected images needs a Yes answer before printing, while 100 or
                // fewer prints without asking; for example, 150 selected shows the prompt with 150
                // formatted into it.
                if (Host.SelectedThumbnails.Count > 100)
                {
                    shouldPrint = MsgBox.Show(String.Format(global::TextHelpers.DecodeBase64Text("UAByAGkAbgB0AGkAbgBnACAAewAwAH0AIABpAG0AYQBnAGUAcwAgAG0AYQB5ACAAdABhAGsAZQAgAGwAbwBuAGcAIAB0AGkAbQBlACwAIABjAG8AbgB0AGkAbgB1AGUAIABhAG4AeQB3AGEAeQA/AA=="), Host.SelectedThumbnails.Count), global::TextHelpers.DecodeBase64Text("UAByAGkAbgB0AA=="), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, this) == DialogResultType.Yes;
                }

                if (shouldPrint)
                {
                    for (index = 0; index < Host.SelectedThumbnails.Count; index++)
                    {
                        Thumbnail thumbnail = Host.SelectedThumbnails[index];

                        files.Add(thumbnail.Info.FullName);
                    }
                }
            }
            else
            {
                Thumbnail thumbnail = GetClickedThumbnail(sender);

                currentFile = thumbnail.Info.FullName;
                files.Add(thumbnail.Info.FullName);
            }

            // shouldPrint is false only when the large-selection prompt was declined, and then the
            // file list is still empty and no print dialog is shown.
            if (shouldPrint)
                General.MainApplication.ShowPrintDialog(files, currentFile, this);
        }
        #endregion

        /// <summary>
        /// As in upload and print, a non-empty selection takes precedence over the clicked
        /// thumbnail.
        /// </summary>
        private void OnRemoveSelected(object sender, EventArgs e)
        {
            if (Host.SelectedThumbnails.Count > 0)
                RemoveThumbnails(Host.SelectedThumbnails);
            else
            {
                Thumbnail thumbnail = GetClickedThumbnail(sender);
                RemoveThumbnail(thumbnail);
            }
        }

        #region Rotations
        /// <summary>
        /// The rotation, flip, resize and adjustment handlers act only on the clicked thumbnail,
        /// whatever is selected, and differ only in the QuickEditActions value passed to
        /// RunQuickEdit.
        /// </summary>
        private void OnRotateClockwise(object sender, EventArgs e)
        {
            Thumbnail thumbnail = GetClickedThumbnail(sender);
            RunQuickEdit(thumbnail, QuickEditActions.RotateClockwise);
        }

        private void OnRotateCounterclockwise(object sender, EventArgs e)
        {
            Thumbnail thumbnail = GetClickedThumbnail(sender);
            RunQuickEdit(thumbnail, QuickEditActions.RotateCounterclockwise);
        }
        #endregion

        #region Flips
        private void OnFlipHorizontal(object sender, EventArgs e)
        {
            Thumbnail thumbnail = GetClickedThumbnail(sender);
            RunQuickEdit(thumbnail, QuickEditActions.FlipHorizontally);
        }

        private void OnFlipVertical(object sender, EventArgs e)
        {
            Thumbnail thumbnail = GetClickedThumbnail(sender);

            RunQuickEdit(thumbnail, QuickEditActions.FlipVertically);
        }
        #endregion

        #region Size

        private void OnResizeTo800x600(object sender, EventArgs e)
        {
            Thumbnail thumbnail = GetClickedThumbnail(sender);
            RunQuickEdit(thumbnail, QuickEditActions.ResizeTo800x600);
        }

        private void OnResizeTo1024x768(object sender, EventArgs e)
        {
            Thumbnail thumbnail = GetClickedThumbnail(sender);
            RunQuickEdit(thumbnail, QuickEditActions.ResizeTo1024x768);
        }

        private void OnResizeTo1920x1440(object sender, EventArgs e)
        {
            Thumbnail thumbnail = GetClickedThumbnail(sender);
            RunQuickEdit(thumbnail, QuickEditActions.ResizeTo1920x1440);
        }

        private void OnReduceBy50(object sender, EventArgs e)
        {
            Thumbnail thumbnail = GetClickedThumbnail(sender);
            RunQuickEdit(thumbnail, QuickEditActions.ReduceBy50);
        }

        private void OnIncreaseBy100(object sender, EventArgs e)
        {
            Thumbnail thumbnail = GetClickedThumbnail(sender);
            RunQuickEdit(thumbnail, QuickEditActions.IncreaseBy100);
        }
        #endregion

        #region Advanced
        private void OnFixBrightness(object sender, EventArgs e)
        {
            Thumbnail thumbnail = GetClickedThumbnail(sender);
            RunQuickEdit(thumbnail, QuickEditActions.FixBrightness);
        }

        private void OnFixLevels(object sender, EventArgs e)
        {
            Thumbnail thumbnail = GetClickedThumbnail(sender);
            RunQuickEdit(thumbnail, QuickEditActions.FixLevels);
        }

        private void OnRemoveNoise(object sender, EventArgs e)
        {
            Thumbnail thumbnail = GetClickedThumbnail(sender);
            RunQuickEdit(thumbnail, QuickEditActions.RemoveNoise);
        }
        #endregion

        /// <summary>
        /// The selection is used only when more than one thumbnail is selected; with exactly one or
        /// none selected, the clicked thumbnail's path is added instead.
        /// </summary>
        private void OnAddToBasket(object sender, EventArgs e)
        {
            Thumbnail thumbnail = GetClickedThumbnail(sender);
            ReferencedThumbnailCollection selectedThumbs = this.Host.SelectedThumbnails;

            if (selectedThumbs.Count > 1)
            {
                AddSelectedImagesToBasket();
            }
            else
            {
                ApplicationPanel.Host.AddImageToBasket(thumbnail.Info.FullName);
            }
        }

        /// <summary>
        /// Locking and unlocking only toggle Host.SetEditable and change nothing else here.
        /// </summary>
        private void OnLockWorkspace(object sender, EventArgs e)
        {
            Host.SetEditable(false);
        }

        private void OnUnlockWorkspace(object sender, EventArgs e)
        {
            Host.SetEditable(true);
        }

        private void OnMoveToBoard(object sender, EventArgs e)
        {
            Thumbnail thumbnail = GetClickedThumbnail(sender);

            // The thumbnail's own board is passed along with the thumbnail to Host.MoveToBoard.
            this.Host.MoveToBoard(thumbnail.Board, thumbnail);
        }

        private void OnSlideshowFromThumbnail(object sender, EventArgs e)
        {
            Thumbnail thumbnail = GetClickedThumbnail(sender);
            // Starts the slideshow on the clicked thumbnail's board at that thumbnail's file path.
            StartBoardSlideshowAt(thumbnail.Board, thumbnail.Info.FullName);
        }

        private void RemoveThumbnail(Thumbnail thumbnail)
        {
            Host.RemoveItem(thumbnail);
        }

        private void RemoveThumbnails(ReferencedThumbnailCollection list)
        {
            Host.RemoveMultipleSelection(list);
        }

        /// <summary>
        /// A null board is ignored; otherwise every thumbnail's path is added, and the basket is
        /// repositioned once after the loop rather than once per image.
        /// </summary>
        private void AddBoardToBasket(Board board)
        {
            if (board != null)
            {
                foreach (Thumbnail thumbnail in board.Thumbnails)
                {
                    ApplicationPanel.Host.AddImageToBasket(thumbnail.Info.FullName);
                }
                ApplicationPanel.Host.RepositionBasketImages();
            }
        }

        /// <summary>
        /// Adds every path in Host.FileList, then repositions the basket once.
        /// </summary>
        private void AddFilesToBasket()
        {
            foreach (string filePath in Host.FileList)
            {
                ApplicationPanel.Host.AddImageToBasket(filePath);
            }
            ApplicationPanel.Host.RepositionBasketImages();
        }

        private void DeleteBoard(Board board)
        {
            this.Host.DeleteBoard(board);
        }

        /// <summary>
        /// Counts every board in Host.Boards; with none it returns without a prompt, otherwise the
        /// count goes into the question and only a Yes answer clears the whole collection.
        /// </summary>
        private void ConfirmDeleteBoards()
        {
            int selectedBoards = Host.Boards.Count;

            if (selectedBoards == 0)
                return;

            string messageToRemoveBoard = String.Format(global::TextHelpers.DecodeBase64Text("UgBlAG0AbwB2AGUAIAB7ADAAfQAgAGIAbwBhAHIAZAAoAHMAKQA/AA=="), selectedBoards);

            if (MsgBox.Show(messageToRemoveBoard, global::TextHelpers.DecodeBase64Text("UgBlAG0AbwB2AGUAIABBAGwAbAAgAEIAbwBhAHIAZABzAA=="), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) == DialogResultType.Yes)
            {
                Host.Boards.Clear();
            }
        }

        /// <summary>
        /// Same flow as ConfirmDeleteBoards, but it counts SelectedBoards, ends in
        /// ClearSelectedBoards and passes Button1 as the prompt's default button.
        /// </summary>
        private void DeleteSelectedBoards()
        {
            int selectedBoards = Host.SelectedBoards.Count;

            if (selectedBoards == 0)
                return;

            string messageToRemoveBoard = String.Format(global::TextHelpers.DecodeBase64Text("UgBlAG0AbwB2AGUAIAB7ADAAfQAgAGIAbwBhAHIAZAAoAHMAKQA/AA=="), selectedBoards);

            if (MsgBox.Show(messageToRemoveBoard, global::TextHelpers.DecodeBase64Text("UgBlAG0AbwB2AGUAIABTAGUAbABlAGMAdABlAGQAIABCAG8AYQByAGQAcwA="), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, this) == DialogResultType.Yes)
            {
                Host.Boards.ClearSelectedBoards();
            }
        }

        /// <summary>
        /// Adds only the board's selected thumbnails, whereas AddBoardToBasket adds all of them.
        /// </summary>
        private void AddBoardImagesToBasket(Board board)
        {
            foreach (Thumbnail thumbnail in board.Thumbnails.GetSelectedThumbnails())
                ApplicationPanel.Host.AddImageToBasket(thumbnail.Info.FullName);
            ApplicationPanel.Host.RepositionBasketImages();
        }

        private void AddSelectedImagesToBasket()
        {
            foreach (Thumbnail thumbnail in Host.SelectedThumbnails)
            {
                ApplicationPanel.Host.AddImageToBasket(thumbnail.Info.FullName);
            }
            ApplicationPanel.Host.RepositionBasketImages();
        }

        #endregion

        /// <summary>
        /// Leaves full-screen mode first when it is active, then raises the edit request through
        /// ApplicationPanel with the path wrapped in BitmapEventArgs.
        /// </summary>
        public void EditImage(string path)
        {
            if (Host.IsFullScreen)
                Host.ExitFullScreen();

            ApplicationPanel.OnEditRequest(this, new General.BitmapEventArgs(path));
        }

        /// <summary>
        /// Collects the path of every thumbnail in the starting thumbnail's collection, in
        /// collection order, and opens the viewer at the starting path within that list.
        /// </summary>
        private void ViewImages(Thumbnail initialThumbnail)
        {
            List<string> files = new List<string>();

            foreach (Thumbnail thumbnail in initialThumbnail.ThumbnailCollection)
            {
                files.Add(thumbnail.Info.FullName);
            }

            ViewImage(initialThumbnail.Info.FullName, files);
        }

        /// <summary>
        /// Recurses upward through OwnerItem until it reaches an item whose Owner is a
        /// ShowroomMenuStrip. For example, a submenu entry's Owner is its dropdown, so the call
        /// repeats with the parent item, whose Owner is the strip. It returns null once the object
        /// is not a ToolStripMenuItem, which includes a null OwnerItem at the top.
        /// </summary>
        private ShowroomMenuStrip FindMenuStrip(object obj)
        {
            ToolStripMenuItem menu = obj as ToolStripMenuItem;

            if (menu == null)
                return null;

            if (menu.Owner is ShowroomMenuStrip)
            {
                return menu.Owner as ShowroomMenuStrip;
            }

            ToolStripItem item = menu.OwnerItem;

            return FindMenuStrip(item);
        }

        /// <summary>
        /// Returns the strip's ClickedItem as a Board, or null when that item is not a Board.
        /// </summary>
        private Board GetShowroomParent(object e)
        {
            ShowroomMenuStrip menu = FindMenuStrip(e);

            return menu.ClickedItem as Board;
        }

        /// <summary>
        /// Returns null when the sender does not lead to a ShowroomMenuStrip or when the clicked
        /// item is not a Thumbnail.
        /// </summary>
        private Thumbnail GetClickedThumbnail(object e)
        {
            ShowroomMenuStrip menu = FindMenuStrip(e);
            if (menu != null)
            {
                return menu.ClickedItem as Thumbnail;
            }

            return null;
        }
    }
}
