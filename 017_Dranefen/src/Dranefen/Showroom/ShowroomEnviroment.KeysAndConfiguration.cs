/*
 * Turns key presses into showroom actions and copies settings between the configuration object and
 * the Host renderer. Each key-down passes through PreviewKeyDownHandler, which handles camera
 * control, rotation, selection, clipboard, thumbnail size and deletion, renders, and then hands
 * the event to PerformKeyDown for formations, tours, slideshows and basket commands. The
 * keyHandled flag joins the preview handlers to the public Perform methods. LoadShowroomEnviroment
 * pushes a stored configuration into Host and the menus, SaveShowroomEnviroment reads the live
 * state back, and OnConfigurationChanged reapplies the display settings when the configuration
 * changes.
 */
using System;
using System.IO.IsolatedStorage;
using System.Windows.Forms;
using System.Xml.Serialization;

using SlimDX;
using SlimDX.Direct3D9;

using Dranefen.General;
using Dranefen.GlobalConfiguration;
using ZalbeTia;
using Dranefen.Slideshow;
using Dranefen.PluginServices;

using App.Showroom;

namespace Dranefen.Showroom
{
	public partial class ShowroomEnviroment : UserControl
	{
        #region Key Handling

        /// <summary>
        /// Many branches act on the focused board if there is one and on the whole board collection
        /// otherwise, so focusedBoard is read once up front.
        /// </summary>
        private void PreviewKeyDownHandler(object sender, KeyEventArgs e)
		{
			// Holding the camera control key turns camera control mode on; any key release turns
			// it off again in PerformKeyUp.
			if (e.KeyCode == CameraControlKey) 
			{ 
				Host.CameraControlMode = true; 
			}

			BoardCollection	boards = Host.Boards;
			Board			focusedBoard = boards.FocusedBoard;

			// Arrow keys rotate the formation whatever modifiers are held: Left and Up step by +1,
			// Right and Down by -1.
			switch (e.KeyCode)
			{
				case Keys.Left:
				case Keys.Up:
					Host.Boards.RotateFormation(1);
					break;

				case Keys.Right:
				case Keys.Down:
                    Host.Boards.RotateFormation(-1);
                    break;
			}
			
			#region Keys Handling

			// Modifiers is compared for equality, so Ctrl+Shift+A or Ctrl+Alt+C does not reach
			// this switch.
			if (e.Modifiers == Keys.Control)
			{
				switch (e.KeyCode)
				{
					case Keys.A:
						if (focusedBoard != null)
						{
							focusedBoard.Thumbnails.SelectAll();
						}
						else
						{
							Host.Boards.SelectAll();
						}
						break;

					case Keys.D:
						if (focusedBoard != null )
						{
							focusedBoard.Thumbnails.ClearSelection();
						}
						else
						{
							Host.Boards.ClearThumbnailsSelection();
						}
						break;

					case Keys.V:
                        if ( focusedBoard != null )
						{
                            // With no focused board Ctrl+V does nothing.
                            Host.SelectBoardThumbnails(focusedBoard);
						}
                        break;

					case Keys.C:
                        // Copy and cut go through the same call; the flag is true for Ctrl+C and
                        // false for Ctrl+X.
                        Host.CopyToClipboard(true);
						break;

					case Keys.X:
						Host.CopyToClipboard(false);
						break;

					case Keys.Add:
					case Keys.Oemplus:
                        // The track bar's Value setter clamps to Minimum..Maximum, so pressing
                        // plus or minus at the ends of the range stops there.
                        ThumbnailSizeTrackBar.Value += ThumbnailSizeTrackBar.LargeChange;
						break;
					
					case Keys.Subtract:
					case Keys.OemMinus:
					ThumbnailSizeTrackBar.Value -= ThumbnailSizeTrackBar.LargeChange;
					break;
				}
			}
			else if(e.Modifiers == (Keys.Control | Keys.Shift))
			{
				switch (e.KeyCode)
				{
					case Keys.Delete:
						RemoveThumbnails(Host.SelectedThumbnails);
						break;
				}
			}
			
			// This switch ignores modifiers, so Ctrl+Shift+Delete also reaches it. It only removes
			// the selected thumbnails above and deletes no boards.
			switch (e.KeyCode)
			{
				case Keys.Delete:
					if (e.Modifiers == (Keys.Control | Keys.Shift))
					{
						break;
					}
					if (focusedBoard != null)
					{
						DeleteBoard(focusedBoard);
					}
					else
					{
						DeleteSelectedBoards();
					}
					break;

				// PageDown and PageUp change the thumbnail level inside a focused board; with no
				// focused board they rotate the formation the same way as the arrow keys.
				case Keys.PageDown:
					if (focusedBoard != null)
					{
						focusedBoard.NextThumbnailLevel();
					}
					else
					{
						Host.Boards.RotateFormation(1);
					}
					break;

				case Keys.PageUp:
					if (focusedBoard != null)
					{
						focusedBoard.PreviousThumbnailLevel();
					}
					else
					{
						BoardCollection boardCollection = Host.Boards;
						boardCollection.RotateFormation(-1);
					}
					break;
			}

			#endregion

            // The render happens before PerformKeyDown runs.
            Host.Render();
			// keyHandled is true only if PerformKeyDown or PerformKeyUp was called since the last
			// preview handler finished; that skips this call once. The flag is then cleared, so
			// the next key goes through normally.
			if(!this.keyHandled)
			{
				this.PerformKeyDown(e);
			}
			
			this.keyHandled = false;
		}

