/*
 * Event handlers for the showroom control, each forwarding a board, tour, load or menu event to a
 * layout, toolbar, paint or menu refresh. The fields loadProgress and boardProgress are written by
 * the progress handlers as whole percentages and read by OnShowroomPaint, where any value other
 * than 100 draws an indicator. The context-menu handlers set item text, enabled and visible state
 * from the clicked board or thumbnail. Tour, idle and mouse events stop the tour, and the trackbar
 * handler resizes thumbnails unless thumbnailResizeSuspended is set.
 */
using Dranefen.General;
using ZalbeTia;
using ZalbeTia.Components;
using Dranefen.Showroom.Albums;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Dranefen.Showroom {
	public partial class ShowroomEnviroment: UserControl {

		/// <summary>
		/// Selection, focus and resize changes all lead to UpdateFormation, so the layout is
		/// recomputed from the current boards and control size.
		/// </summary>
		void OnBoardSelectionChanged(object sender, BoardEventArgs e) {
			UpdateFormation();
		}

		void OnBoardFocusChanged(object sender, BoardEventArgs e) {
			UpdateFormation();
		}

		void OnShowroomResized(object sender, EventArgs e) {
			UpdateFormation();
		}

		/// <summary>
		/// Swaps both the button image and its tool tip text so they match Host.IsFullScreen at the
		/// moment the handler runs.
		/// </summary>
		void UpdateFullScreenToolTip(object sender, EventArgs e) {
			if(Host.IsFullScreen)
				fullScreenButton.Image=Properties.Resources.FullScreenExitImage();
			else fullScreenButton.Image=Properties.Resources.FullScreenEnterImage();
			toolTip.SetToolTipText(fullScreenButton, Host.IsFullScreen?TextHelpers.DecodeBase64Text("RQB4AGkAdAAgAEYAdQBsAGwAIABTAGMAcgBlAGUAbgAgAE0AbwBkAGUA"):TextHelpers.DecodeBase64Text("RQBuAHQAZQByACAARgB1AGwAbAAgAFMAYwByAGUAZQBuACAATQBvAGQAZQA="));
		}

		/// <summary>
		/// The focused-board menu item and the basket button are enabled only while the event
		/// carries a board; a null board disables both.
		/// </summary>
		void UpdateMenuEnabledState(object sender, BoardEventArgs e) {
			UpdateToolstrip();
			RefreshBoardButtons();
			PositionComboBox();
			InvokeManager.SetEnabled(focusedBoardMenuItem, e.Board!=null);
			InvokeManager.SetEnabled(basketButton, e.Board!=null);
		}

		void ResetProgress(object sender, EventArgs e) {
			loadProgress=0;
		}

		/// <summary>
		/// Converts a 0 to 1 fraction into a truncated whole percentage, so 0.456 becomes 45;
		/// OnShowroomPaint hides the load dial only when this reaches exactly 100.
		/// </summary>
		void OnLoadProgressChanged(object sender, ProgressEventArgs e) {
			loadProgress=(int)(e.Progress*100f);
		}

		void CompleteProgress(object sender, EventArgs e) {
			loadProgress=100;
		}

		void OnShowroomPaint(object sender, PaintEventArgs e) {
			e.Graphics.TextRenderingHint=System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
			e.Graphics.SmoothingMode=SmoothingMode.AntiAlias;
			// The centred hint text is drawn only when a host with a board collection exists and
			// that collection is empty.
			if(Host!=null&&Host.Boards!=null&&Host.Boards.Count==0) {
				Rectangle r=new Rectangle(0, 0, Host.Width, Host.Height);
				StringFormat sf=new StringFormat();
				sf.Alignment=StringAlignment.Center;
				sf.LineAlignment=StringAlignment.Center;
				e.Graphics.DrawString(TextHelpers.DecodeBase64Text("VABvACAAbgBhAHYAaQBnAGEAdABlACAAdABoAHIAbwB1AGcAaAAgAHkAbwB1AHIAIABwAGkAYwB0AHUAcgBlAHMALAAgAGQAcgBhAGcAIABvAHIAIABkAG8AdQBiAGwAZQAgAGMAbABpAGMAawAgAGEAIABmAG8AbABkAGUAcgAgAGYAcgBvAG0AIAB0AGgAZQAgAGwAZQBmAHQAIABwAGEAbgBlAC4A"), this.Font, new SolidBrush(Color.DimGray), r, sf);
			} if(tourIndicatorVisible&&IsTouring) {
				// Aligns the indicator's right edge with the host's right edge at the top.
				e.Graphics.DrawImageUnscaled(Properties.Resources.TourIndicatorImage(),
							    Host.Width-Properties.Resources.TourIndicatorImage().Width,
							    0);
			}
			// Text indicators start at (10, 10), and each one drawn moves the next down by 20
			// pixels.
			Point p=new Point(10, 10);
			if(boardProgress!=100) {
				e.Graphics.DrawString(string.Format(TextHelpers.DecodeBase64Text("TABvAGEAZABpAG4AZwAgAEIAbwBhAHIAZABzAC4ALgAuACAAewAwAH0AJQA="), boardProgress),
						      this.Font,
						      new SolidBrush(Host.ForeColor),
						      p);
				p.Y+=20;
			} if(loadProgress!=100) {
				e.Graphics.TextRenderingHint=System.Drawing.Text.TextRenderingHint.AntiAlias;
				Size s=Properties.Resources.ProgressDialImage().Size;
				// Centres the dial image in the host; a 100 by 100 image in an 800 by 600 host
				// lands at (350, 250).
				int x=(Host.Width-s.Width)/2, y=(Host.Height-s.Height)/2;
				Rectangle r=new Rectangle(new Point(x, y), s);
				e.Graphics.DrawImageUnscaled(Properties.Resources.ProgressDialImage(), r);
				// Shrinking by 12 on every side keeps the pie inside the dial. The sweep starts at
				// -90 degrees, the top, and covers 360*loadProgress/100 degrees, so 25 fills a
				// quarter turn.
				r.Inflate(-12, -12);
				e.Graphics.FillPie(Brushes.LightGray, r, -90, 360*loadProgress/100f);
				e.Graphics.DrawString(string.Format(TextHelpers.DecodeBase64Text("IAB7ADAAfQAlAA=="), loadProgress), captionFont, Brushes.DimGray, r, centeredFormat);
			}
		}

		void ShowOverlayButton(object sender, EventArgs e) {
			InvokeManager.SetVisible(overlayButton, true);
		}

		void HideOverlayButton(object sender, EventArgs e) {
			InvokeManager.SetVisible(overlayButton, false);
			// Setting boardProgress to 100 also removes the loading text from the next paint.
			boardProgress=100;
		}

		void OnTourProgressChanged(object sender, ProgressEventArgs e) {
			boardProgress=(int)(e.Progress*100f);
		}

		void OnBoardRemoved(object sender, BoardEventArgs e) {
			UpdateToolstrip();
		}

		void OnThumbnailsCountChanged(object sender, BoardEventArgs e) {
			UpdateToolstrip();
		}

		void OnBoardActivity(object sender, BoardEventArgs e) {
			UpdateToolstrip();
			idleCommand.Touch();
		}

		/// <summary>
		/// A numeric identifier is treated as an album index and removed when it is at or beyond
		/// the album count. Any other identifier is treated as a folder path and removed when that
		/// folder does not exist.
		/// </summary>
		void OnBoardStateRequested(object sender, BoardStateEventArgs e) {
			int i=-1;
			if(!int.TryParse(e.Identifier, out i)) {
				if(!Directory.Exists(e.Identifier)) e.Remove=true;
			} else {
				if(i>=GetAlbumsShowroom().Manager.Albums.Count)
					e.Remove=true;
			}
		}

		void UpdateThumbnailMenuText(ShowroomBase snder, ContextItemEventArgs e) {
			Thumbnail t=e.Item as Thumbnail;
			thumbnailMenuItem.Text=TruncateName(t.Info.Name);
			thumbnailMenuItem.ToolTipText=t.Info.FullName;
		}

		void UpdateBoardMenuText(ShowroomBase snder, ContextItemEventArgs e) {
			Board b=e.Item as Board;
			// The title sets both the text and the tool tip, and a non-empty subtitle is then
			// appended to the tool tip only.
			boardTitleMenuItem.Text=boardTitleMenuItem.ToolTipText=TruncateName(b.Title);
			if(!string.IsNullOrEmpty(b.Subtitle))
				boardTitleMenuItem.ToolTipText+=TextHelpers.DecodeBase64Text("DQAKAA==")+TruncateName(b.Subtitle);
			focusMenuItem.Text=Host.Boards.FocusedBoard==b?TextHelpers.DecodeBase64Text("WgBvAG8AbQAgAE8AdQB0AA=="):TextHelpers.DecodeBase64Text("WgBvAG8AbQAgAEkAbgA=");
			addToBasketMenuItem.Text=TruncateName(string.Format(TextHelpers.DecodeBase64Text("QQBkAGQAIAAiAHsAMAB9ACIAIAB0AG8AIABCAGEAcwBrAGUAdAA="), b.Title));
			thumbnailSelectionMenuItem.Enabled=thumbnailSelectionActionMenuItem.Enabled=b.Thumbnails.ContainsSelectedThumbnails();
			removeSelectedBoardsMenuItem.Enabled=Host.SelectedBoards.Count>0;
			// The edit item and its separator show for custom or editable boards, while refresh
			// shows only for custom boards.
			boardEditMenuItem.Visible=boardEditSeparator.Visible=Host.IsCustomBoard(b)||Host.IsEditableBoard(b);
			refreshBoardMenuItem.Visible=Host.IsCustomBoard(b);
		}

		void UpdateSelectionMenuState(ShowroomBase snder, ContextItemEventArgs e) {
			selectedBoardsActionMenuItem.Enabled=Host.SelectedBoards.Count>0;
		}

		void OnTourStepCompleted(object sender, EventArgs e) {
			AdvanceTour();
		}

		void OnIdleTimeout(object sender, EventArgs e) {
			StopTour();
			ResetToIdleView();
			idleCommand.Touch();
		}

		/// <summary>
		/// Toggles focus: clicking the board that already has focus removes focus, and any other
		/// board takes focus.
		/// </summary>
		void SyncBoardFocus(object sender, BoardEventArgs e) {
			if(Host.Boards.Focused&&Host.Boards.FocusedBoard.Equals(e.Board))
				 Host.Boards.UnFocus();
			else Host.Boards.Focus(e.Board);
		}

		void OnThumbnailSelected(object sender, ThumbnailEventArgs e) {
			ViewImages(e.Thumbnail);
		}

		void OnTourEnded(object sender, EventArgs e) {
			StopTour();
			idleCommand.Touch();
		}

		void OnItemSelected(object sender, ItemEventArgs e) {
			if(e.Item is Thumbnail&&ApplicationPanel!=null) {
				Thumbnail t=e.Item as Thumbnail;
				ApplicationPanel.Host.UpdateExtraDetails(t.Info.FullName);
			}
		}

		void OnShowroomMouseDown(object sender, ItemEventArgs e) {
			StopTour();
		}

		/// <summary>
		/// Suspend and Resume bracket trackbar changes made in code so that OnThumbnailSizeChanged
		/// does not resize the boards.
		/// </summary>
		void SuspendThumbnailResize() {
			thumbnailResizeSuspended=true;
		}

		void ResumeThumbnailResize() {
			thumbnailResizeSuspended=false;
		}

		void OnThumbnailSizeChanged(object sender, EventArgs e) {
			if(thumbnailResizeSuspended)return;
			// Width and height both become the trackbar value divided by ZoomFactor, and depth is
			// that result scaled by depthRatio; a value of 200 with a ZoomFactor of 2 gives 100.
			float value=ThumbnailSizeTrackBar.Value, res=value/ZoomFactor, stepH=res, stepW=res, stepD=res*depthRatio;
			// With a focused board only that board is resized; otherwise every board in
			// Host.Boards gets the same size. The configuration decides whether repositioning
			// animates.
			if(Host.Boards.Focused) {
				Board b=Host.Boards.FocusedBoard;
				b.ThumbnailHeight=stepH;
				b.ThumbnailWidth=stepW;
				b.ThumbnailDepth=stepD;
				if(GetConfiguration().AnimateThumbnailsSizeChange)
					b.Thumbnails.Reposition();
				else b.Thumbnails.RepositionWithoutAnimation();
			} else {
				foreach(Board b in Host.Boards) {
					b.ThumbnailHeight=stepH;
					b.ThumbnailWidth=stepW;
					b.ThumbnailDepth=stepD;
					if(GetConfiguration().AnimateThumbnailsSizeChange)
						b.Thumbnails.Reposition();
					else b.Thumbnails.RepositionWithoutAnimation();
				}
			}
		}

		/// <summary>
		/// Menu text, image and enabled state are refreshed before the context menu opens at
		/// menuButton; the tour item is disabled when there are no boards.
		/// </summary>
		void UpdateTourMenu(object sender, EventArgs e) {
			if(!IsTouring)
				tourMenuItem.Text=TextHelpers.DecodeBase64Text("UwB0AGEAcgB0ACAAVABvAHUAcgAhAA==");
			else tourMenuItem.Text=TextHelpers.DecodeBase64Text("UwB0AG8AcAAgAFQAbwB1AHIA");
			tourMenuItem.Image=IsTouring?Properties.Resources.StopTourImage():Properties.Resources.StartTourImage();
			tourMenuItem.Enabled=Host.Boards.Count>0;
			ZalbeTia.General.OpenControlContextMenu(menuButton, mainContextMenu);
		}
	}
}
