/*
 * Turns mouse input and held modifier keys into board and thumbnail selection, board focus, lasso
 * selection, drag-and-drop, camera panning and zooming, and formation rotation, and re-raises
 * clicks, double-clicks and drops as typed events. The mouse overrides dispatch on the item's type
 * to private board or thumbnail helpers, and each one calls the base handler after its own work.
 * Modifier state is read live from Control.ModifierKeys whenever a selection property is
 * evaluated. OnMouseDown stores the press location and camera offset; OnMouseMove uses them for
 * panning and the drag threshold, and OnMouseUp uses the location to spot a release without
 * movement. mouseStartThumbnail carries the range anchor between presses, and acceptDrop links the
 * drag started in OnMouseMove with OnGiveFeedback and OnQueryContinueDrag.
 */
namespace Dranefen.Showroom
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.ComponentModel;

	using SlimDX;
	using Dranefen.General;

	public class InputShowroom : ShowroomBase
	{
		/// <summary>
		/// Which kind of item a left press selects: Board while boardSelectionKey is held,
		/// otherwise Thumbnail.
		/// </summary>
		public enum SelectionItemTypeMode
		{
			Thumbnail,
			Board
		}
		#region Fields 

		private SelectionType selectionType;
		/// <summary>
		/// Anchor for range selection. It is set by a single press or a multiple release on a
		/// thumbnail and cleared by any press on a board.
		/// </summary>
		private Thumbnail mouseStartThumbnail;
		private SelectionItemTypeMode selectionItemTypeMode;
		private Item currentHoveredItem;
		/// <summary>
		/// When true, presses and clicks skip selection, a left drag pans the camera, the wheel
		/// zooms, and a release at the press point resets the camera offset.
		/// </summary>
		private bool cameraControlMode = false;
		/// <summary>
		/// Pixels the pointer must move past the press point, on either axis, before a left drag
		/// starts dragging the selected thumbnails. With the default 10, a move of 10 px does
		/// nothing and 11 px starts the drag.
		/// </summary>
		private Size selectionSensitivity = new Size(10, 10);
		private Vector3 mouseDownCameraPosition = new Vector3();
		private Point mouseDownPosition = new Point();
		/// <summary>
		/// When false, OnQueryContinueDrag cancels the drag-and-drop in progress. It is set true
		/// before DoDragDrop and then follows whether the pointer is outside the control.
		/// </summary>
		private bool acceptDrop=true;
		/// <summary>
		/// These keys are tested with CheckHitModifier, so any shared bit counts as a hit. Range
		/// selection and thumbnail browsing both default to Shift.
		/// </summary>
		private Keys boardSelectionKey = Keys.Alt;
		private Keys multipleSelectionKey = Keys.Control;
		private Keys multipleRangeSelectionKey = Keys.Shift | Keys.Control;
		private Keys rangeSelectionKey = Keys.Shift;
		private Keys thumbnailsBrowsingKey = Keys.Shift;
		private Keys copyKey=Keys.Control;
		#endregion Fields 

		#region Constructors 

		public InputShowroom()
			: base()
		{
		}

		static InputShowroom()
		{
		}

		#endregion Constructors 

		#region Properties 

		/// <summary>
		/// Gets the currentHoveredItem object.
		/// </summary>
		[Browsable(false)]
		protected Item CurrentHoverItem
		{
			get { return currentHoveredItem; }
		}
		
		/// <summary>
		/// Gets the boolean value indicating if copy mode is enable.
		/// </summary>
		[Browsable(false)]
		public bool CopyMode
		{
			get { return CheckHitModifier(CopyKey); }
		}

		/// <summary>
		/// Gets the selection item type.
		/// </summary>
		[Browsable(false)]
		public SelectionItemTypeMode SelectionItemType
		{
			get
			{
				if (CheckHitModifier(this.boardSelectionKey))
					return SelectionItemTypeMode.Board;
				return SelectionItemTypeMode.Thumbnail;
			}
		}

		/// <summary>
		/// Gets the selectionType value.
		/// </summary>
		[Browsable(false)]
		public SelectionType SelectionType
		{
			get
			{
				// Exact match, tested first because Shift+Control would also pass the Multiple
				// test through its Control bit. By default Shift+Control gives MultipleRange,
				// Control gives Multiple, Shift gives Range, and Alt+Control gives Multiple.
				if (Control.ModifierKeys == multipleRangeSelectionKey)
					return Dranefen.Showroom.SelectionType.MultipleRange;

				if (CheckHitModifier(multipleSelectionKey))
					return Dranefen.Showroom.SelectionType.Multiple;

				if (CheckHitModifier(rangeSelectionKey))
					return Dranefen.Showroom.SelectionType.Range;

				return Dranefen.Showroom.SelectionType.Single;
			}
		}
		
		[Browsable(false)]
		public bool ThumbnailsBrowsingMode
		{
			get { return CheckHitModifier(ThumbnailsBrowsingKey); }
		}

		/// <summary>
		/// Gets/sets the cameraControlMode value.
		/// </summary>
		[Browsable(false)]
		public bool CameraControlMode
		{
			get { return cameraControlMode; }
			set { cameraControlMode = value; }
		}

		/// <summary>
		/// Gets/sets the selectionSensitivity value.
		/// </summary>
		[DefaultValue(typeof(Size), "10,10")]
		public Size SelectionSensitivity
		{
			get { return selectionSensitivity; }
			set { selectionSensitivity = value; }
		}

		/// <summary>
		/// Gets/sets the boardSelectionKey value.
		/// </summary>
		public Keys BoardSelectionKey
		{
			get { return boardSelectionKey; }
			set { boardSelectionKey = value; }
		}

		/// <summary>
		/// Gets/sets the multipleSelectionKey value.
		/// </summary>
		public Keys MultipleSelectionKey
		{
			get { return multipleSelectionKey; }
			set { multipleSelectionKey = value; }
		}

		/// <summary>
		/// Gets/sets the multipleRangeSelectionKey value.
		/// </summary>
		public Keys MultipleRangeSelectionKey
		{
			get { return multipleRangeSelectionKey; }
			set { multipleRangeSelectionKey = value; }
		}

		/// <summary>
		/// Gets/sets the rangeSelectionKey value.
		/// </summary>
		public Keys RangeSelectionKey
		{
			get { return rangeSelectionKey; }
			set { rangeSelectionKey = value; }
		}

		/// <summary>
		/// Gets/sets the thumbnailsBrowsingKey value.
		/// </summary>
		public Keys ThumbnailsBrowsingKey
		{
			get { return thumbnailsBrowsingKey; }
			set { thumbnailsBrowsingKey = value; }
		}

		/// <summary>
		/// Gets/sets the copyKey value.
		/// </summary>
		public Keys CopyKey
		{
			get { return copyKey; }
			set { copyKey = value; }
		}
		
		#endregion Properties 

		#region Events 

		#region BoardDoubleClick 

		/// <summary>
		/// Private backing delegate. The public event's accessors add and remove handlers here.
		/// </summary>
		private event BoardEventHandler boardDoubleClick;

		public event BoardEventHandler BoardDoubleClick
		{
			add { boardDoubleClick += value; }
			remove { boardDoubleClick -= value; }
		}

		#endregion BoardDoubleClick 

		#region BoardClick 

		private event BoardEventHandler boardClick;

		public event BoardEventHandler BoardClick
		{
			add { boardClick += value; }
			remove { boardClick -= value; }
		}

		#endregion BoardClick 

		#region ThumbnailDoubleClick 

		private event ThumbnailEventHandler thumbnailDoubleClick;

		public event ThumbnailEventHandler ThumbnailDoubleClick
		{
			add { thumbnailDoubleClick += value; }
			remove { thumbnailDoubleClick -= value; }
		}

		#endregion ThumbnailDoubleClick 

		#region ThumbnailClick 

		private event ThumbnailEventHandler thumbnailClick;

		public event ThumbnailEventHandler ThumbnailClick
		{
			add { thumbnailClick += value; }
			remove { thumbnailClick -= value; }
		}

		#endregion ThumbnailClick 

		#region ThumbnailsDropped 

		private event ThumbnailsDropEventHandler thumbnailsDropped;

		/// <summary>
		/// Define an event for thumbnailsDropped.
		/// </summary>
		public event ThumbnailsDropEventHandler ThumbnailsDropped
		{
			add { thumbnailsDropped += value; }
			remove { thumbnailsDropped -= value; }
		}

		#endregion ThumbnailsDropped 

		#endregion Events 

		#region Methods 

		/// <summary>
		/// Raise helpers ignore their sender argument and always pass this. Nothing happens when no
		/// handler is attached.
		/// </summary>
		protected virtual void OnBoardDoubleClick(object sender, BoardEventArgs e)
		{
			if (boardDoubleClick != null)
				boardDoubleClick(this, e);
		}

		protected virtual void OnBoardClick(object sender, BoardEventArgs e)
		{
			if (boardClick != null)
				boardClick(this, e);
		}

		protected virtual void OnThumbnailDoubleClick(object sender ,ThumbnailEventArgs e)
		{
			if (thumbnailDoubleClick != null)
				thumbnailDoubleClick(this, e);
		}

		protected virtual void OnThumbnailClick(object sender, ThumbnailEventArgs e)
		{
			if (thumbnailClick != null)
				thumbnailClick(this, e);
		}

		protected virtual void OnThumbnailsDropped(object sender, ThumbnailsDropEventArgs e)
		{
			if (thumbnailsDropped != null)
				thumbnailsDropped(this, e);
		}

		protected override void OnMouseClick(object sender, ItemEventArgs e)
		{
			if (!cameraControlMode)
			{
				if (e.Item != null)
				{
					switch (e.Item.Type)
					{
						case ItemTypes.Board:
							OnMouseClickBoard(e);
							break;
						case ItemTypes.Thumbnail:
							OnMouseClickThumbnail(e);
							break;
					}
				}
				else if (e.MouseEventArgs.Button == MouseButtons.Middle)
					Boards.UnFocus();
			}

			base.OnMouseClick(sender, e);
		}

		protected override void OnMouseDoubleClick(object sender, ItemEventArgs e)
		{
			if (!cameraControlMode)
			{
				if (e.Item != null)
				{
					switch (e.Item.Type)
					{
						case ItemTypes.Board:
							OnMouseDoubleClickBoard(e);
							break;
						case ItemTypes.Thumbnail:
							OnMouseDoubleClickThumbnail(e);
							break;
					}
				}
				else
					Boards.UnFocus();
			}

			base.OnMouseDoubleClick(sender,e);
		}

		protected override void OnMouseDown(object sender, ItemEventArgs e)
		{
			// Recorded before the camera-mode check, because panning in OnMouseMove and the reset
			// test in OnMouseUp need these values in camera mode.
			this.mouseDownPosition = e.MouseEventArgs.Location;
			this.mouseDownCameraPosition = Boards.CameraPositionOffset;
			if (!cameraControlMode)
			{
				if (e.Item != null)
				{
					switch (e.Item.Type)
					{
						case ItemTypes.Board:
							OnMouseDownBoard(e);

							break;
						case ItemTypes.Thumbnail:
							OnMouseDownThumbnail(e);
							break;
					}
				}
				else if (e.MouseEventArgs.Button == MouseButtons.Left)
				{
					// A left press on empty space starts a lasso and then clears board selection.
					// BeginMouseDownSelectMode has already cleared all selection in Single mode.
					BeginMouseDownSelectMode(e);
					Boards.ClearBoardsSelection();
				}
			}

			base.OnMouseDown(sender, e);
		}

		protected override void OnMouseUp(object sender, ItemEventArgs e)
		{
			// An active drag takes precedence over camera mode and lasso. A drop on a board
			// reports that board with a null thumbnail, a drop on a thumbnail reports the
			// thumbnail and its board, and a drop on nothing reports both as null.
			if (IsDragging)
			{
				Board board = null;
				Thumbnail thumbnail =null;
				if (e.Item is Board)
					board = (Board)e.Item;
				else if (e.Item is Thumbnail)
				{
					thumbnail = (Thumbnail)e.Item;
					board = thumbnail.Board;
				}

				OnThumbnailsDropped(this,
				    new ThumbnailsDropEventArgs(board,thumbnail, DraggedItems));
				StopDrag();
			}
			else if (CameraControlMode)
			{
				// Releasing at the exact press point, with no pan, counts as a click and resets
				// the formation camera offset.
				if (mouseDownPosition == e.MouseEventArgs.Location)
					Boards.ResetFormationCameraOffset(true);
			}else
				if (IsLassoing)
					SelectThumbnailsInRectangle(StopLassoing(),true);
				else if(e.Item!=null)
					switch (e.Item.Type)
					{
						case ItemTypes.Board:
							OnMouseUpBoard(e);
							break;
						case ItemTypes.Thumbnail:
							OnMouseUpThumbnail(e);
							break;
					}
			base.OnMouseUp(sender, e);
		}

		protected override void OnMouseMove(object sender, ItemEventArgs e)
		{
			currentHoveredItem = e.Item;
			
			if (IsDragging)
			{
				// Once the pointer leaves the control's screen bounds, the internal drag is handed
				// to a Windows Forms drag-and-drop carrying the dragged files' names. DoDragDrop
				// returns only when that operation ends.
				if (!this.TestMouseInControl() && this.Visible)
				{
					this.Cursor = Cursors.Default;
					acceptDrop = true;
					// Proceed the DragDrop
					DragDropEffects dropEffect = DoDragDrop(
					  DraggedItems.GetFileNamesList(),
					  DragDropEffects.Copy | DragDropEffects.Link);
					// If a target accepted the drop, the internal drag ends and thumbnail
					// selection is cleared. A cancelled drop leaves the internal drag running.
					if (dropEffect != DragDropEffects.None)
					{
						acceptDrop = false;
						StopDrag();
						Boards.ClearThumbnailsSelection();
					}
				}
			}
			else if (e.MouseEventArgs.Button == MouseButtons.Left)
			{
				if (cameraControlMode)
				{
					// Pans from the offset at press time by the pixel delta divided by 20.
					// Example: 100 px right and 40 px down from the press adds 5 to X and 2 to Y,
					// while Z is left unchanged.
					Vector3 offset = new Vector3();
					offset.X = mouseDownCameraPosition.X
								+ (e.MouseEventArgs.X - mouseDownPosition.X) / 20.0f;
					offset.Y = mouseDownCameraPosition.Y
								+ (e.MouseEventArgs.Y - mouseDownPosition.Y) / 20.0f;
					offset.Z = mouseDownCameraPosition.Z;
					Boards.CameraPositionOffset = offset;
					Boards.SuspendAnimation();
					Boards.RepositionCamera();
					Boards.ResumeAnimation();
				}
				else if (!IsLassoing)
				{
					if (Math.Abs(e.MouseEventArgs.Location.X - mouseDownPosition.X) >
							selectionSensitivity.Width
							|| Math.Abs(e.MouseEventArgs.Location.Y - mouseDownPosition.Y) >
							selectionSensitivity.Height)
					{
						// This runs on every move past the threshold while no drag is active,
						// starting a drag for each selected thumbnail.
						foreach (Thumbnail thumbnail in SelectedThumbnails)
							StartDrag(thumbnail);
					}
				}
			}
			base.OnMouseMove(sender, e);
		}
		
		protected override void OnMouseWheel(object sender, ItemEventArgs e)
		{
			if (this.cameraControlMode)
			{
				Vector3 camOffset = Boards.CameraPositionOffset;
				// Zooms by moving Z against the wheel delta, using float division. One notch of
				// 120 lowers Z by 2.4, and -120 raises it by 2.4.
				camOffset.Z = (float)(camOffset.Z - e.MouseEventArgs.Delta / 50F);
				Boards.CameraPositionOffset = camOffset;
				Boards.Reposition();
			}
			else if (e.Item != null && CheckHitModifier(ThumbnailsBrowsingKey))
			{
				switch (e.Item.Type)
				{
					case ItemTypes.Board:
						OnMouseWheelBoard(e);
						break;
					case ItemTypes.Thumbnail:
						OnMouseWheelThumbnail(e);
						break;
				}
			}
			else
			{
				if (e.MouseEventArgs.Delta > 0)
					Boards.RotateFormation(1);
				else
					Boards.RotateFormation(-1);
			}
			base.OnMouseWheel(sender, e);
		}
		
		/// <summary>
		/// Compares the mouse position in screen coordinates with a rectangle built from the client
		/// origin converted to screen coordinates and the control's Size.
		/// </summary>
		private bool TestMouseInControl()
		{
		   System.Drawing.Point pt=MousePosition;
		   System.Drawing.Point pt2=default(System.Drawing.Point);
		   pt2=PointToScreen(pt2);
		   System.Drawing.Size sz=Size;
		   if(Geometry.IsPointInRectangle(pt,new Rectangle(pt2,sz)))
			   return true;
		   return false;
		}

		protected override void OnGiveFeedback(
			System.Windows.Forms.GiveFeedbackEventArgs gfbevent)
		{
			// During a drag-and-drop, moving back over the control sets acceptDrop to false, so
			// OnQueryContinueDrag cancels the operation.
			if (Visible)
				acceptDrop = !(this.TestMouseInControl());
			base.OnGiveFeedback(gfbevent);
		}

		protected override void OnQueryContinueDrag(
		   System.Windows.Forms.QueryContinueDragEventArgs qcdevent)
		{
			// Only cancels. Otherwise the base handler is not called and Action is left as it
			// arrived.
			if (!acceptDrop)
				qcdevent.Action = DragAction.Cancel;
		}
		
		#region OnMouseClick 

		/// <summary>
		/// A middle click toggles focus: it unfocuses when this board is already focused and
		/// otherwise focuses it. BoardClick is raised for every button.
		/// </summary>
		private void OnMouseClickBoard(ItemEventArgs e)
		{
			Board ChoosenBoard = (Board)e.Item;

			if (e.MouseEventArgs.Button == MouseButtons.Middle)
				if (Boards.Focused)
				{
					if (Boards.FocusedBoard.Equals(ChoosenBoard))
						Boards.UnFocus();
					else
						Boards.Focus(ChoosenBoard);
				}
				else
					Boards.Focus(ChoosenBoard);
			OnBoardClick(this, new BoardEventArgs(ChoosenBoard));
		}

		private void OnMouseClickThumbnail(ItemEventArgs e)
		{
			OnThumbnailClick(this, new ThumbnailEventArgs(e.Item as Thumbnail));
		}

		#endregion OnMouseClick 

		#region OnMouseDoubleClick 

		private void OnMouseDoubleClickBoard(ItemEventArgs e)
		{
			Board ChoosenBoard = (Board)e.Item;
			OnBoardDoubleClick(this, new BoardEventArgs(ChoosenBoard));
		}

		private void OnMouseDoubleClickThumbnail(ItemEventArgs e)
		{
			OnThumbnailDoubleClick(this, new ThumbnailEventArgs(e.Item as Thumbnail));
		}

		#endregion OnMouseDoubleClick 

		#region OnMouseDown 

		private void OnMouseDownBoard(ItemEventArgs e)
		{
			// A press on a board restarts range selection from index 0 on the next range press.
			mouseStartThumbnail = null;

            if (e.MouseEventArgs.Button != MouseButtons.Left)
                return;

			Board ChoosenBoard = (Board)e.Item;
			
			// Without the board key, a left press on a board starts a lasso like empty space does.
			// Range and MultipleRange presses with the board key do nothing.
			if (SelectionItemType != SelectionItemTypeMode.Board)
			{
				BeginMouseDownSelectMode(e);
				return;
			}

			switch (this.SelectionType)
			{
				case Dranefen.Showroom.SelectionType.Multiple:
				    if (ChoosenBoard.Selected)
				        ChoosenBoard.Deselect();
				    else
				        ChoosenBoard.Select();
					return;
				case Dranefen.Showroom.SelectionType.Single:
					Boards.ClearBoardsSelection();
					ChoosenBoard.Select();
					return;
			}
		}

		private void OnMouseDownThumbnail(ItemEventArgs e)
		{
			Thumbnail ChoosenThumbnail = e.Item as Thumbnail;
			if (SelectionItemType != SelectionItemTypeMode.Thumbnail)
				return;

			switch (SelectionType)
			{
				case Dranefen.Showroom.SelectionType.Range:
				case Dranefen.Showroom.SelectionType.MultipleRange:
				{
					// Selects the inclusive index span between the anchor and the clicked
					// thumbnail. The anchor counts as index 0 when it is missing or on another
					// board. Example: anchor 7, click 3 selects 3 through 7.
					int startIndex = 0;
					int endIndex = ChoosenThumbnail.Index;
					if (mouseStartThumbnail != null
						&& mouseStartThumbnail.Board.Equals(ChoosenThumbnail.Board))
						startIndex = mouseStartThumbnail.Index;
					OrderMinMax(ref startIndex, ref endIndex);
					ThumbnailCollection thumbnails = ChoosenThumbnail.ThumbnailCollection;
					// SelectionType is read again here. Range replaces the collection's selection,
					// and MultipleRange adds to it.
					if (this.SelectionType == Dranefen.Showroom.SelectionType.Range)
						thumbnails.ClearSelection();
					for (int index = startIndex; index <= endIndex; index++)
						thumbnails[index].Select();
					return;
				}
				case Dranefen.Showroom.SelectionType.Single:
				{
					mouseStartThumbnail = ChoosenThumbnail;
					if (e.MouseEventArgs.Button == MouseButtons.Left)
					{
						// When more than one thumbnail is selected, a left press keeps the group
						// so it can be dragged. OnMouseUpThumbnail narrows it to the clicked
						// thumbnail if no drag happens.
						if (ChoosenThumbnail.Showroom.SelectedThumbnails.Count <= 1)
							ChoosenThumbnail.ThumbnailCollection.ClearSelection();
					}
					else if (ChoosenThumbnail.Showroom.SelectedThumbnails.Count == 1)
						Boards.ClearSelection();
					ChoosenThumbnail.Select();
					return;
				}
			}
		}
		#endregion OnMouseDown 

		#region OnMouseUp 

		private void OnMouseUpBoard(ItemEventArgs e)
		{
		}
		
		/// <summary>
		/// Reached only when no drag, camera mode or lasso handled the release. Multiple toggles
		/// the thumbnail and moves the anchor, and Single leaves only the clicked thumbnail
		/// selected in its collection.
		/// </summary>
		private void OnMouseUpThumbnail(ItemEventArgs e)
		{
			MouseEventArgs me = e.MouseEventArgs;
			if (me.Button != MouseButtons.Left)
				return;
			Thumbnail ChoosenThumbnail = e.Item as Thumbnail;

			switch (SelectionType)
			{
				case Dranefen.Showroom.SelectionType.Multiple:
				{
					mouseStartThumbnail = ChoosenThumbnail;
					if (ChoosenThumbnail.Selected)
						ChoosenThumbnail.Deselect();
					else
						ChoosenThumbnail.Select();
					break;
				}
				case Dranefen.Showroom.SelectionType.Single:
				{
					ChoosenThumbnail.ThumbnailCollection.ClearSelection();
					ChoosenThumbnail.Select();
					break;
				}
			}
		}

		#endregion OnMouseUp 
		
		#region OnMouseWheel 

		private void OnMouseWheelBoard(ItemEventArgs e)
		{
			Board ChoosenBoard = (Board)e.Item;

			// Wheel down, a negative delta, moves to the next thumbnail level, and wheel up or
			// zero moves to the previous one.
			if (e.MouseEventArgs.Delta < 0)
				ChoosenBoard.NextThumbnailLevel();
			else
				ChoosenBoard.PreviousThumbnailLevel();
		}

		private void OnMouseWheelThumbnail(ItemEventArgs e)
		{
			Thumbnail ChoosenThumbnail = (Thumbnail)e.Item;

			if (e.MouseEventArgs.Delta < 0)
				ChoosenThumbnail.Board.NextThumbnailLevel();
			else
				ChoosenThumbnail.Board.PreviousThumbnailLevel();
		}
		
		#endregion OnMouseWheel 
		
		#region BeginMouseDownSelectMode 
		private void BeginMouseDownSelectMode(ItemEventArgs e)
		{
			// Only a left press starts a lasso. Single mode clears all selection first, while
			// other modes keep it so the lasso adds to it.
			if (e.MouseEventArgs.Button != MouseButtons.Left)
				return;
			if (this.SelectionType == Dranefen.Showroom.SelectionType.Single)
				Boards.ClearSelection();
		   
			MouseEventArgs me = e.MouseEventArgs;
			StartLassoing(me.Location);
		}
		#endregion BeginMouseDownSelectMode 

		/// <summary>
		/// Swaps the two values when they are reversed, so a loop from min to max runs whichever
		/// way the range was picked.
		/// </summary>
		private void OrderMinMax(ref int min, ref int max)
		{
			if (min > max)
			{
				int tmp = max; max = min; min = tmp;
			}
		}
		#endregion Methods 
		
		#region Keys checkers
		/// <summary>
		/// Check if the current modifier keys are hitting the wanted key condition.
		/// </summary>
		private bool CheckHitModifier(Keys keys)
		{
			Keys modifier = Control.ModifierKeys;
			// True when any bit of keys is held, so Shift|Control matches Shift alone or Control
			// alone, which is why SelectionType tests that combination by equality instead.
			return (modifier & keys) > 0;
		}
		#endregion Keys checkers
	}
}
