/*
 * Handles the showroom control's toolbar and menu events and keeps its formation, level and
 * navigation controls in step with Host.Boards. Formation requests all pass through
 * ApplyFormation, which changes boards.Formation only when the matching layout engine reports
 * CanLayout. UpdateFormation falls back to Cylinder when the current formation cannot be laid out,
 * then refreshes the dependent controls. Most handlers that move the view, level, size or camera
 * offset call StopTour before acting. The handlers share Host, LevelScrollBar,
 * ThumbnailSizeTrackBar and the isSwinging field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Dranefen.General;
using ZalbeTia;
 
namespace Dranefen.Showroom
{
	public partial class ShowroomEnviroment : System.Windows.Forms.UserControl
	{
		#region Event handlers
		private void OpenFormationMenu(object sender, EventArgs e)
		{
			ZalbeTia.General.OpenControlContextMenu(formationButton, formationMenu);
		}

		/// <summary>
		/// StopTour runs before the one-step rotation; RotateFormationPrevious below is the same
		/// with -1.
		/// </summary>
		private void RotateFormationNext(object sender, EventArgs e)
		{
			StopTour();
			Host.Boards.RotateFormation(1);
		}

		private void RotateFormationPrevious(object sender, EventArgs e)
		{
			StopTour();
			Host.Boards.RotateFormation(-1);
		}

		/// <summary>
		/// The current Host.IsFullScreen state picks the direction, and fullScreenPanel is what
		/// gets passed when entering.
		/// </summary>
		private void ToggleFullScreen(object sender, EventArgs e)
		{
			if (Host.IsFullScreen)
				Host.ExitFullScreen();
			else
				Host.EnterFullScreen(fullScreenPanel);
		}

		/// <summary>
		/// The endpoints are used directly, so the value is always inside the range that the
		/// ScrollBar Value setter accepts.
		/// </summary>
		private void ResetLevelToMinimum(object sender, EventArgs e)
		{
			StopTour();
			LevelScrollBar.Value = LevelScrollBar.Minimum;
		}

		private void ResetLevelToMaximum(object sender, EventArgs e)
		{
			StopTour();
			LevelScrollBar.Value = LevelScrollBar.Maximum;
		}

		/// <summary>
		/// The focused board is the target, except that a single board is used even when it is not
		/// focused. With two boards and none focused, board is null and nothing happens.
		/// </summary>
		private void ApplyThumbnailsLevel(object sender, EventArgs e)
		{
			Board board = Host.Boards.FocusedBoard;

			if (Host.Boards.Count == 1)
				board = Host.Boards[0];

			// SetThumbnailsLevel is skipped when the board is already at the scroll bar's level.
			if (board != null && board.ThumbnailsLevel != LevelScrollBar.Value)
				board.SetThumbnailsLevel(LevelScrollBar.Value, true);
		}

		private void FocusLevelScrollBar(object sender, EventArgs e)
		{
			LevelScrollBar.Focus();
		}

		private void ScrollTrackBarBackward(object sender, EventArgs e)
		{
			StopTour();
			// The track bar's Value setter clamps to Minimum..Maximum. For example, with Value 2,
			// LargeChange 5 and Minimum 0, the new value is 0.
			ThumbnailSizeTrackBar.Value = ThumbnailSizeTrackBar.Value - ThumbnailSizeTrackBar.LargeChange;
		}

		private void ScrollTrackBarForward(object sender, EventArgs e)
		{
			StopTour();
			// This mirrors ScrollTrackBarBackward, stepping up by one LargeChange after stopping
			// any tour.
			ThumbnailSizeTrackBar.Value = ThumbnailSizeTrackBar.Value + ThumbnailSizeTrackBar.LargeChange;
		}

		private void RecenterView(object sender, EventArgs e)
		{
			Host.ResetCamera();
		}

		/// <summary>
		/// Each formation handler goes through ApplyFormation, so choosing a formation whose engine
		/// cannot lay out leaves the current formation unchanged.
		/// </summary>
		private void SetFormationCylinder(object sender, EventArgs e)
		{
			ApplyFormation(BoardCollection.FormationTypes.Cylinder);
		}

		private void SetFormationColosseum(object sender, EventArgs e)
		{
			ApplyFormation(BoardCollection.FormationTypes.Colosseum);
		}

		private void SetFormationHorizontalWheel(object sender, EventArgs e)
		{
			ApplyFormation(BoardCollection.FormationTypes.HorizontalWheel);
		}

		private void SetFormationVerticalWheel(object sender, EventArgs e)
		{
			ApplyFormation(BoardCollection.FormationTypes.VerticalWheel);
		}

		private void SetFormationDiscs(object sender, EventArgs e)
		{
			ApplyFormation(BoardCollection.FormationTypes.Discs);
		}

		private void SetFormationCarousel(object sender, EventArgs e)
		{
			ApplyFormation(BoardCollection.FormationTypes.Carousel);
		}

		private void ToggleCameraSwing(object sender, EventArgs e)
		{
			this.Host.ToggleCameraSwing();
			// The state is read back from Host after the toggle instead of being negated locally,
			// so the field and the menu text follow whatever Host reports.
			this.isSwinging = this.Host.IsSwinging;
			CameraSwingMenuItem.Text = isSwinging ? CameraSwingOnLabel : CameraSwingOffLabel;
		}

		private void EnableFormationCameraOffset(object sender, EventArgs e)
		{
			StopTour();
			// Passing true here and false in DisableFormationCameraOffset is the only difference
			// between the two handlers.
			this.Host.Boards.ResetFormationCameraOffset(true);
		}

		private void DisableFormationCameraOffset(object sender, EventArgs e)
		{
			StopTour();
			this.Host.Boards.ResetFormationCameraOffset(false);
		}

		private void OnRemoveAllBoards(object sender, EventArgs e)
		{
			ConfirmDeleteBoards();
		}

		private void OnAllBoardsSlideshow(object sender, EventArgs e)
		{
			StartAllBoardsSlideshow();
		}

		private void OnAddAllImagesToBasket(object sender, EventArgs e)
		{
			AddFilesToBasket();
		}

		private void OnAddSelectedImagesToBasket(object sender, EventArgs e)
		{
			AddSelectedImagesToBasket();
		}

		private void AddFocusedBoardToBasket(object sender, EventArgs e)
		{
			// FocusedBoard is passed as-is, so AddBoardToBasket receives null when no board is
			// focused.
			AddBoardToBasket(Host.Boards.FocusedBoard);
		}
	
		private void RotateSelectedCounterclockwise(object sender, EventArgs e)
		{
			Thumbnail focusedThumb = null;

			RunQuickEdit(focusedThumb, QuickEditActions.RotateCounterclockwise);
		}

		private void RotateSelectedClockwise(object sender, EventArgs e)
		{
			Thumbnail focusedThumb = null;

			RunQuickEdit(focusedThumb, QuickEditActions.RotateClockwise);
		}

		private void FlipSelectedHorizontally(object sender, EventArgs e)
		{
			Thumbnail focusedThumb = null;

			RunQuickEdit(focusedThumb, QuickEditActions.FlipHorizontally);
		}

		private void FlipSelectedVertically(object sender, EventArgs e)
		{
			Thumbnail focusedThumb = null;

			RunQuickEdit(focusedThumb, QuickEditActions.FlipVertically);
		}
		#endregion
		#region Private Methods
		private void RefreshAfterLayoutChange()
		{
			RefreshThumbnailButtons();
			RefreshStatusText();
		}
		
		/// <summary>
		/// Each formation type maps to its own layout engine's CanLayout, and any unlisted enum
		/// value is treated as not applicable.
		/// </summary>
		private bool CanApplyFormation(BoardCollection.FormationTypes formationType)
		{
			switch (formationType)
			{
				case BoardCollection.FormationTypes.Cylinder:
					return Host.Boards.CylinderLayoutEngine.CanLayout;

				case BoardCollection.FormationTypes.Colosseum:
					return Host.Boards.ColosseumLayoutEngine.CanLayout;

				case BoardCollection.FormationTypes.HorizontalWheel:
					return Host.Boards.HorizontalWheelLayoutEngine.CanLayout;

				case BoardCollection.FormationTypes.VerticalWheel:
					return Host.Boards.VerticalWheelLayoutEngine.CanLayout;

				case BoardCollection.FormationTypes.Discs:
					return Host.Boards.DiscsLayoutEngine.CanLayout;

				case BoardCollection.FormationTypes.Carousel:
					return Host.Boards.CarouselLayoutEngine.CanLayout;
					
				default:
					return false;
			}
		}

		/// <summary>
		/// UpdateFormation brings the formation back to a usable state, stops a tour once the
		/// collection is empty, refreshes the controls, and touches idleCommand last.
		/// </summary>
		private void UpdateFormation()
		{
			// The fallback goes through ApplyFormation, so if Cylinder cannot lay out either,
			// Formation stays as it was.
			if (!CanApplyFormation(Host.Boards.Formation))
				ApplyFormation(BoardCollection.FormationTypes.Cylinder);

			if (Host.Boards.Count == 0 && IsTouring)
				StopTour();

			RefreshFormationControls();
			RefreshNavigationButtons();
			RefreshStatusText();
			RefreshThumbnailsLevelControls();
			RefreshZoomTrackBar();

			idleCommand.Touch();
		}

		/// <summary>
		/// This uses the same type-to-engine mapping as CanApplyFormation. A type whose engine
		/// cannot lay out, or an unlisted type, leaves boards.Formation untouched.
		/// </summary>
		private void ApplyFormation(BoardCollection.FormationTypes formationType)
		{
			BoardCollection boards = Host.Boards;

			switch (formationType)
			{
				case BoardCollection.FormationTypes.Cylinder:
					if (boards.CylinderLayoutEngine.CanLayout)
						boards.Formation = BoardCollection.FormationTypes.Cylinder;
					break;

				case BoardCollection.FormationTypes.Colosseum:
					if (boards.ColosseumLayoutEngine.CanLayout)
						boards.Formation = BoardCollection.FormationTypes.Colosseum;
					break;

				case BoardCollection.FormationTypes.HorizontalWheel:
					if (boards.HorizontalWheelLayoutEngine.CanLayout)
						boards.Formation = BoardCollection.FormationTypes.HorizontalWheel;
					break;

				case BoardCollection.FormationTypes.VerticalWheel:
					if (boards.VerticalWheelLayoutEngine.CanLayout)
						boards.Formation = BoardCollection.FormationTypes.VerticalWheel;
					break;

				case BoardCollection.FormationTypes.Discs:
					if (boards.DiscsLayoutEngine.CanLayout)
						boards.Formation = BoardCollection.FormationTypes.Discs;
					break;

				case BoardCollection.FormationTypes.Carousel:
					if (boards.CarouselLayoutEngine.CanLayout)
						boards.Formation = BoardCollection.FormationTypes.Carousel;
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Each item's Enabled flag comes from CanApplyFormation for a formation type.
		/// </summary>
		private void UpdateFormationMenus()
		{
			cylinderMenuItem.Enabled = CanApplyFormation(BoardCollection.FormationTypes.Cylinder);
			colosseumMenuItem.Enabled = CanApplyFormation(BoardCollection.FormationTypes.Colosseum);
			horizontalWheelMenuItem.Enabled = CanApplyFormation(BoardCollection.FormationTypes.HorizontalWheel);
			verticalWheelMenuItem.Enabled = CanApplyFormation(BoardCollection.FormationTypes.VerticalWheel);
			discsMenuItem.Enabled = CanApplyFormation(BoardCollection.FormationTypes.HorizontalWheel);
			carouselMenuItem.Enabled = CanApplyFormation(BoardCollection.FormationTypes.Carousel);
		}
		
		/// <summary>
		/// Most labels come from the enum's ToString, and two come from DecodeBase64Text. Each case
		/// also loads the matching image from the resources.
		/// </summary>
		private void UpdateFormationButton()
		{
			string sFormationName = string.Empty;
			Bitmap bmp = null;

			switch (Host.Boards.Formation)
			{
				case BoardCollection.FormationTypes.Cylinder:
					sFormationName = BoardCollection.FormationTypes.Cylinder.ToString();
					bmp = Dranefen.Showroom.Properties.Resources.CylinderFormationImage();
					break;

				case BoardCollection.FormationTypes.Colosseum:
					sFormationName = BoardCollection.FormationTypes.Colosseum.ToString();
					bmp = Dranefen.Showroom.Properties.Resources.ColosseumFormationImage();
					break;

				case BoardCollection.FormationTypes.HorizontalWheel:
					sFormationName = TextHelpers.DecodeBase64Text("SABvAHIAaQB6AG8AbgB0AGEAbAAgAFcAaABlAGUAbAA=");
					bmp = Dranefen.Showroom.Properties.Resources.HorizontalWheelFormationImage();
					break;

				case BoardCollection.FormationTypes.VerticalWheel:
					sFormationName = TextHelpers.DecodeBase64Text("VgBlAHIAdABpAGMAYQBsACAAVwBoAGUAZQBsAA==");
					bmp = Dranefen.Showroom.Properties.Resources.VerticalWheelFormationImage();
					break;

				case BoardCollection.FormationTypes.Discs:
					sFormationName = BoardCollection.FormationTypes.Discs.ToString();
					bmp = Dranefen.Showroom.Properties.Resources.DiscsFormationImage();
					break;

				case BoardCollection.FormationTypes.Carousel:
					sFormationName = BoardCollection.FormationTypes.Carousel.ToString();
					bmp = Dranefen.Showroom.Properties.Resources.CarouselFormationImage();
					break;

				default:
					break;
			}

			// An unlisted formation reaches this point with an empty label and a null image, which
			// clears the button.
			formationButton.Text = sFormationName;
			formationButton.Image = bmp;
		}

		private void UpdateBoardsMenu()
		{
			// A tour can only be chosen while at least one board exists.
			tourMenuItem.Enabled = Host.Boards.Count > 0;
		}

		/// <summary>
		/// With a board focused, previous and next stay enabled unless the engine is not circular
		/// and the board sits at an end. For example, with five boards, index 0 disables previous
		/// and index 4 disables next. With no board focused, both are enabled only when there are
		/// more than two boards and the engine is circular.
		/// </summary>
		private void UpdateNavigationButtons()
		{
			BoardCollection boards = Host.Boards;

			// The unfocus button is enabled exactly when a board is focused.
			unfocusButton.Enabled = boards.Focused;
			
			if (boards.Focused)
			{
				bool show = true;
				bool close = true;
				
				// Circular engines skip the end check, leaving both buttons enabled.
				if (boards.CurrentLayoutEngine.Circular == false)
				{
					Board board = Host.Boards.FocusedBoard;
					
					int index = Host.Boards.IndexOf(board);
					int count = Host.Boards.Count;
					
					// The else-if means that when index 0 is also the last index, only show is
					// cleared.
					if (index == 0)
						show = false;
					else if (index == count - 1)
						close = false;
				}
				
				previousButton.Enabled = show;
				nextButton.Enabled = close;
			}
			else
			{
				int count = boards.Count;
				
				// With two or fewer boards and none focused, both buttons are disabled whether or
				// not the engine is circular.
				if (count > 2)
				{
					bool isCircular = Host.Boards.CurrentLayoutEngine.Circular;
					
					nextButton.Enabled = isCircular;
					previousButton.Enabled = isCircular;
				}
				else
				{
					nextButton.Enabled = false;
					previousButton.Enabled = false;
				}
			}
		}
		#endregion

	}
}