		/// <summary>
		/// Every key release that is not skipped by keyHandled reaches PerformKeyUp, which ends
		/// camera control mode.
		/// </summary>
		private void PreviewKeyUpHandler(object sender, KeyEventArgs e)
		{
			if(!this.keyHandled)
			{
				this.PerformKeyUp (e);
			}
			
			this.keyHandled = false;
		}

        /// <summary>
        /// Also callable from outside the preview handlers; it sets keyHandled, so the next preview
        /// key-down skips its own call to this method.
        /// </summary>
        public void PerformKeyDown(KeyEventArgs e)
        {
            BoardCollection boards = Host.Boards;
            Board focusedBoard = boards.FocusedBoard;

            // Escape works with any modifiers and both stops a drag in progress and ends a running
            // tour.
            if (e.KeyCode == Keys.Escape)
            {
                Host.StopDrag();
                StopTour();
            }

            if (e.Modifiers == Keys.Control)
            {
                // Ctrl with the digit keys 1 to 6 picks one of the six formations.
                switch (e.KeyCode)
                {
                    case Keys.D1:
                        ApplyFormation(BoardCollection.FormationTypes.Colosseum);
                        break;

                    case Keys.D2:
                        ApplyFormation(BoardCollection.FormationTypes.HorizontalWheel);
                        break;

                    case Keys.D3:
                        ApplyFormation(BoardCollection.FormationTypes.VerticalWheel);
                        break;

                    case Keys.D4:
                        ApplyFormation(BoardCollection.FormationTypes.Cylinder);
                        break;

                    case Keys.D5:
                        ApplyFormation(BoardCollection.FormationTypes.Discs);
                        break;

                    case Keys.D6:
                        ApplyFormation(BoardCollection.FormationTypes.Carousel);
                        break;

                    case Keys.T:
                        ToggleTour();
                        break;
                }
            }

            #region Keys Handling Slideshow

            if (e.Modifiers == Keys.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.S:
                        // Ctrl+S runs a slideshow of the focused board, or of all boards when none
                        // is focused.
                        if (focusedBoard != null)
                        {
                            StartBoardSlideshow(focusedBoard);
                        }
                        else
                        {
                            StartAllBoardsSlideshow();
                        }
                        break;

                    case Keys.R:
                        DeleteSelectedBoards();
                        break;

                    case Keys.B:
                        AddFilesToBasket();
                        break;
                }
            }
            else if (e.Modifiers == (Keys.Control | Keys.Shift))
            {
                switch (e.KeyCode)
                {
                    case Keys.B:
                        // Ctrl+Shift+B adds the focused board's images, or the selected images
                        // when no board is focused.
                        if (focusedBoard != null)
                        {
                            AddBoardImagesToBasket(focusedBoard);
                        }
                        else
                        {
                            AddSelectedImagesToBasket();
                        }
                        break;
                }
            }
            
