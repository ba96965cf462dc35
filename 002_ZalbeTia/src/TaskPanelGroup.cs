/*
 * Stacks child task panels vertically in a WinForms panel, with padding as both margin and gap,
 * and makes each child as wide as the client area. Child window handles are kept in an array in
 * the order they were added, and positions are rebuilt from that array when a child resizes or is
 * removed, the group resizes, or AutoScroll changes. With AutoSize on, layout sets the group's
 * height from the children's total. BeginInit and EndInit bracket initialization, during which
 * collapsed panels count only their minimum height.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalbeTia.Editors;
using ZalbeTia.Design;
using System.Drawing.Design;

namespace ZalbeTia
{
    [ToolboxItem(true)]
    [Designer(typeof(GroupDesigner))]
    public sealed class TaskPanelGroup : Panel, ISupportInitialize
    {
        /// <summary>
        /// Insertion order in this array, not the order of Controls, decides the stacking order.
        /// </summary>
        IntPtr[] controlsHandles = { };
        bool autoSize;
        /// <summary>
        /// True only between BeginInit and EndInit.
        /// </summary>
        bool initInProgress;
        [DefaultValue(false)]
        public override bool AutoSize
        {
            get
            {
                return autoSize;
            }
            set
            {
                // AutoSizeChanged is raised on every assignment, even when the value is unchanged.
                autoSize = value;
                OnAutoSizeChanged(EventArgs.Empty);
            }
        }

        protected override void OnAutoSizeChanged(EventArgs e)
        {
            base.OnAutoSizeChanged(e);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            if (AutoSize)
                ResizeControlContainer();
            base.OnLayout(levent);
        }

        void ResizeControlContainer()
        {
            int expectedHeight = CalculateExpectedHeight();

            switch (AutoSizeMode)
            {
                case System.Windows.Forms.AutoSizeMode.GrowOnly:
                    // GrowOnly never shrinks the group, except during initialization, when the
                    // computed height is applied even if smaller.
                    if (this.Height < expectedHeight || initInProgress)
                        this.Height = expectedHeight;
                    break;
                case System.Windows.Forms.AutoSizeMode.GrowAndShrink:
                    this.Height = expectedHeight;
                    break;
            }
        }

        /// <summary>
        /// Example with padding 5 and two visible expanded panels of heights 100 and 40: 5 + (100 +
        /// 5) + (40 + 5) = 155.
        /// </summary>
        int CalculateExpectedHeight()
        {
            int top = Padding.Top;
            // Every child is cast to TaskPanel, so a child of another type throws
            // InvalidCastException here.
            foreach (TaskPanel item in Controls)
            {
                if (item.Visible)
                {
                    // Outside initialization every visible panel counts its real height; during
                    // it, a non-expanded panel counts MinimumSize.Height + Padding.Top + 1.
                    if (item.State == TaskPanelState.Expanded || !initInProgress)
                    {
                        Padding bottomPadding = Padding;
                        top += item.Height + bottomPadding.Top;
                    }
                    else
                        top += item.MinimumSize.Height + Padding.Top + 1;
                }
            }
            return top;
        }
        /// <summary>
        /// Padding of 5 on all sides, used as the outer margin and as the gap between panels.
        /// </summary>
        [DefaultValue(typeof(Padding), "5")]
        protected override Padding DefaultPadding
        {
            get
            {
                return new Padding(5);
            }
        }

        public override bool AutoScroll
        {
            get
            {
                return base.AutoScroll;
            }
            set
            {
                base.AutoScroll = value;
                RearrangeTaskPanelLocations();
            }
        }

        [Editor(typeof(TaskPanelCollectionEditor), typeof(UITypeEditor))]
        public Control.ControlCollection TaskPanels
        {
            get { return Controls; }
        }

        void TaskPanel_LayoutUpdated(object sender, EventArgs e)
        {
            RearrangeTaskPanelLocations();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            RearrangeTaskPanelLocations();
            base.OnSizeChanged(e);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            // A child's height change raises Resize, which restacks every panel below it.
            e.Control.Resize += new EventHandler(TaskPanel_Resize);
            Array.Resize<IntPtr>(ref controlsHandles, controlsHandles.Length + 1);
            controlsHandles[controlsHandles.Length - 1] = e.Control.Handle;
            base.OnControlAdded(e);
        }

        void TaskPanel_Resize(object sender, EventArgs e)
        {
            RearrangeTaskPanelLocations();
        }

        internal void RearrangeTaskPanelLocations()
        {
            if (Controls == null)
                return;

            var drawingRectangle = this.ClientRectangle;
            // AutoScrollPosition.Y is zero or negative, so scrolling shifts every child up by the
            // scroll offset.
            int top = Padding.Top + AutoScrollPosition.Y;
            int index = 1;
            foreach (IntPtr handle in controlsHandles)
            {
                var c = Control.FromHandle(handle);
                if (c != null && c.Visible)
                {
                    int width;
                    // With AutoScroll on and no vertical bar shown, the bar's width is reserved:
                    // client width 200, padding 5 each side and a 17-pixel bar give 173 instead of
                    // 190.
                    if (!VScroll && AutoScroll)
                        width = drawingRectangle.Width - Padding.Horizontal - SystemInformation.VerticalScrollBarWidth;
                    else
                        width = drawingRectangle.Width - Padding.Horizontal;

                    // Setting Width raises the child's Resize, which re-enters this method, so it
                    // is set only when it differs.
                    if (c.Width != width)
                        c.Width = width;
                    c.Location = new System.Drawing.Point(Padding.Left, top);
                    top += c.Height + Padding.Top;
                    if (index != Controls.Count)
                        index++;
                }
            }
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            var handles = controlsHandles;
            var control = e.Control;
            var handle = control.Handle;
            // If the removed handle is not found, the first entry whose control no longer exists
            // is removed instead; with neither, only the layout is redone.
            var eIndex = Array.IndexOf(handles, handle);
            if (eIndex < 0)
                eIndex = Array.FindIndex(handles, h => Control.FromHandle(h) == null);
            if (eIndex < 0)
            {
                RearrangeTaskPanelLocations();
                return;
            }
            // Later entries shift down by one so the stacking order of the remaining panels is
            // kept.
            for (int i = eIndex; i < controlsHandles.Length - 1; i++)
            {
                controlsHandles[i] = controlsHandles[i + 1];
            }
            Array.Resize<IntPtr>(ref controlsHandles, controlsHandles.Length - 1);
            RearrangeTaskPanelLocations();
        }
        /// <summary>
        /// Design time: outlines the group, which has no frame of its own.
        /// </summary>
        internal void DrawDesignTimeBorder()
        {
            DrawDesignTimeBorder(this);
        }

        /// <summary>
        /// Drawing through CreateGraphics is not kept and disappears on the next repaint; Width - 1
        /// and Height - 1 keep the right and bottom edges inside the control.
        /// </summary>
        internal static void DrawDesignTimeBorder(Control group)
        {
            using (System.Drawing.Graphics g = group.CreateGraphics())
            using (System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Gray))
            {
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                g.DrawRectangle(pen, 0, 0, group.Width - 1, group.Height - 1);
            }
        }

        public void BeginInit()
        {
            initInProgress = true;
        }

        public void EndInit()
        {
            // Resizing runs before the flag clears, so collapsed panels are measured at minimum
            // height and GrowOnly may shrink.
            if (AutoSize)
                ResizeControlContainer();
            initInProgress = false;
        }
    }
}
