using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace ZalbeTia
{
    public sealed partial class ImageFoldersTreeView : System.Windows.Forms.Control
    {
        private void SetScrollbarProperties(ScrollBar scroll, k6svOU7YgTYk0EASFc p)
        {
            if (scroll.InvokeRequired)
            {
                // Scrollbar properties are always set on the control's UI thread, so layout may be
                // recalculated from another thread.
                Invoke(new WmWL5W6xrPjO8Ztpmc(SetScrollbarProperties), scroll, p);
                return;
            }

            scroll.Minimum = p.RO6kK11cv;
            scroll.Maximum = p.Y2N8Hn8Cx;
            scroll.LargeChange = p.hWeHM09Z8;
            scroll.SmallChange = p.gDfQxQksW;
            scroll.Visible = p.mPn3nlaWO;
        }

        private void DoScroll()
        {
            UpdateHOffset(true);
        }

        private void UpdateHOffset(bool useScrollAnimation)
        {
            int v = P6Ua83w5w.Value;
            // The target offset is the negative of the scroll value, because content moves up as
            // the bar moves down. The value that gets drawn is set here only when scrolling is not
            // animated.
            RpEwHZcaG = -v;
            if (useScrollAnimation && UseScrollEffect)
            {
                // The animation starts from the offset drawn right now, so a scroll made
                // mid-animation carries on from where the view stands.
                L2WWGTGje = W0ZvaSUhv;
                CA4XXeT3h = System.Environment.TickCount;
                pZ2zGAP7Z.Start();
            }
            else
            {
                // A jump with no animation stops any running tween, so the timer cannot overwrite
                // the offset just set.
                pZ2zGAP7Z.Stop();

                W0ZvaSUhv = RpEwHZcaG;
                Invalidate();
            }
        }

        private void scrollAnimation_Tick(object sender, EventArgs e)
        {
            int currentTime = System.Environment.TickCount;
            // The fraction of the animation that has passed, capped at 1 below. TickCount can
            // wrap, but subtracting start from now still gives the elapsed milliseconds.
            float elapsedTime = (float)(currentTime - CA4XXeT3h) / (float)eh;

            if (elapsedTime > 1)
                elapsedTime = 1;

            float lerp = Dranefen.General.Tween.Ease(TweenType, elapsedTime, TweenForce);
            // Interpolates from the offset where the animation started toward the target. At lerp
            // 0 it is the start offset, and at lerp 1 it is exactly the target, which lets the
            // equality check below stop the timer.
            W0ZvaSUhv = (int)(lerp * (RpEwHZcaG - L2WWGTGje) + L2WWGTGje);

            if (W0ZvaSUhv == RpEwHZcaG)
                pZ2zGAP7Z.Stop();

            this.Invalidate();
        }

        private void ScrollSkip(int delta)
        {
            ScrollSkip(delta, true);
        }

        private void ScrollSkip(int delta, bool useScrollAnimation)
        {
            if (delta < 0)
            {
                if (P6Ua83w5w.Value + delta > P6Ua83w5w.Minimum)
                    P6Ua83w5w.Value = P6Ua83w5w.Value + delta;
                else
                    P6Ua83w5w.Value = P6Ua83w5w.Minimum;
            }
            else
            {
                // WinForms caps a user-set Value at Maximum - LargeChange + 1, so scrolling down
                // stops there. Example: Maximum 500 and LargeChange 100 give a last Value of 401.
                if (P6Ua83w5w.Value + delta < P6Ua83w5w.Maximum - P6Ua83w5w.LargeChange + 1)
                    P6Ua83w5w.Value = P6Ua83w5w.Value + delta;
                else if (P6Ua83w5w.Maximum != 0)
                    P6Ua83w5w.Value = P6Ua83w5w.Maximum - P6Ua83w5w.LargeChange + 1;
            }

            UpdateHOffset(useScrollAnimation);
        }

        public void ScrollToNode(ImagesFolderNode node)
        {
            ScrollToNode(node, true);
        }

        public void ScrollToNode(ImagesFolderNode node, bool useScrollEffect)
        {
            // With no vertical bar the whole tree fits, so there is nothing to scroll.
            if (!P6Ua83w5w.Visible)
                return;

            int y = node.Location.Y;
            bool isBelow = y > P6Ua83w5w.Value;
            // When the node is below the current position, the value is shifted so the node ends
            // up at the bottom of the view rather than at the top.
            if (isBelow)
                y = y - (Height - FolderHeight - VerticalSpacing);

            // The value is clamped to the scrollbar's range so the Value assignment stays inside
            // Minimum and Maximum.
            if (y > P6Ua83w5w.Maximum - P6Ua83w5w.LargeChange - 1)
                y = P6Ua83w5w.Maximum - P6Ua83w5w.LargeChange - 1;
            else if (y < 0)
                y = 0;

            P6Ua83w5w.Value = y;
            UpdateHOffset(useScrollEffect);
        }

        private void vscrollbar_Scroll(object arg1, ScrollEventArgs arg2)
        {
            DoScroll();
        }

        private void vscrollbar_SetFocus(object sender, EventArgs e)
        {
            this.Focus();
        }

        private void hscrollbar_Scroll(object arg1, ScrollEventArgs arg2)
        {
            this.HorizontallOffset = QJaiXgQW8.Value;
        }

        private void hscrollbar_SetFocus(object sender, EventArgs e)
        {
            this.Focus();
        }

        private void UpdateViewPortForScrollbarsa()
        {
            k6svOU7YgTYk0EASFc vVScrollProperties = new k6svOU7YgTYk0EASFc();

            if (dqqkN8WMDT > Height)
            {
                vVScrollProperties.RO6kK11cv = 0;
                // Maximum includes five extra folder rows to match LargeChange. This lets the bar
                // reach the true bottom: the last reachable Value is Maximum - LargeChange + 1.
                vVScrollProperties.Y2N8Hn8Cx = dqqkN8WMDT - Height + FolderHeight * 5;
                vVScrollProperties.hWeHM09Z8 = FolderHeight * 5;
                vVScrollProperties.gDfQxQksW = FolderHeight;

                vVScrollProperties.mPn3nlaWO = true;

                // Shrinking content or growing the control can leave the view scrolled past the
                // end. The drawn offset is then snapped so the last row sits at the bottom.
                if (-VerticalOffset + Height > dqqkN8WMDT)
                {
                    pZ2zGAP7Z.Stop();
                    W0ZvaSUhv = -(dqqkN8WMDT - Height);
                }

                SetScrollbarProperties(P6Ua83w5w, vVScrollProperties);
            }
            else
            {
                vVScrollProperties.mPn3nlaWO = false;
                vVScrollProperties.RO6kK11cv = 0;
                vVScrollProperties.Y2N8Hn8Cx = 0;

                pZ2zGAP7Z.Stop();
                W0ZvaSUhv = 0;
            }

            SetScrollbarProperties(P6Ua83w5w, vVScrollProperties);
        }

        internal void NodeMaxX()
        {
            k6svOU7YgTYk0EASFc hVScrollProperties = new k6svOU7YgTYk0EASFc();
            int rightMaxNodeMargin = GetRightMaxNodeMargin();

            if (rightMaxNodeMargin > Width)
            {
                hVScrollProperties.mPn3nlaWO = true;
                hVScrollProperties.Y2N8Hn8Cx = rightMaxNodeMargin - Width;
                hVScrollProperties.hWeHM09Z8 = 10;
                hVScrollProperties.gDfQxQksW = 1;
            }
            else
            {
                hVScrollProperties.Y2N8Hn8Cx = 0;
                hVScrollProperties.mPn3nlaWO = false;
            }

            // The horizontal offset is clamped when the widest visible folder shrinks, so the view
            // is never left scrolled past the content.
            if (HorizontallOffset > hVScrollProperties.Y2N8Hn8Cx)
                HorizontallOffset = hVScrollProperties.Y2N8Hn8Cx;

            SetScrollbarProperties(QJaiXgQW8, hVScrollProperties);
        }

        public int HorizontallOffset
        {
            get { return em; }
            set
            {
                this.em = value;
                this.Invalidate();
            }
        }

        public int GetRightMaxNodeMargin()
        {
            return GetMaxNodeMargin(D59GPsw2r, 0);
        }

        private int GetMaxNodeMargin(ImagesFolderNode node, int rightMargin)
        {
            int newMargin = node.Location.X + node.Width;

            if (rightMargin < newMargin)
                rightMargin = node.Location.X + node.Width;

            // Collapsed children are skipped because they are not drawn. The root always counts
            // its children.
            if (!node.Collapsed || node.IsRoot)
            {
                foreach (ImagesFolderNode subnode in node.SubFolders)
                    rightMargin = GetMaxNodeMargin(subnode, rightMargin);
            }

            return rightMargin;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.Focus();

            hJQkYJrPpx = null;

            // Hit tests run in tree coordinates, so the vertical offset is removed from the mouse
            // position.
            Point p = new Point(e.X, e.Y - VerticalOffset);
            Akvkm8Qayn = p;
            // The press point in control coordinates is kept so that drag distance can be measured
            // in OnMouseMove.
            c2xk3rHWjP = e.Location;

            ImagesFolderNode n = this.D59GPsw2r.Search(p);

            if (n != null)
            {
                // The node gets the press first. When it takes the press itself, selection
                // handling is skipped here and on mouse up.
                this.N0Nk6DoHoG = !n.mKFIEpbih(e);
                this.Yf2kIc9Qa8 = true;

                if (N0Nk6DoHoG)
                {
                    if (Selection.Contains(n))
                    {
                        if (SelectionType == SelectionTypes.Multiple)
                        {
                            if (n.IsSelected)
                                n.Deselect();
                            else
                            {
                                n.Select();
                                ej = n;
                            }
                        }
                    }
                    else
                    {
                        switch (SelectionType)
                        {
                            case SelectionTypes.Single:
                                auoRcp6n0().Clear();
                                n.Select();
                                ej = n;
                                break;
                            case SelectionTypes.Range:
                            case SelectionTypes.MultipleRange:
                                List<ImagesFolderNode> nodes = D59GPsw2r.SubFolders;

                                if (nodes.Count > 0)
                                {
                                    // A range without an anchor starts from the first top-level
                                    // folder.
                                    if (ej == null)
                                        ej = D59GPsw2r.SubFolders[0];

                                    if ((object)ej != (object)n)
                                    {
                                        // Range mode replaces the selection, while MultipleRange
                                        // adds the range to it.
                                        if (SelectionType == SelectionTypes.Range)
                                            auoRcp6n0().Clear();

                                        es(ej, n);
                                    }
                                }
                                break;
                            case SelectionTypes.Multiple:
                                n.Select();
                                ej = n;
                                break;
                        }
                    }
                }

                // fire
                eu(this, new ImagesFolderNodeEventArgs(n, e));
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            int x = e.X;
            int y = e.Y + -1 * VerticalOffset;

            Point p = new Point(x, y);
            ImagesFolderNode node = D59GPsw2r.Search(p);

            if (node != null)
            {
                if (N0Nk6DoHoG)
                {
                    if (Selection.Contains(node))
                    {
                        // A left click on a node that is already selected in Single mode is
                        // settled on release, so a press that turns into a drag keeps the
                        // selection as it is.
                        if (e.Button == MouseButtons.Left
                            && SelectionType == SelectionTypes.Single)
                        {
                            auoRcp6n0().Clear();
                            node.Select();
                            ej = node;
                        }
                    }

                    if (e.Button == MouseButtons.Right)
                    {
                        ImagesFolderContextEventArgs eargs = new ImagesFolderContextEventArgs(node, e.Location);

                        et(this, eargs);

                        if (ImagesFolderContextMenu != null && !eargs.Cancel)
                            ImagesFolderContextMenu.Show(PointToScreen(e.Location));
                    }
                }

                NxDuDrDJu(this, new ImagesFolderNodeEventArgs(node, e));
            }

            // Press state is reset after every release, whether or not the release landed on a
            // node.
            Yf2kIc9Qa8 = false;
            N0Nk6DoHoG = true;

            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            int x = e.X;
            int y = e.Y + -1 * VerticalOffset;

            Point p = new Point(x, y);

            if ((e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
                && Yf2kIc9Qa8 && OmmkroPtsS.Count > 0)
            {
                // check drag
                int xe = System.Math.Abs(e.Location.X - c2xk3rHWjP.X);
                int ye = System.Math.Abs(e.Location.Y - c2xk3rHWjP.Y);

                // A drag starts only after the pointer moves past the threshold size on either
                // axis. The flag is cleared first so that one press starts at most one drag.
                if (xe >= nC2knGoD1G.Width || ye >= nC2knGoD1G.Height)
                {
                    Yf2kIc9Qa8 = false;

                    SelectionDropEventArgs args = new SelectionDropEventArgs(OmmkroPtsS, e);

                    DragDropEffects result = DoDragDrop(args, DragDropEffects.Link);

                    // The dropped selection is cleared only when the target accepted the link.
                    if (result == DragDropEffects.Link)
                    {
                        aTo2FObmn(this, args);
                        auoRcp6n0().Clear();
                        Invalidate();
                    }
                }
            }

            ImagesFolderNode nodex = this.D59GPsw2r.Search(p);

            if (nodex != null)
            {
                Cursor = CustomCursors.Hand;

                // The hover event fires only when the hovered node changes, not on every move.
                if ((object)HoverNode != (object)nodex)
                {
                    this.fITMSrDZD = nodex;
                    Invalidate();

                    ev(this, new ImagesFolderNodeEventArgs(nodex, e));
                }
                nodex.mL3nXufUa(e);
            }
            else
            {
                if (HoverNode != null)
                {
                    Cursor = CustomCursors.Default;
                    this.fITMSrDZD = null;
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

            n = D59GPsw2r.Search(p);

            if (n != null)
                ew(this, new ImagesFolderNodeEventArgs(n, e));

            Invalidate();
            base.OnMouseClick(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            int x = e.X;
            int y = e.Y + -1 * VerticalOffset;

            Point p = new Point(x, y);
            ImagesFolderNode n = this.D59GPsw2r.Search(p);

            if (n != null)
            {
                ImagesFolderDoubleClickNodeEventArgs eArgs = new ImagesFolderDoubleClickNodeEventArgs(n, e);
                VwmPyKPKp(this, eArgs);
                if (!eArgs.CancelCollapse)
                    n.XburJOESk(e);
            }
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.fITMSrDZD = null;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            int delta;
            // Each wheel notch scrolls five folder rows, whatever the size of the delta. Scrolling
            // down gives a positive delta.
            delta = e.Delta < 0 ? 1 : -1;
            ScrollSkip(delta * this.FolderHeight * 5);

            base.OnMouseWheel(e);
        }
    }
}