            if (e.Modifiers == (Keys.Control | Keys.Alt))
            {
                switch (e.KeyCode)
                {
                    case Keys.B:
                        // Ctrl+Alt+B does nothing without a focused board.
                        if (focusedBoard != null)
                        {
                            AddBoardToBasket(focusedBoard);
                        }
                        break;

                    case Keys.R:
                        ConfirmDeleteBoards();
                        break;
                }
            }

            #endregion

            this.keyHandled = true;
        }

        public void PerformKeyUp (KeyEventArgs e)
        {
            Host.CameraControlMode = false;
            Host.Render();
            this.keyHandled = true;
        }
        #endregion

        #region Configuration

        /// <summary>
        /// Layout is suspended while many controls and menu items change, then resumed and run once
        /// at the end.
        /// </summary>
        public  void LoadShowroomEnviroment() 
		{
            SuspendLayout();
            ShowroomConfiguration configuration = GetConfiguration();

            // The saved boards state is applied before the boards themselves are loaded below.
            Host.Boards.LoadBoardsState(configuration.BoardsState);

			Host.BoardsFormation = GetConfiguration().BoardsFormationTypes;
            Host.ShowSkyBox = GetConfiguration().ShowSkyBox;
			Host.Boards.AnimationDuration = configuration.AnimationDuration;
            Host.MultiSample = configuration.ShowroomMultiSampling;
            
            AlbumsShowroom albumsShowroom = this.GetAlbumsShowroom();
            
            // Boards are loaded only when an albums showroom is found, since their albums come
            // from its manager.
            if (albumsShowroom != null)
            {
                Host.LoadBoards(configuration.LoadedBoards ,
                             albumsShowroom.Manager.Albums);
            }

            RefreshAlbumsList();
            RefreshFormationMenu();
            
            Host.FitBoardsWidthToScreen = configuration.FitBoardsWidthToScreen;
            Host.MaximalBoardRatio = configuration.MaximalBoardRatio;

			Camera camera = Host.CurrentCamera;
            camera.SwingEnabled = configuration.CameraSwing;

            // The camera swing menu text follows the stored setting.
            CameraSwingMenuItem.Text = configuration.CameraSwing ?
                          CameraSwingOnLabel : CameraSwingOffLabel;

            // The six offsets are passed by position in the order cylinder, colosseum, horizontal
            // wheel, vertical wheel, discs, carousel; GetCameraOffsets in SaveShowroomEnviroment
            // returns them in that same order.
            Host.Boards.SetCameraOffsets(configuration.CylinderCameraPositionOffest,
                                       		configuration.ColosseumCameraPositionOffest,
                                       		configuration.HorizontalWheelCameraPositionOffest,
                                       		configuration.VerticalWheelCameraPositionOffest,
                                       		configuration.DiscsCameraPositionOffest,
                                       		configuration.CarouselWheelCameraPositionOffest); 
                                              
			ThumbnailSizeTrackBar.Value = configuration.ThumbnailSizeTrackbarValue;
            Host.ShowImagePreview = GetConfiguration().ShowImagePreview;
			Host.ImagePreviewSize =  configuration.ImagePreviewSize;
            // The two focus menu items are set as opposites, and the focus type follows: true
            // means BoardToCamera, false means CameraToBoard.
            BringBoardsToCameraMenuItem.Checked = configuration.BringBoardsToCamera;
            ManualFocusMenuItem.Checked = !configuration.BringBoardsToCamera;

            Host.Boards.FocusType = configuration.BringBoardsToCamera ?
                                  BoardCollection.FocusTypes.BoardToCamera :
                                  BoardCollection.FocusTypes.CameraToBoard;
			
			QuickEditPanel.Visible = GetConfiguration().ShowQuickEdit;
            UpdateThumbnailButtons();
            ResumeLayout();
            PerformLayout();
        }

