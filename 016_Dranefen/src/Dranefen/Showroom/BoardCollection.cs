/*
 * Keeps an ordered list of boards and places them in 3D using whichever of six layout engines
 * matches the selected formation, turning each new placement into either animated keyframes or an
 * immediate jump. Add, Remove, Focus, RotateFormation, SwitchBoards and the property setters all
 * end in Reposition, which asks the current engine for every board's target placement and camera
 * pose and inserts a start and an end ItemSelector into the current room's slots. List and scene
 * changes happen under Showroom.renderLock, and Showroom events are raised after them. Per-board
 * state strings are saved by identifier when a board is removed and restored when one with the
 * same identifier is added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using SlimDX;
using SlimDX.Direct3D9;

using Animation;
using Bindings;
using Cameras;
using Commands;
using Items;

namespace Dranefen.Showroom {
    public sealed partial class BoardCollection : CollectionBase, IDisposable {
        public enum FormationTypes {
            Cylinder,
            Colosseum,
            VistaStyle,
            HorizontalWheel,
            VerticalWheel,
            Discs,
            Carousel
        }
        
        /// <summary>
        /// CameraToBoard moves the camera in front of the focused board; BoardToCamera hands the
        /// focused board to MoveFocusedBoardToCamera and leaves the camera where it is.
        /// </summary>
        public enum FocusTypes {
            CameraToBoard,
            BoardToCamera
        }

        internal const string EndOfParametersMarker = "endofparameters";
        
        private FormationTypes m_Formation;
        
        private IBoardsLayoutEngine m_CurrentLayoutEngine;
        /// <summary>
        /// World matrix of the focused board at its target placement, captured by MoveBoard during
        /// layout; GetCameraMatrix aims the camera with it, so the camera heads for where the board
        /// will end up, not where it is mid-animation.
        /// </summary>
        private Matrix m_WorldMatrix;
        private ShowroomBase m_Showroom;
                
        private CylinderLayoutEngine m_CylinderLayoutEngine;
        private ColosseumLayoutEngine m_ColosseumLayoutEngine;
        private HorizontalWheelLayoutEngine m_HorizontalWheelLayoutEngine;
        private VerticalWheelLayoutEngine m_VerticalWheelLayoutEngine;
        private DiscsLayoutEngine m_DiscsLayoutEngine;
        private CarouselLayoutEngine m_CarouselLayoutEngine;
        
        /// <summary>
        /// Null means nothing is focused; Focus, UnFocus, ShiftFocus, Remove and OnClear are the
        /// only code here that changes it.
        /// </summary>
        private Board m_FocusedBoard;
        
        private FocusTypes m_FocusType = FocusTypes.CameraToBoard;
        
        private Board.PositioningTypes m_DefaultBoardPositioning = Board.PositioningTypes.Cards;

        internal bool positionEnabled = true;
                
        /// <summary>
        /// Default board size; the depth works out to 0.3.
        /// </summary>
        private float m_BoardWidth = 10.0f, m_BoardHeight = 10.0f, m_BoardDepth = 1f * 0.3f;

        public float HorizontalSpacing = 0.5f;
        public float VerticalSpacing = 0.5f;
        /// <summary>
        /// Length of a layout or camera animation, added to the room's Position counter, so the end
        /// keys are set that far past the start keys.
        /// </summary>
        public int AnimationDuration = 60;

        /// <summary>
        /// When true, layout and camera changes are applied at once instead of being turned into
        /// keyframes.
        /// </summary>
        private bool m_FreechedAniamtion;

        public BoardCollection(ShowroomBase showroom) {
            m_Showroom = showroom;
            InitInstance();
        }

        public Board this[int index] {
            // Returns null instead of throwing if the stored item is not a Board.
            get { return List[index] as Board; }
            set { List[index] = value; }
        }        

        public CylinderLayoutEngine CylinderLayoutEngine {
            get { return m_CylinderLayoutEngine; }
        }

        public ColosseumLayoutEngine ColosseumLayoutEngine {
            get { return m_ColosseumLayoutEngine; }
        }

        public HorizontalWheelLayoutEngine HorizontalWheelLayoutEngine {
            get { return m_HorizontalWheelLayoutEngine; }
        }

        public VerticalWheelLayoutEngine VerticalWheelLayoutEngine {
            get { return m_VerticalWheelLayoutEngine; }
        }

        public DiscsLayoutEngine DiscsLayoutEngine {
            get { return m_DiscsLayoutEngine; }
        }

        public CarouselLayoutEngine CarouselLayoutEngine {
            get { return m_CarouselLayoutEngine; }
        }

        public ShowroomBase Showroom {
            get { return m_Showroom; }
        }

        public Device Device {
            // Always read through Showroom, so a null showroom makes this throw.
            get { return Showroom.Device; }
        }

        internal Room GetSceneContext() {
            // Looked up again on every call, so items go to and come from whichever room is
            // current at that moment.
            return Showroom.Scene.CurrentRoom();
        }

        public Board FocusedBoard {
            get { return m_FocusedBoard; }
        }

        public IBoardsLayoutEngine CurrentLayoutEngine {
            get { return m_CurrentLayoutEngine; }
        }

        public float BoardHeight {
            get { return m_BoardHeight; }
            set { m_BoardHeight = value; }
        }

        public float BoardWidth {
            get { return m_BoardWidth; }
            set { m_BoardWidth = value; }
        }

        public float BoardDepth {
            get { return m_BoardDepth; }
            set { m_BoardDepth = value; }
        }

        public Board.PositioningTypes DefaultBoardPositioning {
            get { return m_DefaultBoardPositioning; }
            set { m_DefaultBoardPositioning = value; }
        }

        public Vector3 CameraPositionOffset {
            // Read from the current engine, so each formation keeps its own offset and switching
            // formations switches offsets with it.
            get { return CurrentLayoutEngine.CameraOffset; }
            set { CurrentLayoutEngine.CameraOffset = value; }
        }

        public FocusTypes FocusType {
            get { return m_FocusType; }
            set {
                // Only an actual change triggers the animated re-layout.
                if (m_FocusType != value) {
                    m_FocusType = value;
                    Reposition();
                }
            }
        }

        public Boolean Focused {
            // Derived only from the focused board field; there is no separate flag to keep in
            // step.
            get { return m_FocusedBoard != null; }
        }

        public FormationTypes Formation {
            get { return m_Formation; }
            set {
                // Setting the same formation again does nothing: no event and no re-layout.
                if (m_Formation == value) {
                    return;
                }

                m_Formation = value;

                switch (m_Formation) {
                    case FormationTypes.Cylinder:
                        m_CurrentLayoutEngine = m_CylinderLayoutEngine;
                        break;
                    case FormationTypes.Colosseum:
                        m_CurrentLayoutEngine = m_ColosseumLayoutEngine;
                        break;
                    case FormationTypes.HorizontalWheel:
                        m_CurrentLayoutEngine = m_HorizontalWheelLayoutEngine;
                        break;
                    case FormationTypes.VerticalWheel:
                        m_CurrentLayoutEngine = m_VerticalWheelLayoutEngine;
                        break;
                    case FormationTypes.Discs:
                        m_CurrentLayoutEngine = m_DiscsLayoutEngine;
                        break;
                    case FormationTypes.Carousel:
                        m_CurrentLayoutEngine = m_CarouselLayoutEngine;
                        break;
                    case FormationTypes.VistaStyle:
                        break;
                    default:
                        // The enum's default value is Cylinder and InitInstance also starts on the
                        // cylinder engine, so the formation field and the engine agree from
                        // construction.
                        m_CurrentLayoutEngine = m_CylinderLayoutEngine;
                        break;
                }

                // Suspending keeps Focus from starting a layout with the new engine, so the
                // formation-changed event fires first and only the single Reposition below
                // animates.
                SuspendReposition();

                if (FocusedBoard != null) {
                    // Running Focus again lets a circular engine rotate the focused board to index
                    // 0 in the new formation.
                    Focus(FocusedBoard);
                }

                ResumeReposition();

                if (Showroom != null) {
                    Showroom.OnFormationChanged(Showroom, EventArgs.Empty);
                }

                Reposition();
            }
        }

        /// <summary>
        /// Checked by Reposition; while true, every Reposition call returns at once without
        /// touching boards or camera.
        /// </summary>
        private bool m_SuspendRepositionCounter;

        public void SuspendReposition() {
            m_SuspendRepositionCounter = true;
        }

        public void ResumeReposition() {
            m_SuspendRepositionCounter = false;
        }

        public void SuspendAnimation() {
            m_FreechedAniamtion = true;
        }

        public void ResumeAnimation() {
            m_FreechedAniamtion = false;
        }

        /// <summary>
        /// Per-board saved state, keyed by Identifier.ToString(); entries stay here after the board
        /// is removed so a later Add with the same identifier gets them back.
        /// </summary>
        private Dictionary<String, List<String>> m_BoardsStates = new Dictionary<string, List<string>>();

        public void Add(Board board) {
            // Restore saved state before the board goes into the scene, so it is laid out with its
            // earlier settings.
            if (board.Identifier != null) {
                String id = board.Identifier.ToString();
                if (m_BoardsStates.ContainsKey(id)) {
                    board.SetState(m_BoardsStates[id]);
                }
            }
            
            // The render lock keeps the renderer from seeing the board in one list but not the
            // other, or before its starting placement is set.
            lock (Showroom.renderLock) {
                List.Add(board);
                GetSceneContext().Items.Add(board);
                            
                // Engine parameters are refreshed after the list grows, so the new-board placement
                // is computed for the new count.
                CurrentLayoutEngine.UpdateEngineParams();

                // Every engine query for a board is wrapped in BeforeCurrentBoard and
                // AfterCurrentBoard, here as in LayoutBoards.
                CurrentLayoutEngine.BeforeCurrentBoard();

                // The starting placement comes from the GetNew* methods; the Reposition below then
                // animates the board from there to its layout slot.
                board.Position = CurrentLayoutEngine.GetNewBoardPosition();
                board.Rotation = CurrentLayoutEngine.GetNewBoardRotation();
                board.Scale = CurrentLayoutEngine.GetNewBoardScale();
                board.Alpha = CurrentLayoutEngine.GetNewBoardAlpha();

                CurrentLayoutEngine.AfterCurrentBoard();
            }

            board.SetThumbnailsLevel(0);

            // Reposition takes the render lock again; a C# lock is re-entrant for the same thread,
            // so nesting under the lock is allowed.
            Reposition();

            Showroom.OnBoardAdded(this, new BoardEventArgs(board));

            Showroom.UpdateScene();
        }

        public void Remove(Board board) {
            if (board == null) {
                return;
            }

            // The state is stored, replacing any earlier entry for the same identifier, so a board
            // added back later takes its last settings.
            if (board.Identifier != null) {
                String id = board.Identifier.ToString();
                List<String> states = board.GetState();

                if (m_BoardsStates.ContainsKey(id)) {
                    m_BoardsStates[id] = states;
                } else {
                    m_BoardsStates.Add(id, states);
                }
            }

            Boolean readdFocus = false;
            lock (Showroom.renderLock) {
                GetSceneContext().Items.Remove(board);

                // Each thumbnail is also taken out of the scene, out of the showroom's selection
                // and, if it was added there, out of the file list, so no thumbnail of the removed
                // board stays visible or selected.
                for (int i = 0; i < board.Thumbnails.Count; i++) {
                    Thumbnail thumbnail = board.Thumbnails[i];
                    GetSceneContext().Items.Remove(thumbnail);

                    if (Showroom.SelectedThumbnails.IsThumbnailInList(ref thumbnail)) {
                        Showroom.SelectedThumbnails.Remove(ref thumbnail);
                    }

                    if (thumbnail.AddedToFileList) {
                        Showroom.FileList.Remove(thumbnail.Info.FullName);
                    }
                }

                board.Deselect();

                // Focus is dropped here, but the focus event waits until after the lock is
                // released.
                if (FocusedBoard != null && FocusedBoard.Equals(board)) {
                    m_FocusedBoard = null;
                    readdFocus = true;
                }

                List.Remove(board);

                if (Showroom.SelectedBoards.IsBoardInList(ref board)) {
                    Showroom.SelectedBoards.Remove(ref board);
                }

                // Lays out the remaining boards while still under the lock.
                Reposition();
            }

            Showroom.UpdateScene();

            if (readdFocus) {
                // Sent with a null board, so listeners see that nothing is focused any more.
                Showroom.OnFocusChanged(this, new BoardEventArgs(null));
            }

            Showroom.OnBoardRemoved(this, new BoardEventArgs(board));
        }

        public int IndexOf(Board board) {
            return List.IndexOf(board);
        }

        public Boolean Contains(Board board) {
            return List.IndexOf(board) != -1;
        }

        /// <summary>
        /// Runs each room slot selector's UpdateSelection over each board under the render lock;
        /// Reposition calls this before it inserts new selectors.
        /// </summary>
        public void ClearBoardsAnimations() {
            lock (Showroom.renderLock) {
                for (int i = 0; i < Count; i++) {
                    Board board = this[i];
                    for (int k = 0; k < GetSceneContext().Slots.Count; k++) {                        
                        ItemSelector selector = GetSceneContext().Slots.GetSlot(k);
                        selector.UpdateSelection(board);
                    }
                }                
            }
        }

        /// <summary>
        /// True resets only the active engine's offset; false resets all six. Focus is cleared in
        /// both cases.
        /// </summary>
        public void ResetFormationCameraOffset(Boolean currentFormation) {
            if (currentFormation) {
                ResetLayoutCameraOffset(CurrentLayoutEngine);
            } else {
                ResetLayoutCameraOffset(m_ColosseumLayoutEngine);
                ResetLayoutCameraOffset(m_CylinderLayoutEngine);
                ResetLayoutCameraOffset(m_HorizontalWheelLayoutEngine);
                ResetLayoutCameraOffset(m_VerticalWheelLayoutEngine);
                ResetLayoutCameraOffset(m_DiscsLayoutEngine);
                ResetLayoutCameraOffset(m_CarouselLayoutEngine);
            }

            UnFocus();
        }

        private void ResetLayoutCameraOffset(IBoardsLayoutEngine layout) {
            layout.CameraOffset = new Vector3(0, 0, 0);
        }

        public void Focus(Board board) {
            Focus(board, true);
        }

        /// <summary>
        /// With zero or one board nothing happens, not even the focus event.
        /// </summary>
        public void Focus(Board board, bool reposition) {
            if (Count <= 1) {
                return;
            }

            // For circular engines the focused board is rotated to index 0 by the shorter way
            // round. Example with 5 boards: index 3 is at least 5/2 = 2, so it rotates by +2 and
            // lands at (3+2) mod 5 = 0; index 1 rotates by -1.
            if (CurrentLayoutEngine.Circular) {
                int index = board.Index;

                if (index != 0) {
                    if (board.Index >= Count / 2) {
                        RotateFormation(Count - board.Index, false);
                    } else {
                        RotateFormation(-board.Index, false);
                    }
                }
            }

            // Set after the rotation, so whatever ShiftFocus picked during RotateFormation is
            // replaced by the requested board.
            m_FocusedBoard = board;

            if (reposition) {
                Reposition();
            }

            Showroom.OnFocusChanged(this, new BoardEventArgs(FocusedBoard));
        }

        public void UnFocus() {
            m_FocusedBoard = null;
            // The event fires before Reposition, so listeners see the change before the boards
            // start to move back.
            Showroom.OnFocusChanged(this, new BoardEventArgs(FocusedBoard));
            Reposition();
        }

        public void SwitchBoards(Board board1, Board board2) {
            SwitchBoards(board1, board2, true);
        }

        /// <summary>
        /// Swaps the two list entries by their Index values and writes the new positions back into
        /// Index; this depends on each board's Index matching its place in the list.
        /// </summary>
        public void SwitchBoards(Board board1, Board board2, bool reposition) {
            int index1 = board1.Index;
            int index2 = board2.Index;
            
            Board board = this[index1];
            this[index1] = this[index2];
            this[index2] = board;

            this[index1].Index = index1;
            this[index2].Index = index2;

            if (reposition) {
                Reposition();
            }
        }

        public void Reposition() {
            Reposition(AnimationDuration);
        }

        public void Reposition(int animationInterval) {
            // While repositioning is suspended this returns before any animation is cleared or any
            // event is raised.
            if (m_SuspendRepositionCounter) {
                return;
            }

            ClearBoardsAnimations();
            IBoardsLayoutEngine engine = CurrentLayoutEngine;
            
            LayoutBoards(engine, animationInterval);

            // Raised even when LayoutBoards did nothing because there were no boards.
            if (Showroom != null) {
                Showroom.OnFormationRepositioned(this, EventArgs.Empty);
            }
        }

        public void RepositionCamera() {
            // With BoardToCamera focus the board comes to the camera, so the camera is not moved.
            if (FocusedBoard != null && FocusType == FocusTypes.BoardToCamera) {
                return;
            }

            if (m_FreechedAniamtion) {
                Vector3 position, target, up;
                GetCameraMatrix(out position, out target, out up);

                GetSceneContext().Cameras.CurrentCamera.Position = position;                
                GetSceneContext().Cameras.CurrentCamera.Target = target;
                GetSceneContext().Cameras.CurrentCamera.Up = up;

                Showroom.UpdateScene();
            } else {
                // Animated camera moves start at the room's current Position and end
                // AnimationDuration later.
                int startInterval = GetSceneContext().Position;
                ItemSelector startSelector = new ItemSelector(startInterval);
                ItemSelector endSelector = new ItemSelector(startInterval + AnimationDuration);

                AnimateCamera(ref startSelector, ref endSelector);

                GetSceneContext().Slots.InsertSorted(startSelector);
                GetSceneContext().Slots.InsertSorted(endSelector);
            }
        }

        private void LayoutBoards(IBoardsLayoutEngine engine, Int32 animationInterval) {
            // With no boards there is nothing to lay out, so the camera is not touched either.
            if (Count == 0) {
                return;
            }

            // Parameters are refreshed before the CanLayout check, so that check sees the current
            // board count and sizes.
            engine.UpdateEngineParams();

            if (engine.CanLayout) {
                // Both selectors share one start and one end time. Example: room Position 120 and
                // interval 60 put every start key at 120 and every end key at 180.
                Int32 startInterval = GetSceneContext().Position;
                ItemSelector startSelector = new ItemSelector(startInterval);
                ItemSelector endSelector = new ItemSelector(startInterval + animationInterval);

                for (int i = 0; i < Count; i++) {
                    Board board = this[i];

                    // The focused board skips the engine in BoardToCamera mode and goes to
                    // MoveFocusedBoardToCamera with the same selectors.
                    if (FocusType == FocusTypes.BoardToCamera && board == FocusedBoard) {
                        MoveFocusedBoardToCamera(ref startSelector, ref endSelector);
                        continue;
                    }

                    engine.BeforeCurrentBoard();

                    Vector3 position = engine.GetBoardPosition(i);
                    Vector3 rotation = engine.GetBoardRotation(i);
                    Vector3 scale = engine.GetBoardScale(i);
                    Int16 alpha = engine.GetBoardAlpha(i);

                    engine.AfterCurrentBoard();

                    // Must run before AnimateCamera or RepositionCamera, because it records the
                    // focused board's target world matrix that GetCameraMatrix reads.
                    MoveBoard(i, position, rotation);
                    
                    if (m_FreechedAniamtion) {
                        board.Position = position;
                        board.Rotation = rotation;

                        board.Scale = scale;
                        board.Alpha = alpha;

                        // Without animation the placement is written straight to the board and its
                        // world matrix is rebuilt right away.
                        board.SetWorldMatrix();
                    } else {
                        Keyframe endKey = new Keyframe(board,
                            new Keyframe.Placement2(position, rotation, scale, alpha));

                        // The start key records the board's current placement and is linked to its
                        // end key, so the move begins from wherever the board is now.
                        startSelector.items.AddKey(new Keyframe(board,
                            new Keyframe.Placement2(board.Position, board.Rotation, board.Scale, board.Alpha), endKey));
                        endSelector.items.AddKey(endKey);
                    }
                }

                if (!m_FreechedAniamtion) {
                    AnimateCamera(ref startSelector, ref endSelector);

                    GetSceneContext().Slots.InsertSorted(startSelector);
                    GetSceneContext().Slots.InsertSorted(endSelector);
                } else {
                    // The frozen path places the camera directly, because RepositionCamera checks
                    // the same flag.
                    RepositionCamera();
                }

                Showroom.UpdateScene();
            }
        }

        private void MoveBoard(int index, Vector3 position, Vector3 rotation) {
            // Only the focused board's matrix is kept; other boards are ignored here.
            if (Focused && FocusedBoard.Equals(this[index])) {
                m_WorldMatrix = this[index].GetWorldMatrix(position, rotation);
            }
        }

        private void GetCameraMatrix(out Vector3 position, out Vector3 target, out Vector3 up) {
            position = new Vector3();
            target = new Vector3();
            // These defaults are what comes back when focused in BoardToCamera mode; the callers
            // return before using them in that case.
            up = new Vector3(0, 1, 0);

            if (!Focused) {
                position = CurrentLayoutEngine.GetCameraPosition();
                target = CurrentLayoutEngine.GetCameraTarget();
                up = CurrentLayoutEngine.GetCameraUp();

                // In a window taller than wide the camera is pushed back in proportion. Example:
                // 600 wide and 800 high gives Z times 800/600, about 1.33.
                if (Showroom.Height > Showroom.Width) {
                    position.Z = position.Z * ((Single)Showroom.Height / Showroom.Width);
                }

                // The formation's camera offset is added after the aspect scaling, so the offset
                // itself is not scaled.
                position.X = (float)(position.X + CameraPositionOffset.X);
                position.Y = position.Y + CameraPositionOffset.Y;
                position.Z = position.Z + CameraPositionOffset.Z;
                return;
            }

            if (FocusType == FocusTypes.CameraToBoard) {
                //Calc a proportional spacing power to make the board fit the screen
                Single veryNearZ = 5f + HorizontalSpacing;
                // Half the field of view; the camera distance is the near distance divided by its
                // tangent. Example: HorizontalSpacing 0.5 gives 5.5, and with a 90 degree fov
                // tan(45°) is 1, so the distance is 5.5.
                Double fov = GetSceneContext().Cameras.CurrentCamera.Fov * 0.5f;
                Single veryNearWidth = veryNearZ / (Single)Math.Tan(fov);

                // Same aspect rule as the unfocused case, so the board still fits across a narrow
                // window.
                if (Showroom.Height > Showroom.Width) {
                    veryNearWidth *= ((Single)Showroom.Height / Showroom.Width);
                }

                Vector3 origin = new Vector3();
                // The distance is applied along the board's own Z axis before its world matrix, so
                // the camera sits in front of the board whichever way it is turned; the target is
                // the board's origin.
                Matrix m = Matrix.Translation(0f, 0f, veryNearWidth) * m_WorldMatrix;

                Vector4 localPosition = Vector3.Transform(origin, m);
                Vector4 localTarget = Vector3.Transform(new Vector3(), m_WorldMatrix);

                position = new Vector3(localPosition.X, localPosition.Y, localPosition.Z);
                target = new Vector3(localTarget.X, localTarget.Y, localTarget.Z);
            }
        }
        
        public void Dispose() {
            // Disposes each board but leaves them in the list.
            for (int i = 0, l = Count; i < l; i++) {
                this[i].Dispose();
            }
        }

        public void RotateFormation(int rotation) {
            RotateFormation(rotation, true);
        }

        public void RotateFormation(int rotation, bool reposition) {
            // Rotating by 0 sends no focus or rotation event and does no re-layout.
            if (rotation == 0) {
                return; /* We have nothing to do here, the rotation is 0. */                
            }

            // Focus is moved before the boards are swapped, using the old indexes; for
            // non-circular engines this focus shift is the only effect of the rotation.
            ShiftFocus(rotation);

            if (CurrentLayoutEngine.Circular) {//Native circular layout
                // A negative rotation shifts every board toward lower indexes and wraps the first
                // ones to the end. Example with boards A B C D and rotation -1: index starts at 3
                // and the swaps 0-3, 1-0, 2-1 give B C D A.
                if (rotation < 0) {
                    int index = Count + rotation;
                    for (int i = 0; i < Count + rotation; i++) {
                        if (index > Count - 1) {
                            index -= Count;
                        }

                        SwitchBoards(this[i], this[index], false);
                        index++;
                    }
                } else {
                    // A positive rotation shifts boards toward higher indexes. Example with A B C
                    // D and rotation 1: the swaps 3-0, 2-3, 1-2 give D A B C; with rotation 2 the
                    // swaps 2-0, 1-3 give C D A B.
                    int index = 0;
                    for (int i = Count - rotation; i > 0; i--) {
                        if (index < 0) {
                            index += Count;
                        }

                        SwitchBoards(this[i], this[index], false);
                        index--;
                    }
                }

                Showroom.OnFormationRotated(this, EventArgs.Empty);
            }

            // Each swap above passes false, so the formation is laid out once here, not once per
            // swap.
            if (reposition) {
                Reposition();
            }
        }

        public int GetTotalThumbnailsCount() {
            int total = 0;

            foreach(Board board in this) {
                total += board.Thumbnails.Count;
            }

            return total;
        }

        public void SelectAll() {
            foreach (Board board in this) {
                board.Thumbnails.SelectAll();
            }
        }

        public void ClearSelection() {
            ClearThumbnailsSelection();
            ClearBoardsSelection();
        }

        public void ClearThumbnailsSelection() {
            // With an empty selection this returns early, so no selection event is raised.
            if (Showroom.SelectedThumbnails.Count == 0) {
                return;
            }

            foreach (Thumbnail thumb in Showroom.SelectedThumbnails) {
                thumb.Selected = false;
            }

            Showroom.SelectedThumbnails.Clear();
            Showroom.OnThumbnailsSelectionChanged(this, EventArgs.Empty);
            Showroom.UpdateScene();
        }

        public void ClearBoardsSelection() {
            // Unlike the thumbnail version, this always raises the selection event and refreshes
            // the scene, even when nothing was selected.
            foreach (Board board in Showroom.SelectedBoards) {
                board.Selected = false;
            }

            Showroom.SelectedBoards.Clear();
            Showroom.OnBoardsSelectionChanged(this, EventArgs.Empty);
            Showroom.UpdateScene();
        }

        public void ClearSelectedBoards() {
            Int32 selectedBoardsCount = Showroom.SelectedBoards.Count;

            //Because I remove the board from the list!
            for (Int32 i = 0; i < selectedBoardsCount; i++) {
                // Remove takes the board out of SelectedBoards, so the next board is at index 0
                // again; the count is taken first because the list shrinks on every pass.
                Board b = Showroom.SelectedBoards[0];
                Remove(b);
            }
        }

        /// <summary>
        /// We have here our "camera" offsets for our different layouts...
        /// </summary>
        /// <param name="cylinderCameraPositionOffest">A new Vector3 for our
        /// cylinder layout camera Position</param>
        /// <param name="colosseumCameraPositionOffest">A new Vector3 for our
        /// colosseum layout camera Position</param>
        /// <param name="horizontalWheelCameraPositionOffest">A new Vector3 for our
        /// horizontal wheel layout camera Position</param>
        /// <param name="verticalWheelCameraPositionOffest">A new Vector3 for our
        /// vertical wheel layout camera Position</param>
        /// <param name="discsCameraPositionOffest">A new Vector3 for our
        /// discs layout camera Position</param>
        /// <param name="carouselCameraPositionOffest">A new Vector3 for our
        /// carousel layout camera Position</param>
        public void SetCameraOffsets(Vector3 cylinderCameraPositionOffest, Vector3 colosseumCameraPositionOffest,
            Vector3 horizontalWheelCameraPositionOffest, Vector3 verticalWheelCameraPositionOffest,
            Vector3 discsCameraPositionOffest, Vector3 carouselCameraPositionOffest) {
            // setting the cylinder camera offset!!
            m_CylinderLayoutEngine.CameraOffset = cylinderCameraPositionOffest;

            // setting the colosseum camera offset!!
            m_ColosseumLayoutEngine.CameraOffset = colosseumCameraPositionOffest;

            // setting the horizontal wheel camera offset!!
            m_HorizontalWheelLayoutEngine.CameraOffset = horizontalWheelCameraPositionOffest;

            // setting the vertical wheel camera offset!!
            m_VerticalWheelLayoutEngine.CameraOffset = verticalWheelCameraPositionOffest;

            // setting the discs camera offset!!
            m_DiscsLayoutEngine.CameraOffset = discsCameraPositionOffest;

            // setting the carousel camera offset!!
            m_CarouselLayoutEngine.CameraOffset = carouselCameraPositionOffest;
        }
        
        /// <summary>
        /// This gives us back our camera's offsets for our different layouts...
        /// </summary>
        /// <param name="cylinderCameraPositionOffest">OUT: The cylinder layout camera offset</param>
        /// <param name="colosseumCameraPositionOffest">OUT: The colloseum layout camera offset</param>
        /// <param name="horizontalWheelCameraPositionOffest">OUT: The horizontal wheel layout camera
        /// offset</param>
        /// <param name="verticalWheelCameraPositionOffest">OUT: The vertical wheel layout camera
        /// offset</param>
        /// <param name="discsCameraPositionOffest">OUT: The discs layout carousel camera offset</param>
        /// <param name="carouselCameraPositionOffest">OUT: The carousel layout carousel camera
        /// offset</param>
        public void GetCameraOffsets(out Vector3 cylinderCameraPositionOffest,
            out Vector3 colosseumCameraPositionOffest, out Vector3 horizontalWheelCameraPositionOffest,
            out Vector3 verticalWheelCameraPositionOffest, out Vector3 discsCameraPositionOffest, 
            out Vector3 carouselCameraPositionOffest) {
            // getting the cylinder camera offset!!
            cylinderCameraPositionOffest = m_CylinderLayoutEngine.CameraOffset;

            // getting the colosseum camera offset!!
            colosseumCameraPositionOffest = m_ColosseumLayoutEngine.CameraOffset;

            // getting the horizontal wheel camera offset!!
            horizontalWheelCameraPositionOffest = m_HorizontalWheelLayoutEngine.CameraOffset;

            // getting the vertical wheel camera offset!!
            verticalWheelCameraPositionOffest = m_VerticalWheelLayoutEngine.CameraOffset;

            // getting the discs layout camera offset!!
            discsCameraPositionOffest = m_DiscsLayoutEngine.CameraOffset;

            // getting the carousel layout camera offset!!
            carouselCameraPositionOffest = m_CarouselLayoutEngine.CameraOffset;
        }

        /// <summary>
        /// CollectionBase calls this before it empties its inner list, so each board goes through
        /// Remove first and gets its state saved and its thumbnails taken out of the scene.
        /// </summary>
        protected override void OnClear() {
            lock (Showroom.renderLock) {
                // here I clear my boards if they are still there...
                // just to be sure...
                for (int boardIndex = 0, boardsCount = Count; boardIndex < boardsCount; boardIndex++) {
                    // Always index 0, because Remove shifts the rest down; the count is read once
                    // before the loop.
                    this.Remove(this[0]);
                }

                m_FocusedBoard = null;

                Showroom.SelectedThumbnails.Clear();
                GetSceneContext().ClearItems();
                base.OnClear();

                // With no boards left LayoutBoards does nothing, but animations are still cleared
                // and the repositioned event is still raised.
                Reposition();

                Showroom.FileList.Clear();
            }

            Showroom.OnBoardCleared(this, EventArgs.Empty);
        }

        void InitInstance() {
            m_CylinderLayoutEngine = new CylinderLayoutEngine(this);
            m_ColosseumLayoutEngine = new ColosseumLayoutEngine(this);
            m_HorizontalWheelLayoutEngine = new HorizontalWheelLayoutEngine(this);
            m_VerticalWheelLayoutEngine = new VerticalWheelLayoutEngine(this);
            m_DiscsLayoutEngine = new DiscsLayoutEngine(this);
            m_CarouselLayoutEngine = new CarouselLayoutEngine(this);
            // Every engine is built up front with a reference back to this collection, so
            // switching formation only swaps a reference and per-engine camera offsets are kept.
            m_CurrentLayoutEngine = m_CylinderLayoutEngine;
        }

        private void ShiftFocus(int rotation) {
            if (Count > 0) {
                if (FocusedBoard != null) {
                    Board focusedBoard = FocusedBoard;
                    int index = focusedBoard.Index;
                    // The focus index moves against the rotation. For circular engines a result
                    // past either end jumps to the other end; otherwise a result out of range
                    // leaves focus unchanged.
                    index -= rotation;
                    if (CurrentLayoutEngine.Circular == true) {
                        if (index > Count - 1) {
                            index = 0;
                        } else if (index < 0) {
                            index = Count - 1;
                        }
                    }

                    if (index < Count && index >= 0) {
                        m_FocusedBoard = this[index];
                    }
                }
            } else {
                m_FocusedBoard = null;
            }

            // Raised on every call, even when focus did not change.
            Showroom.OnFocusChanged(this, new BoardEventArgs(FocusedBoard));
        }

        private void AnimateCamera(ref ItemSelector startSelector, ref ItemSelector endSelector) {
            // In BoardToCamera focus no camera keys are added, so the camera stays put.
            if (Focused && FocusType == FocusTypes.BoardToCamera) {
                return;
            }

            //camera
            Camera camera = GetSceneContext().Cameras.CurrentCamera;

            //current camera dummies
            Vector3 currentCameraPosition, currentCameraTarget, currentCameraUp;
            // The end pose of the camera comes from the formation or the focused board, the same
            // as the direct placement in RepositionCamera.
            GetCameraMatrix(out currentCameraPosition, out currentCameraTarget, out currentCameraUp);

            // Camera position, target and up are each animated as a separate scene item with zero
            // rotation.
            Keyframe positionKey = new Keyframe(camera.PositionItem,
                new Keyframe.Placement2(currentCameraPosition, Vector3.Zero));
            Keyframe targetKey = new Keyframe(camera.TargetItem,
                new Keyframe.Placement2(currentCameraTarget, Vector3.Zero));
            Keyframe upKey = new Keyframe(camera.UpItem,
                new Keyframe.Placement2(currentCameraUp, Vector3.Zero));

            //position animation            
            startSelector.items.AddKey(new Keyframe(camera.PositionItem,
                new Keyframe.Placement2(camera.PositionItem.Position, camera.PositionItem.Rotation), positionKey));

            //target animation            
            startSelector.items.AddKey(new Keyframe(camera.TargetItem,
                new Keyframe.Placement2(camera.TargetItem.Position, camera.TargetItem.Rotation), targetKey));

            //up animation            
            startSelector.items.AddKey(new Keyframe(camera.UpItem,
                new Keyframe.Placement2(camera.UpItem.Position, camera.UpItem.Rotation), upKey));

            // The same end keys are linked from the start keys above, which pairs each start with
            // its end.
            endSelector.items.AddKey(positionKey);
            endSelector.items.AddKey(targetKey);
            endSelector.items.AddKey(upKey);
        }

        private void LayoutBoards(IBoardsLayoutEngine engine) {
            LayoutBoards(engine, AnimationDuration);
        }

        /// <summary>
        /// Reads a flat array of the kind SaveBoardsState writes: an identifier, its entries, then
        /// the end marker, repeated. Example: A, x, y, marker, B, marker gives A with [x, y,
        /// marker] and B with [marker]. Entries after the last marker are dropped, and a repeated
        /// identifier makes Dictionary.Add throw. A null array leaves the stored states as they
        /// are.
        /// </summary>
        public void LoadBoardsState(String[] state) {
            if (state == null) {
                return;
            }

            // Earlier stored states are discarded before reading, including those of boards that
            // are not loaded.
            m_BoardsStates.Clear();
            String boardId = String.Empty;
            Boolean b = true;
            List<String> states = new List<string>();
            foreach (String paramName in state) {
                // The flag is true only for the first entry and for the entry just after a marker,
                // which is taken as the next identifier.
                if (b) {
                    boardId = paramName;
                    b = false;
                    continue;
                }
                if (paramName == Utilities.FromBase64Unicode("ZQBuAGQAbwBmAHAAYQByAGEAbQBlAHQAZQByAHMA")) {
                    // Kept as the list's last entry, as GetState gives it, so saving writes it again.
                    states.Add(paramName);
                    m_BoardsStates.Add(boardId, states);
                    states = new List<string>();
                    b = true;
                } else {
                    states.Add(paramName);
                    b = false;
                }
            }
        }

        /// <summary>
        /// Writes live boards first, with their current state, then stored states for identifiers
        /// that are not live, in the format LoadBoardsState reads.
        /// </summary>
        public String[] SaveBoardsState() {
            List<String> boardsStates = new List<string>();
            List<String> boardsLoaded = new List<string>();
            foreach (Board board in this) {
                // Boards without an identifier or without state are left out, because there would
                // be no key to restore them by.
                if (board.Identifier == null) {
                    continue;
                }

                List<String> states = board.GetState();
                if (states == null) {
                    continue;
                }

                String key = board.Identifier.ToString();
                boardsStates.Add(key);
                boardsLoaded.Add(key);

                foreach (String stateParam in states) {
                    boardsStates.Add(stateParam);
                }
            }
            foreach(KeyValuePair<String, List<String>> kvp in m_BoardsStates) {
                if (boardsLoaded.Contains(kvp.Key)) {
                    continue; /* All these boards has been saved by the loop above. */
                }

                boardsStates.Add(kvp.Key);
                // A null stored list still writes its identifier, with no entries after it.
                if (kvp.Value != null) {
                    foreach (String state in kvp.Value) {
                        boardsStates.Add(state);
                    }
                }
            }

            String[] lastBoardState = new String[boardsStates.Count];
            boardsStates.CopyTo(lastBoardState);

            return lastBoardState;
        }

        public void CleanBoardsState() {
            // The keys are copied first because removing from a Dictionary while enumerating its
            // keys throws.
            String[] k = new String[m_BoardsStates.Keys.Count];
            m_BoardsStates.Keys.CopyTo(k, 0);
            foreach (String key in k) {
                BoardStateEventArgs e = new BoardStateEventArgs(key);
                // Each stored identifier is offered to the showroom's handlers, and only the ones
                // they flag for removal are deleted.
                Showroom.OnBoardStateCleaning(this, e);

                if (!e.Remove) {
                    continue;
                }

                m_BoardsStates.Remove(e.Identifier);
            }
        }

        /// <summary>
        /// Deletes only the stored copy; the board's own state is left as it is.
        /// </summary>
        public void RemoveBoardState(Board board) {
            if (board == null) {
                return;
            }

            if (board.Identifier == null) {
                return;
            }

            String key = board.Identifier.ToString();

            if (m_BoardsStates.ContainsKey(key)) {
                m_BoardsStates.Remove(key);
            }
        }
    }
}
