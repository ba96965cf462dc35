/*
 * Handles vertical and horizontal scrolling of a custom-drawn folder tree, and turns mouse input
 * into selection, hover, drag, context-menu and click events. The vertical scrollbar value drives
 * vertical scrolling: ScrollSkip, ScrollToNode and the scroll handler set it, then UpdateHOffset
 * turns its negation into verticalOffset, either at once or through a timer-driven eased
 * animation. Mouse handlers convert client coordinates to tree coordinates by subtracting
 * VerticalOffset from Y, then hit-test with root.Search. OnMouseDown sets pressSelects and
 * dragging, OnMouseMove and OnMouseUp read them, and OnMouseUp resets them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace ZalbeTia
{
    public sealed partial class ImageFoldersTreeView : System.Windows.Forms.Control
    {
        /// <summary>
        /// Applies all five settings from a ScrollbarProperties value. When called off the UI
        /// thread, it re-invokes itself on the control's thread and returns, so the ScrollBar is
        /// only changed on that thread.
        /// </summary>
        private void SetScrollbarProperties(ScrollBar scroll, ScrollbarProperties p)
        {
            if (scroll.InvokeRequired)
            {
                Invoke(new SetScrollbarPropertiesHandler(SetScrollbarProperties), scroll, p);
                return;
            }

            scroll.Minimum = p.Minimum;
            scroll.Maximum = p.Maximum;
            scroll.LargeChange = p.LargeChange;
            scroll.SmallChange = p.SmallChange;
            scroll.Visible = p.Visible;
        }

        private void DoScroll()
        {
            UpdateHOffset(true);
        }

        /// <summary>
        /// Maps the scrollbar value to a content offset: a value of 120 gives a target of -120, so
        /// content is drawn 120 pixels higher. With animation requested and UseScrollEffect on, it
        /// records the start offset and time, and scrollAnimation_Tick moves toward the target.
        /// Otherwise it jumps straight there.
        /// </summary>
        private void UpdateHOffset(bool useScrollAnimation)
        {
            int v = vScrollBar.Value;
            scrollTargetOffset = -v;
            if (useScrollAnimation && UseScrollEffect)
            {
                scrollStartOffset = verticalOffset;
                scrollStartTime = System.Environment.TickCount;
                scrollTimer.Start();
            }
            else
            {
                // Stopping the timer keeps a running animation from overwriting this direct jump
                // on its next tick.
                scrollTimer.Stop();

                verticalOffset = scrollTargetOffset;
                Invalidate();
            }
        }

        private void scrollAnimation_Tick(object sender, EventArgs e)
        {
            int currentTime = System.Environment.TickCount;
            // Progress is the fraction of scrollTime that has passed in TickCount milliseconds.
            // For example, 150 ms into a 300 ms scroll gives 0.5. It is clamped to 1 so the ease
            // never overshoots its end.
            float elapsedTime = (float)(currentTime - scrollStartTime) / (float)scrollTime;

            if (elapsedTime > 1)
                elapsedTime = 1;

            float lerp = Dranefen.General.Tween.Ease(TweenType, elapsedTime, TweenForce);
            // Interpolates between start and target using the eased fraction. For example, start
            // 0, target -200 and lerp 0.25 give -50. The int cast truncates toward zero.
            verticalOffset = (int)(lerp * (scrollTargetOffset - scrollStartOffset) + scrollStartOffset);

            if (verticalOffset == scrollTargetOffset)
                scrollTimer.Stop();

            this.Invalidate();
        }

        private void ScrollSkip(int delta)
        {
            ScrollSkip(delta, true);
        }

        /// <summary>
        /// Keeps the new value in range. Negative deltas stop at Minimum. Positive deltas stop at
        /// Maximum - LargeChange + 1, the highest value a WinForms scrollbar lets the user reach:
        /// with Maximum 500 and LargeChange 100 that is 401. When Maximum is 0, an oversized
        /// positive delta leaves the value unchanged.
        /// </summary>
        private void ScrollSkip(int delta, bool useScrollAnimation)
        {
            if (delta < 0)
            {
                if (vScrollBar.Value + delta > vScrollBar.Minimum)
                    vScrollBar.Value = vScrollBar.Value + delta;
                else
                    vScrollBar.Value = vScrollBar.Minimum;
            }
            else
            {
                if (vScrollBar.Value + delta < vScrollBar.Maximum - vScrollBar.LargeChange + 1)
                    vScrollBar.Value = vScrollBar.Value + delta;
                else if (vScrollBar.Maximum != 0)
                    vScrollBar.Value = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
            }

            UpdateHOffset(useScrollAnimation);
        }

        public void ScrollToNode(ImagesFolderNode node)
        {
            ScrollToNode(node, true);
        }

        /// <summary>
        /// Does nothing while the vertical bar is hidden. A node above the current value is brought
        /// to the top of the view. A node below is placed near the bottom edge by subtracting the
        /// viewport height minus one folder row and the spacing. The result is clamped to
        /// 0..Maximum - LargeChange - 1.
        /// </summary>
        public void ScrollToNode(ImagesFolderNode node, bool useScrollEffect)
        {
            if (!vScrollBar.Visible)
                return;

            int y = node.Location.Y;
            // The scrollbar value equals the tree Y shown at the top of the viewport, so this
            // compares the node against the visible top.
            bool isBelow = y > vScrollBar.Value;
            if (isBelow)
                y = y - (Height - FolderHeight - VerticalSpacing);

            if (y > vScrollBar.Maximum - vScrollBar.LargeChange - 1)
                y = vScrollBar.Maximum - vScrollBar.LargeChange - 1;
            else if (y < 0)
                y = 0;

            vScrollBar.Value = y;
            UpdateHOffset(useScrollEffect);
        }

        private void vscrollbar_Scroll(object arg1, ScrollEventArgs arg2)
        {
            DoScroll();
        }

        /// <summary>
        /// Returns focus from the scrollbar to the tree control itself.
        /// </summary>
        private void vscrollbar_SetFocus(object sender, EventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// Horizontal scrolling is not animated; the property setter stores the value and repaints.
        /// </summary>
        private void hscrollbar_Scroll(object arg1, ScrollEventArgs arg2)
        {
            this.HorizontallOffset = hScrollBar.Value;
        }

        private void hscrollbar_SetFocus(object sender, EventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// Derives the vertical range from contentHeight. For example, contentHeight 1000, Height
        /// 400 and FolderHeight 20 give Maximum 700 and LargeChange 100. The reachable value is
        /// then 601, so the extra five rows in Maximum offset LargeChange and the content bottom
        /// can reach the control bottom.
        /// </summary>
        private void UpdateViewPortForScrollbars()
        {
            ScrollbarProperties vVScrollProperties = new ScrollbarProperties();

            if (contentHeight > Height)
            {
                vVScrollProperties.Minimum = 0;
                vVScrollProperties.Maximum = contentHeight - Height + FolderHeight * 5;
                vVScrollProperties.LargeChange = FolderHeight * 5;
                vVScrollProperties.SmallChange = FolderHeight;

                vVScrollProperties.Visible = true;

                // When the current offset leaves empty space below the content, for example after
                // nodes collapse, the animation is stopped and the offset snaps so the content
                // bottom meets the control bottom.
                if (-VerticalOffset + Height > contentHeight)
                {
                    scrollTimer.Stop();
                    verticalOffset = -(contentHeight - Height);
                }

                SetScrollbarProperties(vScrollBar, vVScrollProperties);
            }
            else
            {
                // Content fits, so the bar is hidden and the offset returns to 0, drawing content
                // from the top.
                vVScrollProperties.Visible = false;
                vVScrollProperties.Minimum = 0;
                vVScrollProperties.Maximum = 0;

                scrollTimer.Stop();
                verticalOffset = 0;
            }

            SetScrollbarProperties(vScrollBar, vVScrollProperties);
        }

        /// <summary>
        /// Sizes the horizontal bar from the right edge of the widest visible node. For example, a
        /// rightmost edge of 900 and Width 700 give Maximum 200. The offset is then clamped to the
        /// new Maximum so shrinking content does not stay scrolled past its end.
        /// </summary>
        internal void NodeMaxX()
        {
            ScrollbarProperties hVScrollProperties = new ScrollbarProperties();
            int rightMaxNodeMargin = GetRightMaxNodeMargin();

            if (rightMaxNodeMargin > Width)
            {
                hVScrollProperties.Visible = true;
                hVScrollProperties.Maximum = rightMaxNodeMargin - Width;
                hVScrollProperties.LargeChange = 10;
                hVScrollProperties.SmallChange = 1;
            }
            else
            {
                hVScrollProperties.Maximum = 0;
                hVScrollProperties.Visible = false;
            }

            if (HorizontallOffset > hVScrollProperties.Maximum)
                HorizontallOffset = hVScrollProperties.Maximum;

            SetScrollbarProperties(hScrollBar, hVScrollProperties);
        }

        public int HorizontallOffset
        {
            get { return horizontalOffset; }
            set
            {
                this.horizontalOffset = value;
                this.Invalidate();
            }
        }

        public int GetRightMaxNodeMargin()
        {
            return GetMaxNodeMargin(root, 0);
        }

        /// <summary>
        /// A depth-first walk that carries the largest Location.X + Width seen so far. It skips
        /// children of collapsed nodes, but always visits the root's children even if the root is
        /// marked collapsed.
        /// </summary>
        private int GetMaxNodeMargin(ImagesFolderNode node, int rightMargin)
        {
            int newMargin = node.Location.X + node.Width;

            if (rightMargin < newMargin)
                rightMargin = node.Location.X + node.Width;

            if (!node.Collapsed || node.IsRoot)
            {
                foreach (ImagesFolderNode subnode in node.SubFolders)
                    rightMargin = GetMaxNodeMargin(subnode, rightMargin);
            }

            return rightMargin;
        }

        /// <summary>
        /// Takes focus, clears selectionAnchorNode, and records the press in both tree and client
        /// coordinates. OnMouseMove measures the drag threshold against the client point.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.Focus();

            selectionAnchorNode = null;

            Point p = new Point(e.X, e.Y - VerticalOffset);
            mouseDownTreePoint = p;
            mouseDownPoint = e.Location;

            ImagesFolderNode n = this.root.Search(p);

            if (n != null)
            {
                // pressSelects is the negation of the node's own MouseDown result. When the node
                // reports it handled the press, selection changes are skipped here and in
                // OnMouseUp.
                this.pressSelects = !n.MouseDown(e);
                this.dragging = true;

                if (pressSelects)
                {
                    // Pressing an already-selected node toggles it only in Multiple mode. Single
                    // mode handles that case on release in OnMouseUp.
                    if (Selection.Contains(n))
                    {
                        if (SelectionType == SelectionTypes.Multiple)
                        {
                            if (n.IsSelected)
                                n.Deselect();
                            else
                            {
                                n.Select();
                                lastSelectedNode = n;
                            }
                        }
                    }
                    else
                    {
                        switch (SelectionType)
                        {
                            case SelectionTypes.Single:
                                SelectionItems.Clear();
                                n.Select();
                                lastSelectedNode = n;
                                break;
                            // Range modes select the span between lastSelectedNode and the pressed
                            // node through ToggleNodes. Range first clears the selection, while
                            // MultipleRange adds to it. Without a previous node, the span starts
                            // at the first top-level folder. lastSelectedNode is not updated here,
                            // so later range presses extend from the same node. Nothing happens
                            // when root has no subfolders.
                            case SelectionTypes.Range:
                            case SelectionTypes.MultipleRange:
                                List<ImagesFolderNode> nodes = root.SubFolders;

                                if (nodes.Count > 0)
                                {
                                    if (lastSelectedNode == null)
                                        lastSelectedNode = root.SubFolders[0];

                                    if (lastSelectedNode != n)
                                    {
                                        if (SelectionType == SelectionTypes.Range)
                                            SelectionItems.Clear();

                                        ToggleNodes(lastSelectedNode, n);
                                    }
                                }
                                break;
                            case SelectionTypes.Multiple:
                                n.Select();
                                lastSelectedNode = n;
                                break;
                        }
                    }
                }

                // fire
                OnImageFolderNodeMouseDown(this, new ImagesFolderNodeEventArgs(n, e));
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            int x = e.X;
            int y = e.Y + -1 * VerticalOffset;

            Point p = new Point(x, y);
            // Hit-tests again at the release point, which may be a different node from the one
            // pressed.
            ImagesFolderNode node = root.Search(p);

            if (node != null)
            {
                if (pressSelects)
                {
                    // In Single mode, a left release on an already-selected node reduces the
                    // selection to just that node.
                    if (Selection.Contains(node))
                    {
                        if (e.Button == MouseButtons.Left
                            && SelectionType == SelectionTypes.Single)
                        {
                            SelectionItems.Clear();
                            node.Select();
                            lastSelectedNode = node;
                        }
                    }

                    // A right release shows the context menu at the cursor unless no menu is
                    // assigned or an event handler sets Cancel.
                    if (e.Button == MouseButtons.Right)
                    {
                        ImagesFolderContextEventArgs eargs = new ImagesFolderContextEventArgs(node, e.Location);

                        OnImagesFolderContextMenuShowing(this, eargs);

                        if (ImagesFolderContextMenu != null && !eargs.Cancel)
                            ImagesFolderContextMenu.Show(PointToScreen(e.Location));
                    }
                }

                OnImageFolderNodeMouseUp(this, new ImagesFolderNodeEventArgs(node, e));
            }

            // Resets gesture state so the next press starts clean, even if the release happened
            // over empty space.
            dragging = false;
            pressSelects = true;

            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            int x = e.X;
            int y = e.Y + -1 * VerticalOffset;

            Point p = new Point(x, y);

            // A drag starts only while a button is held after pressing on a node, with something
            // selected, and after the pointer moves at least dragSize on either axis from the
            // press point. dragging is cleared first, so one press starts at most one drag.
            if ((e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
                && dragging && selection.Count > 0)
            {
                // check drag
                int xe = System.Math.Abs(e.Location.X - mouseDownPoint.X);
                int ye = System.Math.Abs(e.Location.Y - mouseDownPoint.Y);

                if (xe >= dragSize.Width || ye >= dragSize.Height)
                {
                    dragging = false;

                    SelectionDropEventArgs args = new SelectionDropEventArgs(selection, e);

                    // DoDragDrop returns only when the drag ends. Only a Link result raises
                    // SelectionDropped and then clears the selection.
                    DragDropEffects result = DoDragDrop(args, DragDropEffects.Link);

                    if (result == DragDropEffects.Link)
                    {
                        OnSelectionDropped(this, args);
                        SelectionItems.Clear();
                        Invalidate();
                    }
                }
            }

            // Over any node the cursor becomes a hand. The MouseMove event fires only when the
            // hovered node changes, while the node's own MouseMove receives every move. Leaving
            // all nodes restores the default cursor once.
            ImagesFolderNode nodex = this.root.Search(p);

            if (nodex != null)
            {
                Cursor = CustomCursors.Hand;

                if (HoverNode != nodex)
                {
                    this.hoverNode = nodex;
                    Invalidate();

                    OnImageFolderNodeMouseMove(this, new ImagesFolderNodeEventArgs(nodex, e));
                }
                nodex.MouseMove(e);
            }
            else
            {
                if (HoverNode != null)
                {
                    Cursor = CustomCursors.Default;
                    this.hoverNode = null;
                    Invalidate();
                }
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            int x = e.X;
            int y = e.Y - VerticalOffset;

            Point p = new Point(x, y);
            ImagesFolderNode n = null;

            // Repaints after every click, even one that hits no node.
            n = root.Search(p);

            if (n != null)
                OnImageFolderNodeMouseClick(this, new ImagesFolderNodeEventArgs(n, e));

            Invalidate();
            base.OnMouseClick(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            int x = e.X;
            int y = e.Y + -1 * VerticalOffset;

            Point p = new Point(x, y);
            ImagesFolderNode n = this.root.Search(p);

            if (n != null)
            {
                ImagesFolderDoubleClickNodeEventArgs eArgs = new ImagesFolderDoubleClickNodeEventArgs(n, e);
                OnImageFolderNodeMouseDoubleClick(this, eArgs);
                // The double-click event is raised first; only if no handler sets CancelCollapse
                // is the click passed on to the node.
                if (!eArgs.CancelCollapse)
                    n.Click(e);
            }
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.hoverNode = null;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            int delta;
            // Only the sign of Delta is used, so each wheel message scrolls five folder rows,
            // animated. Wheeling down, a negative Delta, raises the scrollbar value and moves
            // content up.
            delta = e.Delta < 0 ? 1 : -1;
            ScrollSkip(delta * this.FolderHeight * 5);

            base.OnMouseWheel(e);
        }
    }
}
