/*
 * Toggles Paused and asks the host to update the scene at most every 500 ms. Once textures are
 * fully loaded and the host is idle, it raises the selected board's thumbnails level by one per
 * TourThumbnailsInterval until the level passes MaxThumbnailsLevel, then moves to another board
 * per TourBoardInterval. The mouse wheel, trackbar scroll and stop-and-unfocus handlers each call
 * StopTour. Other handlers open the actions menu and refresh a clicked folder board.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;



using ZalbeTia;


namespace Dranefen.Showroom
{
    public partial class ShowroomEnviroment: System.Windows.Forms.UserControl
    {
        private void OnTourTick(Object sender, EventArgs args)
        {
            if (Environment.TickCount - LastRefreshTick > 500)
            {
                LastRefreshTick = Environment.TickCount;

                // Flips Paused on each 500 ms refresh.
                this.Paused = (this.Paused == false);
                this.Host.UpdateScene();
            }

            // The tour advances only when texturesLoadProgress is 100 and the host is not animating.
            // Resetting lastTickCount here makes each interval count from when animation ends.
            if (texturesLoadProgress != 100 || Host.IsAnimating == true)
            {
                lastTickCount = Environment.TickCount;
                return;
            }


            Board board = Host.Boards[selectedBoardIndex];

            if(GetConfiguration().TourChangeThumbnailsSize == true)
            {
                // The target is a fraction of the trackbar range, for example a Maximum of 400 and
                // a TourThumbnailsSize of 0.5 give 200.
                Int32 targetSize = (Int32)((Single)ThumbnailSizeTrackBar.Maximum * GetConfiguration().TourThumbnailsSize);


                // Compares the displayed size, width times ZoomFactor, so the trackbar only moves
                // when the size differs.
                if(board.ThumbnailWidth * ZoomFactor != targetSize)
                {
                    Boolean animate = GetConfiguration().AnimateThumbnailsSizeChange;

                    // Forces animation on for this one change and restores the user's setting
                    // afterwards.
                    GetConfiguration().AnimateThumbnailsSizeChange = true;
                    ThumbnailSizeTrackBar.Value = targetSize;
                    GetConfiguration().AnimateThumbnailsSizeChange = animate;
                }
            }


            // The counter runs one past the maximum. With MaxThumbnailsLevel 2 it goes 1, 2, then
            // 3 without applying it, which spends one extra interval before the board phase.
            if (thumbnailsLevel <= board.MaxThumbnailsLevel)
            {
                if((Environment.TickCount - lastTickCount) > GetConfiguration().TourThumbnailsInterval)
                {
                    if (thumbnailsLevel + 1 <= board.MaxThumbnailsLevel)
                    {
                        board.Focus();
                        board.SetThumbnailsLevel(thumbnailsLevel + 1);
                    }

                    thumbnailsLevel += 1;
                    lastTickCount = Environment.TickCount;
                }

                return;
            }
            else
            {
                if((Environment.TickCount - this.lastTickCount) > GetConfiguration().TourBoardInterval)
                {
                    // A focused board is first unfocused. The board only changes on the next
                    // interval, so a board switch takes two board intervals.
                    if(Host.Boards.Focused == false)
                    {
                        if (Host.Boards.CurrentLayoutEngine.Circular == true)
                        {
                            // Rotating keeps selectedBoardIndex, so the board read below is
                            // whichever now sits at that index.
                            Host.Boards.RotateFormation(1);
                        }
                        else
                        {
                            // Wraps to the first board, for example index 4 with Count 5 adds -4
                            // and gives 0.
                            this.selectedBoardIndex += (this.selectedBoardIndex + 1 < this.Host.Boards.Count) ? 1 : -this.selectedBoardIndex;
                        }


                        board = Host.Boards[selectedBoardIndex];

                        board.Focus();
                        // Resets the counter and applies level 0 in one step, restarting the
                        // thumbnails phase.
                        board.SetThumbnailsLevel(thumbnailsLevel = 0);
                    }
                    else
                    {
                        Host.Boards.UnFocus();
                    }


                    lastTickCount = Environment.TickCount;
                }


                return;
            }
        }


        private void OnShowroomMouseWheel(Object sender, ItemEventArgs args)
        {
            StopTour ( );
        }

        private void OnTrackBarScroll(Object sender, ScrollEventArgs args)
        {
            StopTour ( );
        }


        private void OnStopAndUnfocus(Object sender, EventArgs args)
        {
            StopTour();
            Host.Boards.UnFocus();
        }


        private void OnActionsButtonClick(Object sender, EventArgs args)
        {
            ZalbeTia.General.OpenControlContextMenu(this.ActionsButton, this.actionsMenu, 0.0f, -1.0f, 0.0f, -1.0f);
        }


        private void OnRefreshBoard(Object sender, EventArgs args)
        {
            Board board = GetClickedBoard(sender);

            // Boards that are not folder boards, and clicks that resolve to no board, are ignored.
            if (board != null && this.Host.IsFolderBoard(board) == true)
            {
                this.Host.RefreshBoard(board);
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            // Managed components are released only on explicit disposal, but the base class is
            // always called.
            if (disposing == true)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