		public void SaveShowroomEnviroment()
		{
            // The boards state is cleaned before it is captured, so the saved state is the cleaned
            // one.
            Host.Boards.CleanBoardsState();
            ShowroomConfiguration configuration = GetConfiguration();
            configuration.BoardsState = Host.Boards.SaveBoardsState();

			GetConfiguration().LoadedBoards = Host.GetLoadedBoards();
            Camera camera = Host.CurrentCamera;
            configuration.CameraSwing = camera.SwingEnabled;

			GetConfiguration().BoardsFormationTypes = 
				Host.Boards.Formation;
			
			GetConfiguration().ShowSkyBox = Host.ShowSkyBox;
			GetConfiguration().AnimationDuration = Host.Boards.AnimationDuration;
            GetConfiguration().ShowroomMultiSampling = 
                Host.MultiSample;

            // v1 to v6 come back in the order of the SetCameraOffsets call and are stored under
            // the matching formation names below.
            SlimDX.Vector3 v1, v2, v3, v4, v5, v6;
			Host.Boards.GetCameraOffsets(out v1,
											out v2,
											out v3,
											out v4,
											out v5,
											out v6);

			GetConfiguration().CylinderCameraPositionOffest = v1;
			GetConfiguration().ColosseumCameraPositionOffest = v2;
			GetConfiguration().HorizontalWheelCameraPositionOffest = v3;
			GetConfiguration().VerticalWheelCameraPositionOffest = v4;
			GetConfiguration().DiscsCameraPositionOffest = v5;
			GetConfiguration().CarouselWheelCameraPositionOffest = v6;

            GetConfiguration().ThumbnailSizeTrackbarValue = 
                ThumbnailSizeTrackBar.Value ;
            GetConfiguration().ShowImagePreview = 
                Host.ShowImagePreview ;
			GetConfiguration().ImagePreviewSize = 
				Host.ImagePreviewSize;

            // Saved as true only for BoardToCamera, so loading maps it back to the same focus
            // type.
            GetConfiguration().BringBoardsToCamera = 
                Host.Boards.FocusType == BoardCollection.FocusTypes.BoardToCamera;
		}

        #endregion

        #region Event Handling

        private void OnLayoutRefreshRequested(object sender, EventArgs e)
		{
            RefreshAfterLayoutChange();
		}

        /// <summary>
        /// Copies the display settings from the configuration to Host. Thumbnail size, focus type
        /// and camera swing are not touched here.
        /// </summary>
        private void OnConfigurationChanged(object sender, EventArgs e)
		{
			bool fitWidthToScreen = 
				GetConfiguration().FitBoardsWidthToScreen;
            Host.FitBoardsWidthToScreen = fitWidthToScreen;

			float maximalBoardRatio = 
				GetConfiguration().MaximalBoardRatio; 
            Host.MaximalBoardRatio = maximalBoardRatio;
			// Runs after both the fit flag and the maximal ratio are set, so the new aspect ratio
			// uses the new values.
			Host.FitBoardsAspectRatio();

			bool imagePreviewVisibility = 
				GetConfiguration().ShowImagePreview;
            Host.ShowImagePreview = imagePreviewVisibility;

			ShowroomBase.ImagePreviewSizes imagePreviewSize = 
				GetConfiguration().ImagePreviewSize; 
			Host.ImagePreviewSize = imagePreviewSize;

			bool showSkyBox = GetConfiguration().ShowSkyBox;
			Host.ShowSkyBox = showSkyBox;

			int animationDuration = 
				GetConfiguration().AnimationDuration;
			Host.Boards.AnimationDuration = animationDuration;

			// The multisample value is the Direct3D9 multisample type and goes to Host unchanged.
			MultisampleType multiSampling = 
				GetConfiguration().ShowroomMultiSampling;
			Host.MultiSample = multiSampling;
		}

		#endregion
	}
}
