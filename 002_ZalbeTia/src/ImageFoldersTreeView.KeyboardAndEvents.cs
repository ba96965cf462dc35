using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Dranefen.General;
using Dranefen.General.Threading;

namespace ZalbeTia
{
    public sealed partial class ImageFoldersTreeView : Control
    {
        #region event超載
        #region keydown
        /// <summary>
        /// 鍵盤按下時操作筆次
        /// </summary>
        /// <param name="e">按鍵的資訊，如keycode</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Both fields start from lastSelectedNode on the first key press, so the check below is repeated
            // because lastSelectedNode itself may still be null.
            if (this.selectionAnchorNode == null)
            {
                // Seeding keyboardRangeStartNode together with selectionAnchorNode gives a Range move on the first key
                // press an anchor to extend from.
                selectionAnchorNode = keyboardRangeStartNode = lastSelectedNode;
            }

            if (this.selectionAnchorNode != null)
            {
                //按下e.KeyCode，根據SelectionType動作
                switch (SelectionType)
                {
                    case SelectionTypes.Single:
                        switch (e.KeyCode)
                        {
                            case Keys.Down:
                                ImagesFolderNode nextNode = this.selectionAnchorNode.GetNext();
                                if (nextNode != null)
                                {
                                    // Clearing the collection from SelectionItems before selecting
                                    // keeps only one node selected in Single mode.
                                    SelectionItems.Clear();
                                    nextNode.Select();
                                    selectionAnchorNode = nextNode;

                                    if (!nextNode.IsCompletelyVisible)
                                        this.ScrollToNode(nextNode);
                                }
                                break;
                            case Keys.Up:
                                ImagesFolderNode treeViewNode = this.selectionAnchorNode.GetPrevious();
                                if (treeViewNode != null)
                                {
                                    SelectionItems.Clear();

                                    treeViewNode.Select();
                                    selectionAnchorNode = treeViewNode;

                                    if (!treeViewNode.IsCompletelyVisible)
                                        this.ScrollToNode(treeViewNode);
                                }
                                break;
                        }
                        // In Single mode the anchor always follows the moved node, so switching to
                        // Range later starts the range here.
                        keyboardRangeStartNode = selectionAnchorNode;
                        break;
                    case SelectionTypes.Multiple:
                        switch (e.KeyCode)
                        {
                            // In Multiple mode the arrows only move selectionAnchorNode and leave the
                            // selection as it is; Space toggles the node it lands on.
                            case Keys.Down:
                                ImagesFolderNode nextNode = this.selectionAnchorNode.GetNext();

                                if (nextNode != null)
                                {
                                    selectionAnchorNode = nextNode;

                                    if (!nextNode.IsCompletelyVisible)
                                        this.ScrollToNode(nextNode);
                                }
                                break;
                            case Keys.Up:
                                ImagesFolderNode treeViewNode = this.selectionAnchorNode.GetPrevious();
                                if (treeViewNode != null)
                                {
                                    selectionAnchorNode = treeViewNode;

                                    if (!treeViewNode.IsCompletelyVisible)
                                        this.ScrollToNode(treeViewNode);
                                }
                                break;
                            case Keys.Space:
                                if (this.selectionAnchorNode.IsSelected == false)
                                {
                                    this.selectionAnchorNode.Select();
                                }
                                else
                                {
                                    this.selectionAnchorNode.Deselect();
                                }
                                break;
                        }
                        // This calls the class's own Invalidate, which repaints only while
                        // scrollTimer is not enabled.
                        Invalidate();
                        this.keyboardRangeStartNode = this.selectionAnchorNode;
                        break;
                    case SelectionTypes.Range:
                        // If no anchor exists yet, the range starts at the first top-level folder.
                        // If there are no folders, the anchor stays null.
                        if (this.keyboardRangeStartNode == null && this.root.SubFolders.Count > 0)
                            this.keyboardRangeStartNode = this.root.SubFolders[0];

                        switch (e.KeyCode)
                        {
                            case Keys.Up:
                                {
                                    // The selection is cleared before every Range step, so only
                                    // the span from the anchor to the new node stays selected.
                                    // Moving back toward the anchor shrinks the span.
                                    this.SelectionItems.Clear();

                                    ImagesFolderNode treeViewNode = this.selectionAnchorNode.GetPrevious();
                                    if (treeViewNode != null)
                                    {
                                        this.selectionAnchorNode = treeViewNode;

                                        if (!treeViewNode.IsCompletelyVisible)
                                            this.ScrollToNode(treeViewNode);
                                    }

                                    // This runs even when there is no previous node, so the span
                                    // is rebuilt at the top edge too. ToggleNodes needs both nodes
                                    // to be non-null.
                                    this.ToggleNodes(this.keyboardRangeStartNode, this.selectionAnchorNode);
                                }
                                break;
                            case Keys.Down:
                                {
                                    this.SelectionItems.Clear();

                                    ImagesFolderNode nextNode = this.selectionAnchorNode.GetNext();
                                    if (nextNode != null)
                                    {
                                        this.selectionAnchorNode = nextNode;

                                        if (!nextNode.IsCompletelyVisible)
                                            this.ScrollToNode(nextNode);
                                    }

                                    this.ToggleNodes(this.keyboardRangeStartNode, this.selectionAnchorNode);
                                }
                                break;
                        }
                        break;
                }
            }

            // Left and Right apply in every selection mode and do nothing if no node has been
            // reached yet.
            switch (e.KeyCode)
            {
                case Keys.Left:
                    if (this.selectionAnchorNode != null)
                        this.selectionAnchorNode.Collapsed = true;
                    break;
                case Keys.Right:
                    if (this.selectionAnchorNode != null)
                        this.selectionAnchorNode.Collapsed = false;
                    break;
            }

            // The modifiers must be exactly Control, so Ctrl+Shift+A does not select all.
            if (e.Modifiers == Keys.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.A:
                        this.SelectAll();
                        break;
                    case Keys.D:
                        this.DeselectAll();
                        break;
                    case Keys.F:
                        // Ctrl+F shows the search box empty. Typing a character opens it with that
                        // character already in it.
                        this.searchPanel.Visible = true;
                        this.searchTextBox.Focus();
                        break;
                }
            }
            base.OnKeyDown(e);
            return;
        }
        /// <summary>
        /// 鍵盤輸入
        /// </summary>
        /// <param name="e">鍵盤輸入事件</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Characters below space are control characters such as Backspace or Enter, and they
            // do not open the search box. Control is excluded so Ctrl shortcuts do not type into
            // it.
            if (Control.ModifierKeys != Keys.Control && e.KeyChar >= ' ')
            {
                this.searchPanel.Visible = true;
                this.searchTextBox.Focus();

                // The typed character becomes the whole search text. SelectionStart = 1 puts the
                // caret after it, so the next keystroke appends instead of replacing it.
                this.searchTextBox.Text = Convert.ToChar(e.KeyChar).ToString();
                this.searchTextBox.SelectionStart = 1;
            }
            return;
        }
        /// <summary>
        /// Treats every key as an input key.
        /// </summary>
        /// <param name="keyData">忽略</param>
        /// <returns>總是回傳 true</returns>
        protected override bool IsInputKey(Keys keyData)
        {
            // Returning true sends arrows, Tab and Enter to OnKeyDown instead of letting the form
            // use them to move focus.
            return true;
        }

        /// <summary>
        /// Selects all nodes between first and second
        /// </summary>
        /// <param name="first">選擇範圍的開始</param>
        /// <param name="second">選擇範圍的結束</param>
        private void ToggleNodes(ImagesFolderNode first, ImagesFolderNode second)
        {
            // evtl. Positionen tauschen
            if (first.Location.Y > second.Location.Y)
            {
                // The nodes are swapped so that `first` is the upper one, because the loop below
                // only walks downward with GetNext.
                ImagesFolderNode copy = first;
                first = second;
                second = copy;
            }

            // Every node from the upper end up to, but not including, the lower end is selected.
            // If the lower node is never reached, the loop stops at the null after the last node.
            for (ImagesFolderNode iterator = first; iterator != second; iterator = iterator.GetNext())
            {
                if (iterator == null) break;
                iterator.Select();
            }

            // The lower end is selected after the loop, so the span also covers the case where
            // both ends are the same node.
            second.Select();
        }
        #endregion keydown

        /// <summary>
        /// 選定全部
        /// </summary>
        public void SelectAll()
        {
            // Select(true) on the root starts from the root, so all folders are covered.
            if (this.root != null)
                this.root.Select(true);
        }
        /// <summary>
        /// 全不選
        /// </summary>
        public void DeselectAll()
        {
            if (this.root != null)
                this.root.Deselect(true);
        }
        #region 調整大小和重整
        /// <summary>
        /// 調整大小後的行為
        /// </summary>
        /// <param name="e">忽略</param>
        protected override void OnResize(System.EventArgs e)
        {
            // UpdateViewPortForScrollbars runs before NodeMaxX, and both run before the base class raises Resize.
            this.UpdateViewPortForScrollbars();
            this.NodeMaxX();
            base.OnResize(e);
            return;
        }
        /// <summary>
        /// 進行繪圖時要做的動作
        /// </summary>
        /// <param name="e">忽略</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Painting assumes root has been created, so a paint before the root exists would
            // fail here.
            this.root.Draw(e);
            return;
        }
        /// <summary>
        /// 繪圖動作和避免過熱
        /// Invalidate this control and all child controls
        /// </summary>
        public new void Invalidate()
        {
            // While scrollTimer is enabled, repaint requests are dropped rather than queued.
            if (!this.scrollTimer.Enabled)
                base.Invalidate();
        }

        #endregion 調整大小和重整

        #region EventHandler
        /// <summary>
        /// Occurs when the context menu is being shown
        /// </summary>
        public event ImagesFolderContextMenuShowHandler ImagesFolderContextMenuShowing
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.imagesFolderContextMenuShowHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.imagesFolderContextMenuShowHandler -= value; }
        }
        /// <summary>
        /// Invokes the OnContextMenuShowing-event-handler
        /// </summary>
        /// <param name="sender">引發事件的物件，一般是自身</param>
        /// <param name="e">事件本身引數</param>
        private void OnImagesFolderContextMenuShowing(Object sender, ImagesFolderContextEventArgs e)
        {
            // Without this null check, invoking a delegate that has no subscribers would throw.
            if (this.imagesFolderContextMenuShowHandler != null)
            {
                imagesFolderContextMenuShowHandler(sender, e);
            }
        }
        /// <summary>
        /// Occurs when the mouse button is clicked on a node
        /// </summary>
        public event ImagesFolderNodeHandler ImageFolderNodeMouseDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.folderMouseDownHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.folderMouseDownHandler -= value; }
        }
        /// <summary>
        /// Invokes the OnNodeMouseDown-event-handler
        /// </summary>
        /// <param name="sender">引發事件的物件，一般是自身</param>
        /// <param name="e">事件本身引數</param>
        private void OnImageFolderNodeMouseDown(Object sender, ImagesFolderNodeEventArgs e)
        {
            if (this.folderMouseDownHandler != null)
            {
                folderMouseDownHandler(sender, e);
            }
        }

        /// <summary>
        /// Occurs when the mouse button is released on a node
        /// </summary>
        public event ImagesFolderNodeHandler ImageFolderNodeMouseUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.folderMouseUpHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.folderMouseUpHandler -= value; }
        }
        /// <summary>
        /// Invokes the OnNodeMouseUp-event-handler
        /// </summary>
        /// <param name="sender">引發事件的物件，一般是自身</param>
        /// <param name="e">事件本身引數</param>
        private void OnImageFolderNodeMouseUp(Object sender, ImagesFolderNodeEventArgs e)
        {
            if (this.folderMouseUpHandler != null)
            {
                folderMouseUpHandler(sender, e);
            }
        }

        /// <summary>
        /// Occurs when the mouse moves over a node
        /// </summary>
        public event ImagesFolderNodeHandler ImageFolderNodeMouseMove
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.folderMouseMoveHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.folderMouseMoveHandler -= value; }
        }
        /// <summary>
        /// Invokes the HandleRaiseNodeMouseMove-event-handler
        /// </summary>
        /// <param name="sender">引發事件的物件，一般是自身</param>
        /// <param name="e">事件本身引數</param>
        private void OnImageFolderNodeMouseMove(Object sender, ImagesFolderNodeEventArgs e)
        {
            if (this.folderMouseMoveHandler != null)
            {
                folderMouseMoveHandler(sender, e);
            }
        }

        /// <summary>
        /// Occurs when a node is mouse clicked
        /// </summary>
        public event ImagesFolderNodeHandler ImageFolderNodeMouseClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.folderClickHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.folderClickHandler -= value; }
        }
        /// <summary>
        /// Invokes the OnNodeMouseClick-event-handler
        /// </summary>
        /// <param name="sender">引發事件的物件，一般是自身</param>
        /// <param name="e">事件本身引數</param>
        private void OnImageFolderNodeMouseClick(Object sender, ImagesFolderNodeEventArgs e)
        {
            if (this.folderClickHandler != null)
            {
                folderClickHandler(sender, e);
            }
        }

        /// <summary>
        /// Occurs when a node is mouse double-clicked
        /// </summary>
        public event ImagesFolderDoubleClickNodeHandler ImageFolderNodeMouseDoubleClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.folderDoubleClickHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.folderDoubleClickHandler -= value; }
        }
        /// <summary>
        /// Invokes the OnNodeMouseDoubleClick-event-handler
        /// </summary>
        /// <param name="sender">引發事件的物件，一般是自身</param>
        /// <param name="e">事件本身引數</param>
        private void OnImageFolderNodeMouseDoubleClick(Object sender, ImagesFolderDoubleClickNodeEventArgs e)
        {
            if (this.folderDoubleClickHandler != null)
            {
                folderDoubleClickHandler(sender, e);
            }
        }

        /// <summary>
        /// Occurs when the selection has been dropped
        /// </summary>
        public event SelectionDroppedHandler SelectionDropped
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.selectionDroppedHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.selectionDroppedHandler -= value; }
        }
        /// <summary>
        /// Invokes the OnSelectionDropped-event-handler
        /// </summary>
        /// <param name="sender">引發事件的物件，一般是自身</param>
        /// <param name="e">事件本身引數</param>
        private void OnSelectionDropped(Object sender, SelectionDropEventArgs e)
        {
            if (this.selectionDroppedHandler != null)
            {
                selectionDroppedHandler(sender, e);
            }
        }
        #endregion EventHandler
        #endregion event超載

        /// <summary>
        /// 釋放資源
        /// </summary>
        /// <param name="disposing">為 true 時釋放受控資源</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.loadQueue != null)
                {
                    // loadQueue is aborted before the nodes are disposed, so it cannot keep
                    // working on a disposed tree.
                    this.loadQueue.Abort(AbortMethods.Aggresive);
                    this.loadQueue = null;
                }

                // After this the control must not be painted, because OnPaint reads root
                // without a check.
                Memory.DisposeObject(this.root);
                this.dropTargetNode = null;
                this.hoverNode = null;
                this.lastSelectedNode = null;
                this.selectionAnchorNode = null;
                Memory.DisposeObject(this.stylePreferences);

                if (this.components != null)
                {
                    this.components.Dispose();
                }

                Memory.DisposeObject(this.scrollTimer);

                this.selection = null;
            }

            base.Dispose(disposing);
        }

        #region Initialization
        /// <summary>
        /// 建立全新ImageFoldersTreeView
        /// </summary>
        private void InitializeComponent()
        {
            // 让 .NET 重新描画控件，当大小发生改变或刷新时。
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.Selectable | ControlStyles.ResizeRedraw, true);
            this.components = new Container();
        }
        #endregion Initialization

        /// <summary>
        /// 回傳目前Treeview狀態
        /// </summary>
        /// <returns>目前Treeview狀態</returns>
        public string[] GetCurrentTreeState()
        {
            // The result lists the full path of every expanded folder that has children, in tree
            // order. Feeding it to SetCurrentTreeState restores those folders.
            List<string> expandedPaths = new List<string>();
            this.CreateExpandedState(this.root, ref expandedPaths);

            return expandedPaths.ToArray();
        }
        /// <summary>
        /// 回傳目前Treeview狀態
        /// </summary>
        /// <param name="node">目標節點</param>
        /// <param name="state">狀態</param>
        private void CreateExpandedState(ImagesFolderNode node, ref List<string> state)
        {
            // The root is always walked but never recorded. A collapsed folder is not recorded and
            // its subtree is skipped. For example, if A is expanded and its child B is collapsed,
            // only A is stored, even if B's own children were expanded earlier.
            if ((!node.IsHavingChildren || node.Collapsed) && !node.IsRoot)
            {
                return;
            }

            if (!node.IsRoot)
            {
                state.Add(node.Info.FullName);
            }

            foreach (ImagesFolderNode child in node.SubFolders)
            {
                this.CreateExpandedState(child, ref state);
            }
        }

        /// <summary>
        /// 更改Treeview狀態
        /// </summary>
        /// <param name="state">狀態</param>
        public void SetCurrentTreeState(string[] state)
        {
            // A null state is ignored. Folders whose paths are not listed keep their current state
            // and are never collapsed here.
            if (state != null)
            {
                // With no folders there is nothing to walk, and SubFolders[0] would throw.
                if (this.root.SubFolders.Count == 0)
                {
                    return;
                }


                List<string> sortedList = new List<string>();
                sortedList.InsertRange(0, state);
                // Nodes are visited in GetNext order, and each matching path is expanded on the
                // spot. Matching is an exact, case-sensitive string comparison.
                for (ImagesFolderNode criterion = this.root.SubFolders[0]; criterion != null; criterion = criterion.GetNext())
                {
                    // List.Contains is a linear search, so the cost grows with the number of
                    // visited nodes times the number of stored paths.
                    if (sortedList.Contains(criterion.Info.FullName))
                    {
                        criterion.Collapsed = false;
                    }
                }
            }
        }
        /// <summary>
        /// 收起所有資料夾和資料夾內容
        /// </summary>
        public void CollapseAll()
        {
            // layoutSuspended is set only for the duration of the recursive collapse and is reset
            // before RecalculateLayout runs.
            this.layoutSuspended = true;
            this.CollapseSubFolders(this.root);
            this.layoutSuspended = false;
            this.RecalculateLayout();

            return;
        }
    }
}
