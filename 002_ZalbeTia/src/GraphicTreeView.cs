/*
 * Draws a tree of GraphicTreeNode objects itself, as fixed-height rows with a gap between them,
 * and maps mouse and keyboard input back onto those rows for selection, focus, expand and
 * collapse, dragging and scrolling. OnPaint walks the visible nodes from the root's first node
 * through NextVisibleNode. It records the rows it paints in drawnNodes and the widest text in
 * largestWidth, then recalculates both scroll bars from those values. GetNodeAt reuses drawnNodes
 * and the same row pitch (ItemHeight plus nodeSpace) to turn a point back into a node. Scroll bar
 * changes do not move the view directly: AbsoluteVScroll and AbsoluteHScroll store a start value,
 * target and tick count, set an ActiveEffects flag and start effectTimer, and the Invalidate
 * override here requests no repaint while that timer runs. Selection is spread over selectedNode,
 * focusedNode, rangeAnchorNode, the Selection collection and the nodes' own Select and Deselect
 * calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Timers;
using System.Runtime.CompilerServices;
using Dranefen.General;
using Dranefen.Skin;
using Cursors = System.Windows.Forms.Cursors;

namespace ZalbeTia
{
    public partial class GraphicTreeView : Control
    {
        /// <summary>
        /// Specifies the active scroll effects
        /// </summary>
        [Flags]
        public enum ActiveEffects
        {
            //No Effect
            None = 0x00,
            /// <summary>
            /// Set while a vertical scroll effect is pending; flags combine bitwise, so both
            /// effects can be active at once.
            /// </summary>
            VScroll = 0x01,
            /// <summary>
            /// Set while a horizontal scroll effect is pending; SetActiveEffects ORs it in and
            /// ClearActiveEffects masks it out.
            /// </summary>
            HScroll = 0x02
        }

        #region Members
            #region Internal
            //The main node to contain all subsequent nodes
            GraphicTreeNode rootNode;
            //The y-offset of the node currently being painted
            int paintY;
            //Pen with which the node connectors are drawn
            System.Drawing.Pen linePen;
            //The node with mouse hover
            GraphicTreeNode hoverNode;
            //The node whose plus/minus icon has mouse hover
            GraphicTreeNode plusMinusHoverNode;
            //Yes - Scroll effects are suspended
            bool effectsSuspended;
            //Width of the widest drawn node (used with horizontal scroll)
            int largestWidth;
            //The first node that will be the first one drawn (maybe not first visible)
            GraphicTreeNode firstDrawnNode;
            //Size of the plus/minus icon area
            Size plusMinusSize;
            //Yes - Vertical scroll by dragging with the middle mouse button
            bool middleDragScrolling;
            //Where the middle mouse button went down
            Point middleDragStart;
            //Vertical scroll offset when the middle mouse button went down
            int middleDragStartScroll;
            //The y-offset of the tree
            int vScrollOffset;
            /// <summary>
            /// Offset at the moment the current vertical effect started; AbsoluteVScroll copies
            /// vScrollOffset here.
            /// </summary>
            int vScrollStartValue;
            /// <summary>
            /// Clamped destination of the vertical effect; MoveFocusedNode steps from this target,
            /// so repeated key presses during an effect add up.
            /// </summary>
            int vScrollTarget;
            /// <summary>
            /// Environment.TickCount taken when the vertical effect started.
            /// </summary>
            int vScrollStartTime;
            //The x-offset of the tree
            int hScrollOffset;
            /// <summary>
            /// Offset at the moment the current horizontal effect started; AbsoluteHScroll copies
            /// hScrollOffset here.
            /// </summary>
            int hScrollStartValue;
            /// <summary>
            /// Clamped destination of the horizontal effect, produced by GetRealNewHScroll.
            /// </summary>
            int hScrollTarget;
            /// <summary>
            /// Environment.TickCount taken when the horizontal effect started.
            /// </summary>
            int hScrollStartTime;
            //Scroll effects currently running
            ActiveEffects activeEffects;
            //Half of the items that fit in the control
            int halfVisibleItems;
            //The selected node
            GraphicTreeNode selectedNode;
            //The node from which range selections start
            GraphicTreeNode rangeAnchorNode;
            //The node with the keyboard focus
            GraphicTreeNode focusedNode;
            //Yes - The selection was already changed when the mouse went down
            bool selectionChangedOnMouseDown;
            //Yes - The focus rectangle is drawn around the focused node
            bool showFocusRectangle;
            //Pen with which the focus rectangle is drawn
            System.Drawing.Pen focusPen;
            //Where the mouse button went down
            Point mouseDownLocation;
            //node currently being dragged with left mouse button
            GraphicTreeNode dragNode;
            //Added defaults for new properties
            Color backColor = Color.White;
            /// <summary>
            /// Returned by the ForeColor override; PaintNode colours text from the hover colour,
            /// the selection colour or node.ForeColor instead.
            /// </summary>
            Color foreColor = Color.Black;
            /// <summary>
            /// Pixels added per tree level in GetNodeXOffset and PaintNodeLines.
            /// </summary>
            int indent = 25;
            /// <summary>
            /// Row height in pixels; it also sets the side of the square image box in
            /// GetNodeImageBoxSize.
            /// </summary>
            int itemHeight = 50;
            Color lineColor = Color.LightGray;
            Size minimumSize = new Size(50, 50);
            string pathSeparator = c.w("XAA=");
            bool scrollable = true;
            bool showImages = true;
            bool showLines = true;
            bool showPlusMinus = true;
            //Horizontal Scroll Bar
            HScrollBar hScrollBar = new HScrollBar();
            //Vertical Scroll Bar
            VScrollBar vScrollBar = new VScrollBar();
            //Node String Formatting
            StringFormat stringFormat = new StringFormat();
            //Timer used for the scroll effects
            System.Timers.Timer effectTimer = new System.Timers.Timer();
            /// <summary>
            /// Duration for vertical scroll effects, exposed through VScrollTime.
            /// </summary>
            int vScrollTime = 1000;
            /// <summary>
            /// Duration for horizontal scroll effects; it has no public property here.
            /// </summary>
            int hScrollTime = 1000;
            //All nodes drawn in the last paint
            List<GraphicTreeNode> drawnNodes = new List<GraphicTreeNode>();
            //Currently selected node: multiSelection
            GraphicTreeNodeSelectionCollection selection = new GraphicTreeNodeSelectionCollection();

            #endregion

            #region Action Node Drawings
            //Color when node is selected
            Color selectedNodeBackColor = System.Drawing.SystemColors.Highlight;
            //Color when Text is selected
            Color selectedNodeForeColor = System.Drawing.SystemColors.HighlightText;
            //Color when you hover over a node
            Color hoverNodeBackColor = Color.FromArgb(50, 128, 128, 128);
            //Color when text is hovered over
            Color hoverNodeForeColor = Color.DimGray;
            //Space between nodes
            int nodeSpace = 5;
            #endregion

            #region Skin Bitmaps
            //Skin's + sign button (when hovered over)
            protected System.Drawing.Bitmap SkinPlusOnBitmap = global::Dranefen.Skin.Skin.Skin_PlusOn;
            //Skin's + sign button
            protected System.Drawing.Bitmap SkinPlusOffBitmap = global::Dranefen.Skin.Skin.Skin_PlusOff;
            //Skin's - sign button (when hovered over)
            protected System.Drawing.Bitmap SkinMinusOnBitmap = global::Dranefen.Skin.Skin.Skin_MinusOn;
            //Skin's - sign button
            protected System.Drawing.Bitmap SkinMinusOffBitmap = global::Dranefen.Skin.Skin.Skin_MinusOff;
            #endregion
            //Padding between plus/minus icons and the first column.
            int plusMinusHPadding = 10;
            #endregion

        #region General
        /// <summary>
        /// The constructor builds the hidden root node and then sets up the scroll bars, pens and
        /// timer, in that order.
        /// </summary>
        public GraphicTreeView()
        {
            // Selectable lets the control take focus for keyboard navigation; AllPaintingInWmPaint
            // with OptimizedDoubleBuffer paints through a back buffer without a separate
            // background erase; ResizeRedraw repaints the whole control on every size change.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable
                        | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // The root is never painted itself, because OnPaint starts from its FirstNode; its
            // child collection is what the Nodes property returns.
            rootNode = new GraphicTreeNode(this);
            rootNode.Expand();

            // Scroll bars are created first and added as child controls; PenInitialization then
            // also calls SizeInitialization, which reads the skin bitmap size.
            ScrollBarInitialization();
            PenInitialization();
            TimerInitialization();
        }

        /// <summary>
        /// Initializes the node string formatting and the pens with which to draw the lines.
        /// </summary>
        private void PenInitialization()
        {
            // Text is centred both ways inside the measured text box and ends with an ellipsis
            // when the box is too narrow.
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;

            // The LineColor setter writes its value through to this pen, so it relies on the pen
            // having been created here.
            linePen = new Pen(new SolidBrush(this.LineColor), 1);
            linePen.DashStyle = DashStyle.Solid;
            // Dotted one-pixel pen that PaintNode draws around nodeTextBounds of focusedNode while
            // showFocusRectangle is set.
            focusPen = new Pen(Color.Black, (float)1);
            focusPen.DashStyle = DashStyle.Dot;

            this.SizeInitialization();
        }

        /// <summary>
        /// Initializes the size of the plus/minus icon area.
        /// </summary>
        private void SizeInitialization()
        {
            // The plus/minus column is the minus bitmap width plus plusMinusHPadding, and its
            // height is the bitmap height; for a 16-pixel bitmap with padding 10 the column is 26
            // wide. PaintNode, GetNodeXOffset and GetNodeAt all measure from this size.
            int GSBwidth = SkinMinusOffBitmap.Width + plusMinusHPadding;
            plusMinusSize = new Size(GSBwidth, SkinMinusOffBitmap.Height);
            // Goes through the Invalidate override, so nothing is requested while the effect timer
            // runs.
            this.Invalidate();
        }
        #endregion

        #region Properties

        #region Internal
        /// <summary>
        /// True when VScrollBarConditions has enabled the vertical bar because the rows overflow;
        /// it gates paging keys, wheel scrolling and middle-button dragging.
        /// </summary>
        protected bool VScroll
        {
            get
            {
                return vScrollBar.Enabled;
            }
        }

        /// <summary>
        /// True when HScrollBarConditions has enabled the horizontal bar because the widest text
        /// overflows.
        /// </summary>
        protected bool HScroll
        {
            get
            {
                return hScrollBar.Enabled;
            }
        }
        #endregion

        #region Added New Properties

        /// <summary>
        /// Reports which scroll effects are currently flagged, as set by SetActiveEffects and
        /// ClearActiveEffects.
        /// </summary>
        [Browsable(false)]
        public ActiveEffects ActiveEffect
        {
            get
            {
                return activeEffects;
            }
        }

        /// <summary>
        /// Kept in its own field instead of in the base control; PaddingCorner fills the scroll bar
        /// corner with it. Setting it requests no repaint.
        /// </summary>
        [DefaultValue(typeof(Color), "White")]
        public override Color BackColor
        {
            get
            {
                return backColor;
            }
            set
            {
                backColor = value;
            }
        }

        /// <summary>
        /// Kept only for the designer: the getter and setter pass straight to the base control.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override ImageLayout BackgroundImageLayout
        {
            get
            {
                return base.BackgroundImageLayout;
            }
            set
            {
                base.BackgroundImageLayout = value;
            }
        }

        bool checkBoxes;
        [DefaultValue(false)]
        public bool CheckBoxes
        {
            get
            {
                return checkBoxes;
            }
            set
            {
                checkBoxes = value;
            }
        }

        /// <summary>
        /// Keeps its own field and raises OnContextMenuChanged only when a different reference is
        /// assigned, so assigning the same menu again raises nothing.
        /// </summary>
        ContextMenu contextMenu;
        public override ContextMenu ContextMenu
        {
            get
            {
                return contextMenu;
            }
            set
            {
                if (value != contextMenu)
                {
                    contextMenu = value;
                    OnContextMenuChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Same pattern as ContextMenu; OnMouseUp shows this strip on a right click when
        /// ContextMenuStripShow has handlers and none of them cancels.
        /// </summary>
        ContextMenuStrip contextMenuStrip;
        public override ContextMenuStrip ContextMenuStrip
        {
            get
            {
                return contextMenuStrip;
            }
            set
            {
                if (value != contextMenuStrip)
                {
                    contextMenuStrip = value;
                    OnContextMenuStripChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// A new control with no explicit size starts at 100 by 200 pixels.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(100, 200);
            }
        }

        /// <summary>
        /// Always reports true, which matches the OptimizedDoubleBuffer style set in the
        /// constructor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool DoubleBuffered
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Stored in its own field instead of in the base control, and setting it requests no
        /// repaint.
        /// </summary>
        [DefaultValue(typeof(Color), "Black")]
        public override Color ForeColor
        {
            get
            {
                return foreColor;
            }
            set
            {
                foreColor = value;
            }
        }

        /// <summary>
        /// When true, PaintNode fills the background across the whole control width, and GetNodeAt
        /// accepts any x on a row instead of only the icon, image and text span.
        /// </summary>
        bool fullRowSelect;
        [DefaultValue(false)]
        public bool FullRowSelect
        {
            get
            {
                return fullRowSelect;
            }
            set
            {
                fullRowSelect = value;
            }
        }

        /// <summary>
        /// When true, selected nodes paint with their hover or own colours instead of the selection
        /// colours; the setter repaints at once.
        /// </summary>
        bool hideSelection;
        [DefaultValue(false)]
        public bool HideSelection
        {
            get
            {
                return hideSelection;
            }
            set
            {
                hideSelection = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Pixels per level. Values from 0 to 32000 inclusive are accepted; anything else throws
        /// and leaves the old indent in place.
        /// </summary>
        [DefaultValue(25)]
        [Localizable(true)]
        public int Indent
        {
            get
            {
                return indent;
            }
            set
            {
                if (value < 0 || value > 32000)
                    throw new ArgumentOutOfRangeException(c.w("SQBuAGQAZQBuAHQA"));

                indent = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Accepted range is 16 to 1000 inclusive. An out-of-range value throws before
        /// SizeInitialization runs, so the old height stays. A valid value is followed by a repaint
        /// request through SizeInitialization.
        /// </summary>
        [DefaultValue(50)]
        public int ItemHeight
        {
            get
            {
                return itemHeight;
            }
            set
            {
                if (value >= 16 && value <= 1000)
                    itemHeight = value;
                else
                    throw new ArgumentOutOfRangeException(c.w("SQB0AGUAbQBIAGUAaQBnAGgAdAA="));

                this.SizeInitialization();
            }
        }

        /// <summary>
        /// Updates both the field and the live pen, so the next paint uses the new colour without
        /// rebuilding linePen.
        /// </summary>
        [DefaultValue(typeof(Color), "LightGray")]
        public Color LineColor
        {
            get
            {
                return lineColor;
            }
            set
            {
                lineColor = value;
                linePen.Color = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The getter always reports the fixed 50 by 50 size held in minimumSize.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Size MinimumSize
        {
            get
            {
                return minimumSize;
            }
        }

        /// <summary>
        /// The top-level nodes are the children of the hidden root, so adding to this collection
        /// adds first-level rows.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [Localizable(true)]
        [MergableProperty(false)]
        [Browsable(false)]
        public GraphicTreeNodeCollection Nodes
        {
            get
            {
                return rootNode.Nodes;
            }
        }

        /// <summary>
        /// The setter discards its value, so Padding always reads back whatever the base control
        /// holds.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Padding Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                //Hide Padding Because Control is finiky with it
            }
        }

        [DefaultValue("\\")]
        public string PathSeparator
        {
            get
            {
                return pathSeparator;
            }
            set
            {
                pathSeparator = value;
            }
        }

        /// <summary>
        /// When false, both bar-conditions methods hide their bars and return before touching the
        /// scroll offsets.
        /// </summary>
        [DefaultValue(true)]
        public bool Scrollable
        {
            get
            {
                return scrollable;
            }
            set
            {
                scrollable = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The setter first clears selection across the whole tree, so assigning a node leaves
        /// exactly that node selected, plus whatever its Select call adds.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public GraphicTreeNode SelectedNode
        {
            get
            {
                return selectedNode;
            }
            set
            {
                rootNode.Deselect(true);
                if (value != null)
                {
                    selectedNode = value;
                    selectedNode.Select();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GraphicTreeNodeSelectionCollection Selection
        {
            get
            {
                return selection;
            }
        }

        /// <summary>
        /// Read from the static ModifierKeys at the moment of the call and matched exactly:
        /// Ctrl+Shift gives MultipleRange, Ctrl alone Multiple, Shift alone Range, and every other
        /// combination, Alt ones included, gives Single. Two reads in one handler can differ if
        /// keys change in between.
        /// </summary>
        [Browsable(false)]
        public SelectionTypes SelectionType
        {
            get
            {
                switch (ModifierKeys)
                {
                    case Keys.Shift | Keys.Control:
                        return SelectionTypes.MultipleRange;

                    case Keys.Control:
                        return SelectionTypes.Multiple;

                    case Keys.Shift:
                        return SelectionTypes.Range;
                }

                return SelectionTypes.Single;
            }
        }

        /// <summary>
        /// Turning images off makes GetNodeImageBoxSize return an empty size, so text moves left
        /// into the space the image box used.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowImages
        {
            get
            {
                return showImages;
            }
            set
            {
                showImages = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// No repaint is requested here; the change shows on the next paint.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowLines
        {
            get
            {
                return showLines;
            }
            set
            {
                showLines = value;
            }
        }

        [DefaultValue(true)]
        public bool ShowPlusMinus
        {
            get
            {
                return showPlusMinus;
            }
            set
            {
                showPlusMinus = value;
            }
        }

        [Bindable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Returns the first row painted in the last OnPaint, which may sit partly above the top
        /// edge; it is null before the first paint or when nothing was drawn.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public GraphicTreeNode TopNode
        {
            get
            {
                if (drawnNodes.Count == 0)
                    return null;

                foreach (GraphicTreeNode node in drawnNodes)
                {
                    return node;
                }
                return null;
            }
        }

        /// <summary>
        /// Rows that fit above the horizontal bar, rounded up so a partly shown row counts. With
        /// Height 200, a 17-pixel bar height and pitch 55: 183 / 55 is about 3.33, giving 4. The
        /// system bar height is subtracted whether or not the bar is shown.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int VisibleCount
        {
            get
            {
                float horizontalScrollBarHeight = this.Height - SystemInformation.HorizontalScrollBarHeight;
                int itemHeight = ItemHeight;
                int nodespace = NodeSpace;
                return (int)Math.Ceiling(horizontalScrollBarHeight / (itemHeight + nodespace));
            }
        }

        /// <summary>
        /// Duration stored for vertical scroll effects; it is only stored and returned here.
        /// </summary>
        [DefaultValue(1000)]
        public int VScrollTime
        {
            get
            {
                return vScrollTime;
            }
            set
            {
                vScrollTime = value;
            }
        }

        [DefaultValue(typeof(Color), "Highlight")]
        public Color SelectedNodeBackColor
        {
            get
            {
                return selectedNodeBackColor;
            }
            set
            {
                selectedNodeBackColor = value;
            }
        }

        [DefaultValue(typeof(Color), "HighlightText")]
        public Color SelectedNodeForeColor
        {
            get
            {
                return selectedNodeForeColor;
            }
            set
            {
                selectedNodeForeColor = value;
            }
        }

        [DefaultValue(typeof(Color), "50, 128, 128, 128")]
        public Color HoverNodeBackColor
        {
            get
            {
                return hoverNodeBackColor;
            }
            set
            {
                hoverNodeBackColor = value;
            }
        }

        [DefaultValue(typeof(Color), "DimGray")]
        public Color HoverNodeForeColor
        {
            get
            {
                return hoverNodeForeColor;
            }
            set
            {
                hoverNodeForeColor = value;
            }
        }

        /// <summary>
        /// Gap in pixels between rows, added to ItemHeight to form the row pitch used in painting,
        /// hit testing and scroll sizes. No range check is made.
        /// </summary>
        [DefaultValue(5)]
        public int NodeSpace
        {
            get
            {
                return nodeSpace;
            }
            set
            {
                nodeSpace = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Padding between plus/minus icons and the first column.
        /// </summary>
        public int PlusMinusHPadding
        {
            // Setting this does not recompute plusMinusSize; the stored column width changes only
            // the next time SizeInitialization runs, while PaintNode uses the new padding at once
            // to place the icon.
            get
            {
                return plusMinusHPadding;
            }
            set
            {
                plusMinusHPadding = value;
            }
        }
        #endregion
        #endregion

        #region Events
        /// <summary>
        /// Each event below keeps its own delegate field, and its add and remove accessors are
        /// marked Synchronized, so subscription changes on one instance run one at a time. Where
        /// this file raises an event, it does so through the matching On method further down.
        /// </summary>
        EventHandler itemHeightChanged;

        /// <summary>
        /// Event handler
        /// </summary>
        public event EventHandler ItemHeightChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { itemHeightChanged = (EventHandler)System.Delegate.Combine(itemHeightChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { itemHeightChanged = (EventHandler)System.Delegate.Remove(itemHeightChanged, value); }
        }

        GraphicTreeViewEventHandler afterCheck;
        public event GraphicTreeViewEventHandler AfterCheck
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { afterCheck = (GraphicTreeViewEventHandler)System.Delegate.Combine(afterCheck, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { afterCheck = (GraphicTreeViewEventHandler)System.Delegate.Remove(afterCheck, value); }
        }

        GraphicTreeViewEventHandler afterCollapse;
        public event GraphicTreeViewEventHandler AfterCollapse
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { afterCollapse = (GraphicTreeViewEventHandler)System.Delegate.Combine(afterCollapse, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { afterCollapse = (GraphicTreeViewEventHandler)System.Delegate.Remove(afterCollapse, value); }
        }

        GraphicTreeViewEventHandler afterExpand;
        public event GraphicTreeViewEventHandler AfterExpand
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { afterExpand = (GraphicTreeViewEventHandler)System.Delegate.Combine(afterExpand, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { afterExpand = (GraphicTreeViewEventHandler)System.Delegate.Remove(afterExpand, value); }
        }

        GraphicTreeViewEventHandler afterSelect;
        public event GraphicTreeViewEventHandler AfterSelect
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { afterSelect = (GraphicTreeViewEventHandler)System.Delegate.Combine(afterSelect, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { afterSelect = (GraphicTreeViewEventHandler)System.Delegate.Remove(afterSelect, value); }
        }

        EventHandler backgroundImageChanged;
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public event EventHandler BackgroundImageChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { backgroundImageChanged = (EventHandler)System.Delegate.Combine(backgroundImageChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { backgroundImageChanged = (EventHandler)System.Delegate.Remove(backgroundImageChanged, value); }
        }

        EventHandler backgroundImageLayoutChanged;
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler BackgroundImageLayoutChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { backgroundImageLayoutChanged = (EventHandler)System.Delegate.Combine(backgroundImageLayoutChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { backgroundImageLayoutChanged = (EventHandler)System.Delegate.Remove(backgroundImageLayoutChanged, value); }
        }

        GraphicTreeViewCancelEventHandler beforeCheck;
        public event GraphicTreeViewCancelEventHandler BeforeCheck
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { beforeCheck = (GraphicTreeViewCancelEventHandler)System.Delegate.Combine(beforeCheck, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { beforeCheck = (GraphicTreeViewCancelEventHandler)System.Delegate.Remove(beforeCheck, value); }
        }

        GraphicTreeViewCancelEventHandler beforeCollapse;
        public event GraphicTreeViewCancelEventHandler BeforeCollapse
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { beforeCollapse = (GraphicTreeViewCancelEventHandler)System.Delegate.Combine(beforeCollapse, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { beforeCollapse = (GraphicTreeViewCancelEventHandler)System.Delegate.Remove(beforeCollapse, value); }
        }

        GraphicTreeViewCancelEventHandler beforeExpand;
        public event GraphicTreeViewCancelEventHandler BeforeExpand
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { beforeExpand = (GraphicTreeViewCancelEventHandler)System.Delegate.Combine(beforeExpand, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { beforeExpand = (GraphicTreeViewCancelEventHandler)System.Delegate.Remove(beforeExpand, value); }
        }

        GraphicTreeViewCancelEventHandler beforeSelect;
        public event GraphicTreeViewCancelEventHandler BeforeSelect
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { beforeSelect = (GraphicTreeViewCancelEventHandler)System.Delegate.Combine(beforeSelect, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { beforeSelect = (GraphicTreeViewCancelEventHandler)System.Delegate.Remove(beforeSelect, value); }
        }

        GraphicTreeDrawNodeEventHandler drawNode;
        public event GraphicTreeDrawNodeEventHandler DrawNode
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { drawNode = (GraphicTreeDrawNodeEventHandler)System.Delegate.Combine(drawNode, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { drawNode = (GraphicTreeDrawNodeEventHandler)System.Delegate.Remove(drawNode, value); }
        }

        ItemDragEventHandler itemDrag;
        public event ItemDragEventHandler ItemDrag
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { itemDrag = (ItemDragEventHandler)System.Delegate.Combine(itemDrag, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { itemDrag = (ItemDragEventHandler)System.Delegate.Remove(itemDrag, value); }
        }

        GraphicTreeNodeMouseClickEventHandler nodeMouseClick;
        public event GraphicTreeNodeMouseClickEventHandler NodeMouseClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { nodeMouseClick = (GraphicTreeNodeMouseClickEventHandler)System.Delegate.Combine(nodeMouseClick, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { nodeMouseClick = (GraphicTreeNodeMouseClickEventHandler)System.Delegate.Remove(nodeMouseClick, value); }
        }

        GraphicTreeNodeMouseClickEventHandler nodeMouseDoubleClick;
        public event GraphicTreeNodeMouseClickEventHandler NodeMouseDoubleClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { nodeMouseDoubleClick = (GraphicTreeNodeMouseClickEventHandler)System.Delegate.Combine(nodeMouseDoubleClick, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { nodeMouseDoubleClick = (GraphicTreeNodeMouseClickEventHandler)System.Delegate.Remove(nodeMouseDoubleClick, value); }
        }

        GraphicTreeNodeMouseHoverEventHandler nodeMouseHover;
        public event GraphicTreeNodeMouseHoverEventHandler NodeMouseHover
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { nodeMouseHover = (GraphicTreeNodeMouseHoverEventHandler)System.Delegate.Combine(nodeMouseHover, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { nodeMouseHover = (GraphicTreeNodeMouseHoverEventHandler)System.Delegate.Remove(nodeMouseHover, value); }
        }

        EventHandler paddingChanged;
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public event EventHandler PaddingChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { paddingChanged = (EventHandler)System.Delegate.Combine(paddingChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { paddingChanged = (EventHandler)System.Delegate.Remove(paddingChanged, value); }
        }

        EventHandler rightToLeftLayoutChanged;
        public event EventHandler RightToLeftLayoutChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { rightToLeftLayoutChanged = (EventHandler)System.Delegate.Combine(rightToLeftLayoutChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { rightToLeftLayoutChanged = (EventHandler)System.Delegate.Remove(rightToLeftLayoutChanged, value); }
        }

        EventHandler textChanged;
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public event EventHandler TextChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { textChanged = (EventHandler)System.Delegate.Combine(textChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { textChanged = (EventHandler)System.Delegate.Remove(textChanged, value); }
        }
        #endregion

        #region Overridden Methods

        //Method Collapse All
        //Collapses all nodes in treeview
        //param null
        //return void
        public void CollapseAll()
        {
            // Only the top-level nodes are visited, each with Collapse(false); what happens to
            // deeper nodes depends on that node method.
            foreach (GraphicTreeNode node in this.Nodes)
            {
                node.Collapse(false);
            }
        }

        /// <summary>
        /// The effect timer is stopped and released on both the disposing and the finalizer path;
        /// pens and the StringFormat are released only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            effectTimer.Stop();
            effectTimer.Dispose();
            if (disposing)
            {
                linePen.Dispose();
                focusPen.Dispose();
                stringFormat.Dispose();
            }
            base.Dispose(disposing);
        }

        //Method Expand All
        //Expands all nodes in treeview
        //param null
        //return void
        public void ExpandAll()
        {
            // Delegates to each top-level node's ExpandAll, which handles its own subtree.
            foreach (GraphicTreeNode node in this.Nodes)
            {
                node.ExpandAll();
            }
        }

        public GraphicTreeNode GetNodeAt(Point pt)
        {
            return GetNodeAt(pt.X, pt.Y);
        }

        /// <summary>
        /// Returns null when the point falls on a plus/minus icon, so callers such as OnMouseUp and
        /// OnMouseDoubleClick see only hits on a node's own area. For example, double-clicking an
        /// expander raises no NodeMouseDoubleClick.
        /// </summary>
        public GraphicTreeNode GetNodeAt(int x, int y)
        {
            bool ignored;

            GraphicTreeNode node = GetNodeAt(x, y, out ignored);

            if (ignored)
                return null;
            else
                return node;
        }

        /// <summary>
        /// Counts come from the hidden root, so the root itself is not part of its own subtree
        /// count as far as this call goes.
        /// </summary>
        public int GetNodeCount(bool includeSubTrees)
        {
            return rootNode.GetNodeCount(includeSubTrees);
        }

        /// <summary>
        /// While suspended, AbsoluteVScroll and AbsoluteHScroll copy the bar value into the offset
        /// at once instead of starting an effect. The bar-conditions methods wrap their Maximum
        /// changes in this, because the scroll bar may adjust Value and raise ValueChanged when
        /// Maximum changes.
        /// </summary>
        public void SuspendEffects()
        {
            effectsSuspended = true;
        }

        public void ResumeEffects()
        {
            effectsSuspended = false;
        }

        /// <summary>
        /// The control's Name is formatted into the format string that c.w returns.
        /// </summary>
        public override string ToString()
        {
            return string.Format(c.w("RwByAGEAcABoAGkAYwBUAHIAZQBlAE4AbwBkAGUAOgAgAHsAMAB9AA=="), Name);
        }

        /// <summary>
        /// This hides the base method instead of overriding it, so only calls made through this
        /// type are suppressed while effectTimer is enabled. Framework repaints, such as those from
        /// ResizeRedraw, still reach the base control.
        /// </summary>
        public new void Invalidate()
        {
            if (!effectTimer.Enabled)
                base.Invalidate();
        }

        /// <summary>
        /// Method Select Range
        /// Selects nodes from firstNode to secondNode
        /// </summary>
        /// <param name="firstNode">the first node to select</param>
        /// <param name="secondNode">the second node to select</param>
        public void SelectRange(GraphicTreeNode firstNode, GraphicTreeNode secondNode)
        {
            //Chronoligally find the first node
            GetFirstNode(ref firstNode, ref secondNode);

            // The end node is selected first, then the walk selects each visible node from the
            // start up to it. For rows A, B, C, D, passing D and A selects D, then A, B and C. If
            // the end is never reached, the walk runs to the last visible node and stops when
            // NextVisibleNode is null.
            GraphicTreeNode current = firstNode;
            secondNode.Select();

            //Select first node and then pass to the next node until node2 is reached
            while (current != null && current != secondNode)
            {
                current.Select();
                current = current.NextVisibleNode;
            }
        }
        #endregion

        #region Action Methods
        /// <summary>
        /// Get First Node
        /// Orders the two nodes so that firstNode is the one shown first
        /// </summary>
        /// <param name="firstNode">the first node to compare</param>
        /// <param name="secondNode">the second node to compare</param>
        private void GetFirstNode(ref GraphicTreeNode firstNode, ref GraphicTreeNode secondNode)
        {
            // Both nodes are lifted to a shared depth and then to siblings under a common parent,
            // and the sibling Index values decide the order; the parameters are swapped only when
            // the second node comes first. Both nodes must be in this tree, since the climb
            // follows Parent until the parents match.
            GraphicTreeNode current = firstNode;
            GraphicTreeNode current2 = secondNode;

            // The first node is the shallower one: lift the second node. If the first node is an
            // ancestor of the second, both climbs meet at the same node, the indexes are equal and
            // no swap happens, so the ancestor stays first.
            if (current.Level < current2.Level)
            {
                // Find common depth
                while (current2.Level != current.Level)
                {
                    current2 = current2.Parent;
                }
                while (current.Parent != current2.Parent)
                {
                    current = current.Parent;
                    current2 = current2.Parent;
                }

                if (current.Index > current2.Index)
                {
                    GraphicTreeNode temp = firstNode;
                    firstNode = secondNode;
                    secondNode = temp;
                }
            }
            else
            {
                // Find common depth
                while (current.Level != current2.Level)
                {
                    // Equal or deeper first node: lift it to the second node's level; for equal
                    // levels this loop does not run.
                    current = current.Parent;
                }
                while (current2.Parent != current.Parent)
                {
                    current = current.Parent;
                    current2 = current2.Parent;
                }

                // Equal climbed nodes mean the second node is an ancestor of the first, so it
                // comes first. For example, a first node at level 3 under P (level 2, index 1) and
                // a second node at level 2 with index 0 and the same parent as P: the first climbs
                // to P, 0 < 1, and the two are swapped.
                if (current == current2 || current2.Index < current.Index)
                {
                    GraphicTreeNode temp = secondNode;
                    secondNode = firstNode;
                    firstNode = temp;
                }
            }
        }

        /// <summary>
        /// Moves the keyboard focus to the previous or next visible node
        /// </summary>
        /// <param name="up">true to move to the previous node, false to move to the next node</param>
        private void MoveFocusedNode(bool up)
        {
            // Does nothing when the tree has no top-level nodes. Otherwise it shows the focus
            // rectangle, steps the focus one visible node, scrolls when the new focus reports not
            // IsVisible, and extends a range selection when Shift is held.
            if (Nodes.Count > 0)
            {
                showFocusRectangle = true;

                if (focusedNode == null)
                {
                    // The first key press with no focus starts at the first node and resets the
                    // bar to the top; setting Value raises ValueChanged, which starts a scroll
                    // effect.
                    focusedNode = Nodes[0];
                    vScrollBar.Value = 0;
                }

                if (up)
                {
                    // At the first visible node the focus stays where it is.
                    if (focusedNode.PreviousVisibleNode != null)
                        this.focusedNode = focusedNode.PreviousVisibleNode;

                    // Scrolls from the pending target, not the current offset, by two row heights
                    // without the gap: 100 pixels for ItemHeight 50. The result is clamped to the
                    // bar's range.
                    if (!focusedNode.IsVisible)
                        vScrollBar.Value = GetRealNewVScroll(vScrollTarget - ItemHeight * 2);
                    else
                        Invalidate();
                }
                else
                {
                    // At the last visible node the focus stays where it is.
                    if (focusedNode.NextVisibleNode != null)
                        this.focusedNode = focusedNode.NextVisibleNode;

                    if (!focusedNode.IsVisible)
                        vScrollBar.Value = GetRealNewVScroll(vScrollTarget + ItemHeight * 2);
                    else
                        Invalidate();
                }

                // With Shift the range runs from the anchor to the new focus; plain Shift clears
                // the old selection first, Ctrl+Shift adds to it.
                if (SelectionType == SelectionTypes.Range ||
                    SelectionType == SelectionTypes.MultipleRange)
                {
                    if (SelectionType == SelectionTypes.Range)
                        rootNode.Deselect(true);

                    if (focusedNode != null && rangeAnchorNode != null)
                        SelectRange(rangeAnchorNode, focusedNode);
                }
            }
        }
        #endregion

        #region Scrolling Implementation
        #region Scrolling initialization
        /// <summary>
        /// Method Scroll Bar Initialization
        /// Initialization of the scroll bars
        /// </summary>
        private void ScrollBarInitialization()
        {
            // Both bars start hidden; the bar-conditions methods called from OnPaint make them
            // visible.
            hScrollBar.Visible = false;
            hScrollBar.SmallChange = 10;

            // Bar movement does not change the view directly: each ValueChanged goes through
            // AbsoluteHScroll or AbsoluteVScroll, which start an effect or copy the value.
            hScrollBar.ValueChanged += new EventHandler(HScrollBar_ValueChanged);

            vScrollBar.Visible = false;
            vScrollBar.ValueChanged += new EventHandler(VScrollBar_ValueChanged);

            // As child controls, the bars are drawn by themselves on top of the rows painted in
            // OnPaint.
            this.Controls.Add(vScrollBar);
            this.Controls.Add(hScrollBar);
        }
        #endregion

        /// <summary>
        /// Method Scroll Padding Corner
        /// Draws the corner between the scroll bars when both are visible
        /// </summary>
        /// <param name="e">The event arguments to draw</param>
        private void PaddingCorner(PaintEventArgs e)
        {
            //If both scroll bar are visible
            if (hScrollBar.Visible && vScrollBar.Visible)
            {
                // Fills the square where the two bars meet, at the bottom-right corner, with the
                // control's BackColor, so rows painted under it do not show there.
                Rectangle bounds = new Rectangle();
                Size boundsSize = new Size(vScrollBar.Width, hScrollBar.Height);
                bounds.Size = boundsSize;

                Point boundsLocation = new Point((Width - vScrollBar.Width), 
                                             (Height - hScrollBar.Height));
                bounds.Location = boundsLocation;

                SolidBrush brush = new SolidBrush(this.BackColor);
                e.Graphics.FillRectangle(brush, bounds);
            }
        }

        #region Scrolling on vertical and Horizontal
        void HScrollBar_ValueChanged(object sender, EventArgs e)
        {
            AbsoluteHScroll(hScrollBar.Value);
        }

        void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            AbsoluteVScroll(vScrollBar.Value);
        }
        #endregion

        #region Sizing
        /// <summary>
        /// Method Size Bars
        /// Called from the resize event to resize the scroll bars
        /// </summary>
        private void SizeBars()
        {
            // Sizes come from the system metrics instead of the bars' own sizes. The horizontal
            // bar spans the bottom edge, leaving room for the vertical bar when that is visible;
            // the vertical bar spans the right edge, leaving room for the horizontal bar.
            int paddingHSx = SystemInformation.VerticalScrollBarWidth;

            int paddingHSy = SystemInformation.HorizontalScrollBarHeight;

            hScrollBar.Location = new Point(0, Height - paddingHSy);
            hScrollBar.Width = Width - (vScrollBar.Visible ? paddingHSx : 0);

            vScrollBar.Location = new Point(Width - paddingHSx, 0);
            vScrollBar.Height = Height - (hScrollBar.Visible ? paddingHSy : 0);
        }
        #endregion

        #region Bar Conditions
        /// <summary>
        /// Method Vertical Scroll Bar Conditions
        /// Sets the conditions of the vertical scroll bar
        /// </summary>
        private void VScrollBarConditions()
        {
            // Runs on every paint. It decides whether the rows overflow, sets the small and page
            // steps, and sizes Maximum so that the highest reachable Value equals the content
            // height minus the viewport height.
            if (!Scrollable)
            {
                vScrollBar.Visible = false;
                return;
            }
            
            int invisibleItemCount = rootNode.GetVisibleNodeCount(true) - this.VisibleCount;
            // The total height omits the gap after the last row. With 10 rows, ItemHeight 50 and
            // nodeSpace 5: 10 * 55 - 5 = 545, which overflows a 200-pixel control whose viewport
            // is 183.
            bool overflow = rootNode.GetVisibleNodeCount(true) * (itemHeight + nodeSpace) - nodeSpace
                > this.Height - SystemInformation.HorizontalScrollBarHeight;
            // The bar is shown whenever scrolling is allowed, but can be clicked only when the
            // rows overflow.
            this.vScrollBar.Visible = true;
            this.vScrollBar.Enabled = overflow;
            // One arrow click moves one row pitch; a page moves halfVisibleItems rows, a value
            // that OnPaint computes, and at least one row.
            this.vScrollBar.SmallChange = itemHeight + nodeSpace;
            this.vScrollBar.LargeChange = (itemHeight + nodeSpace) * Math.Max(1, halfVisibleItems);

            if (overflow)
            {
                int displayHeight = this.Height - SystemInformation.HorizontalScrollBarHeight;
                displayHeight = displayHeight - (this.VisibleCount) * (itemHeight + nodeSpace);
                
                int itemsHeight = invisibleItemCount * (itemHeight + nodeSpace);
                
                // With the example above (VisibleCount 4, LargeChange 55): displayHeight = 183 -
                // 220 = -37, itemsHeight = 6 * 55 = 330, so maximum = 330 + 54 + 37 - 5 = 416. The
                // highest Value is then 416 - 55 + 1 = 362, which is 545 - 183.
                int maximum = itemsHeight + this.vScrollBar.LargeChange - 1 - displayHeight - nodeSpace;
                this.SuspendEffects();
                this.vScrollBar.Maximum = maximum;
                this.ResumeEffects();

                // Pulls the offset back when rows were removed or collapsed, so the view never
                // sits past the last row.
                if (this.vScrollOffset > maximum - this.vScrollBar.LargeChange + 1)
                    this.vScrollOffset = maximum - this.vScrollBar.LargeChange + 1;
            }
            else
            {
                // Content fits: the view goes back to the top. Setting Value may raise
                // ValueChanged and start an effect toward 0.
                this.vScrollOffset = 0;
                this.vScrollBar.Value = 0;
            }
        }

        /// <summary>
        /// Method Horizontal Scroll Bar Conditions
        /// Sets the conditions of the horizontal scroll bar
        /// </summary>
        private void HScrollBarConditions()
        {
            // Runs on every paint after largestWidth has been measured. The overflow is the widest
            // text edge plus the vertical bar width minus the control width; Maximum is set so
            // that the highest reachable Value equals that overflow.
            if (!Scrollable)
            {
                hScrollBar.Visible = false;
                return;
            }

            int largestNodeWidth = largestWidth;
            
            // For example, largestWidth 400, a 17-pixel vertical bar and Width 300 give an
            // overflow of 117.
            int currentWidth = largestNodeWidth + ((vScrollBar.Visible ? 
                vScrollBar.Width : 0)) - Width;

            hScrollBar.Visible = true;
            hScrollBar.Enabled = (currentWidth > 0);
            // One page is one row height; with ItemHeight 50 the example above gets Maximum 117 +
            // 49 = 166, and the highest reachable Value is 117.
            hScrollBar.LargeChange = this.ItemHeight;
            
            if (currentWidth > 0)
            {
                int maximum = currentWidth + hScrollBar.LargeChange - 1;
                this.SuspendEffects();
                hScrollBar.Maximum = maximum;
                this.ResumeEffects();

                if (hScrollOffset > maximum)
                {
                    hScrollOffset = maximum;
                }
            }
            else
            {
                // No overflow: the view returns to the left edge and the bar is reset to 0.
                hScrollOffset = 0;
                hScrollBar.Value = 0;
            }
        }

        /// <summary>
        /// Called from ValueChanged. Normally it clamps the value, records target, start tick and
        /// start offset, flags VScroll and starts the timer. While effects are suspended, it copies
        /// the bar value straight into the offset and repaints.
        /// </summary>
        private void AbsoluteVScroll(int value)
        {
            if (!effectsSuspended)
            {
                int newValue = GetRealNewVScroll(value);

                vScrollTarget = newValue;
                vScrollStartTime = Environment.TickCount;
                vScrollStartValue = vScrollOffset;

                SetActiveEffects(ActiveEffects.VScroll);
            }
            else
            {
                vScrollOffset = vScrollBar.Value;
                Invalidate();
            }
        }

        /// <summary>
        /// Horizontal counterpart of AbsoluteVScroll, with the same two paths depending on
        /// effectsSuspended.
        /// </summary>
        private void AbsoluteHScroll(int value)
        {
            if (!effectsSuspended)
            {
                int newValue = GetRealNewHScroll(value);

                hScrollTarget = newValue;
                hScrollStartTime = Environment.TickCount;
                hScrollStartValue = hScrollOffset;

                SetActiveEffects(ActiveEffects.HScroll);
            }
            else
            {
                hScrollOffset = hScrollBar.Value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Clamps a requested horizontal offset to 0 at the low end and to the highest value the
        /// bar can reach, Maximum - LargeChange + 1, at the high end.
        /// </summary>
        private int GetRealNewHScroll(int value)
        {
            if (value < 0) return 0;

            int newWidth = value;
            if (newWidth > hScrollBar.Maximum - hScrollBar.LargeChange + 1)
            {
                return (this.hScrollBar.Maximum - 
                    hScrollBar.LargeChange + 1);
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Same clamp for the vertical bar; with Maximum 416 and LargeChange 55, a request of 500
        /// becomes 362 and -20 becomes 0.
        /// </summary>
        private int GetRealNewVScroll(int value)
        {
            if (value < 0) return 0;

            int newHeight = value;
            if (newHeight > vScrollBar.Maximum - vScrollBar.LargeChange + 1)
            {
                return (this.vScrollBar.Maximum -
                    vScrollBar.LargeChange + 1);
            }
            else
            {
                return value;
            }
        }
        #endregion

        #region Active Effects
        /// <summary>
        /// Method Active Effects
        /// Sets the active scroll effects
        /// </summary>
        /// <param name="active">the active effect enumeration</param>
        private void SetActiveEffects(ActiveEffects active)
        {
            // Adds the flag to any effects already running, and starts the timer, which may
            // already be running.
            activeEffects |= active;
            effectTimer.Start();
        }

        /// <summary>
        /// Clear Active Effects
        /// Clears the effect, to tell it when to stop
        /// </summary>
        /// <param name="active">the effect to clear</param>
        private void ClearActiveEffects(ActiveEffects active)
        {
            // int.MaxValue XOR the flag keeps every other bit set, so only that flag is cleared.
            // For example, VScroll|HScroll (3) cleared of VScroll leaves HScroll (2).
            activeEffects &= (ActiveEffects)int.MaxValue ^ active;
        }

        /// <summary>
        /// Is Active
        /// Determines whether an active effect is active
        /// </summary>
        /// <param name="active">active effect to check for</param>
        /// <returns></returns>
        private bool IsActive(ActiveEffects active)
        {
            // True when any of the given flags is set, so passing both flags asks whether either
            // effect is active.
            return (activeEffects & active) > 0;
        }
        #endregion
        #endregion

        /// <summary>
        /// Checks if the node was drawn in the last paint
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        internal bool IsNodeDrawn(GraphicTreeNode node)
        {
            // Reflects only the last OnPaint; the list is rebuilt on each paint, and the lookup is
            // a linear search.
            return drawnNodes.Contains(node);
        }

        #region Sizing Implementation
        /// <summary>
        /// Returns the rectangle which defines the node's image and text area
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        internal Rectangle GetNodeBounds(GraphicTreeNode node)
        {
            // Only the size matters here; the origin is always 0,0. The width is the image box
            // (ItemHeight square, or 0 without images) plus the measured text width, and GetNodeAt
            // uses it to limit hits on a row.
            Size imageBox = GetNodeImageBoxSize(node);
            Size textBox = GetNodeTextBoxSize(node);

            int x = 0;
            int y = 0;
            int width = imageBox.Width + textBox.Width;
            int height = ItemHeight;
            
            return new Rectangle(x, y, width, height);
        }
        #endregion

        #region Events Invoking

        /// <summary>
        /// Redraws the tree and resizes the scroll bars
        /// </summary>
        internal void UpdateView()
        {
            // Repaints and also resizes the scroll bars.
            UpdateView(true);
        }

        /// <summary>
        /// Redraws the tree
        /// </summary>
        /// <param name="resizeBars">true to also resize the scroll bars on the control's thread</param>
        internal void UpdateView(bool resizeBars)
        {
            // The repaint goes through the Invalidate override, so it is skipped while the effect
            // timer runs.
            Invalidate();

            if (resizeBars)
            {
                // SizeBars is passed to InvokeManager.Generic.InvokeMethod with this control as
                // the target.
                InvokeManager.Generic.InvokeMethod(this, new InvokeHandler(SizeBars));
            }
        }

        GraphicTreeViewCancelEventHandler contextMenuStripShow;
        /// <summary>
        /// Occurs when the context menu strip for a Node is about to be shown.
        /// </summary>
        public event GraphicTreeViewCancelEventHandler ContextMenuStripShow
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { contextMenuStripShow = (GraphicTreeViewCancelEventHandler)System.Delegate.Combine(contextMenuStripShow, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { contextMenuStripShow = (GraphicTreeViewCancelEventHandler)System.Delegate.Remove(contextMenuStripShow, value); }
        }

        /// <summary>
        /// Raises the <see cref="GraphicTreeView.ContextMenuStripShow"/> event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnContextMenuStripShow(GraphicTreeViewCancelEventArgs e)
        {
            // Handlers receive the node under the cursor, which may be null, and can set Cancel to
            // stop OnMouseUp from showing the strip.
            GraphicTreeViewCancelEventHandler handler = contextMenuStripShow;
            if (handler != null)
            {
                contextMenuStripShow(this, e);
            }
        }

        /// <summary>
        /// Treats every key as an input key.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            // Returning true for every key means that keys such as the arrows and Tab reach
            // OnKeyDown instead of being used for focus navigation between controls.
            return true;
        }

        /// <summary>
        /// Raises the <see cref="GraphicTreeView.AfterCheck"/> event.
        /// </summary>
        /// <param name="e">A <see cref="GraphicTreeViewEventArgs"/> that contains the event data.</param>
        protected virtual void OnAfterCheck(GraphicTreeViewEventArgs e)
        {
            // Raises AfterCheck for subscribers; this file has no other caller of this method.
            GraphicTreeViewEventHandler handler = afterCheck;
            if (handler != null)
            {
                afterCheck(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="GraphicTreeView.AfterCollapse"/> event.
        /// </summary>
        /// <param name="e">A <see cref="GraphicTreeViewEventArgs"/> that contains the event data.</param>
        protected internal virtual void OnAfterCollapse(GraphicTreeViewEventArgs e)
        {
            // protected internal, so other types in this assembly can raise AfterCollapse.
            GraphicTreeViewEventHandler handler = afterCollapse;
            if (handler != null)
            {
                afterCollapse(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="GraphicTreeView.AfterExpand"/> event.
        /// </summary>
        /// <param name="e">A <see cref="GraphicTreeViewEventArgs"/> that contains the event data.</param>
        protected internal virtual void OnAfterExpand(GraphicTreeViewEventArgs e)
        {
            GraphicTreeViewEventHandler handler = afterExpand;
            if (handler != null)
            {
                afterExpand(this, e);
            }
        }


        /// <summary>
        /// Raises the AfterSelect event.
        /// </summary>
        /// <param name="e">A <see cref="GraphicTreeViewEventArgs"/> that contains the event data.</param>
        protected internal virtual void OnSelectionChanged(GraphicTreeViewEventArgs e)
        {
            // Raises the AfterSelect event; it is protected internal, so other types in this
            // assembly can call it.
            GraphicTreeViewEventHandler handler = afterSelect;
            if (handler != null)
            {
                afterSelect(this, e);
            }
        }
                
        /// <summary>
        /// Raises the BeforeCheck event.
        /// </summary>
        /// <param name="e">A <see cref="GraphicTreeViewCancelEventArgs"/> that contains the event data.</param>
        protected virtual void OnBeforeCheck(GraphicTreeViewCancelEventArgs e)
        {
            GraphicTreeViewCancelEventHandler handler = beforeCheck;
            if (handler != null)
            {
                beforeCheck(this, e);
            }
        }

        /// <summary>
        /// Raises the BeforeCollapse event.
        /// </summary>
        /// <param name="e">A <see cref="GraphicTreeViewCancelEventArgs"/> that contains the event data.</param>
        protected internal virtual void OnBeforeCollapse(GraphicTreeViewCancelEventArgs e)
        {
            GraphicTreeViewCancelEventHandler handler = beforeCollapse;
            if (handler != null)
            {
                beforeCollapse(this, e);
            }
        }

        /// <summary>
        /// Raises the BeforeExpand event.
        /// </summary>
        /// <param name="e">A <see cref="GraphicTreeViewCancelEventArgs"/> that contains the event data.</param>
        protected internal virtual void OnBeforeExpand(GraphicTreeViewCancelEventArgs e)
        {
            GraphicTreeViewCancelEventHandler handler = beforeExpand;
            if (handler != null)
            {
                beforeExpand(this, e);
            }
        }


        /// <summary>
        /// Raises the BeforeSelect event.
        /// </summary>
        /// <param name="e">A <see cref="GraphicTreeViewCancelEventArgs"/> that contains the event data.</param>
        protected internal virtual void OnSelectionChanging(GraphicTreeViewCancelEventArgs e)
        {
            // Raises BeforeSelect; handlers may set Cancel, and it is the caller that decides
            // whether to respect it.
            GraphicTreeViewCancelEventHandler handler = beforeSelect;
            if (handler != null)
            {
                beforeSelect(this, e);
            }
        }
        
        /// <summary>
        /// Raises the ItemHeightChanged event.
        /// </summary>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
        protected virtual void OnItemHeightChanged(EventArgs e)
        {
            EventHandler handler = itemHeightChanged;
            if (handler != null)
            {
                itemHeightChanged(this, e);
            }
        }

        /// <summary>
        /// Raises the DrawNode event.
        /// </summary>
        /// <param name="e">A <see cref="GraphicTreeDrawNodeEventArgs"/> that contains the event data.</param>
        protected virtual void OnDrawNode(GraphicTreeDrawNodeEventArgs e)
        {
            GraphicTreeDrawNodeEventHandler handler = drawNode;
            if (handler != null)
            {
                drawNode(this, e);
            }
        }


        /// <summary>Raises the ItemDrag event.</summary>
        /// <param name="e">An <see cref="ItemDragEventArgs"/> that contains the event data.</param>
        protected virtual void OnItemDrag(ItemDragEventArgs e)
        {
            ItemDragEventHandler handler = itemDrag;
            if (handler != null)
            {
                itemDrag(this, e);
            }
        }

        /// <summary>
        /// Raises the KeyDown event.
        /// </summary>
        /// <param name="e">A <see cref="KeyEventArgs"/> that contains the event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Up and Down move the keyboard focus; Right and Left expand or collapse the focused
            // node without moving focus. Space toggles the focused node, Escape clears the
            // selection, and PageUp and PageDown scroll one page. Ctrl+A is checked after the
            // switch, and base.OnKeyDown always runs last.
            switch (e.KeyCode)
            {
                case Keys.Up:
                    MoveFocusedNode(true);
                    break;

                case Keys.Down:
                    MoveFocusedNode(false);
                    break;

                case Keys.Right:
                    GraphicTreeNode current = focusedNode;

                    if (current != null)
                    {
                        focusedNode.Expand();
                    }
                    break;
                    
                case Keys.Left:
                    current = focusedNode;
                    if (current != null)
                    {
                        focusedNode.Collapse();
                    }
                    break;
                
                case Keys.Space:
                    current = focusedNode;
                    if (current != null)
                    {
                        // Without Ctrl, Space first clears the rest of the selection, so only the
                        // focused node is left toggled; with Ctrl it adds to or removes from the
                        // selection.
                        if (SelectionType == SelectionTypes.Single ||
                            SelectionType == SelectionTypes.Range)
                            rootNode.Deselect(true);

                        focusedNode.ToggleSelection();
                        // Later Shift+arrow moves extend ranges from here.
                        rangeAnchorNode = focusedNode;
                    }
                    break;

                case Keys.Escape:
                    showFocusRectangle = false;
                    rootNode.Deselect(true);
                    break;

                case Keys.PageUp:
                    if (VScroll)
                    {
                        // A page is LargeChange, measured from the current offset and clamped;
                        // with LargeChange 55 and offset 300, PageUp asks for 245.
                        int newValue = GetRealNewVScroll(
                            vScrollOffset - vScrollBar.LargeChange);

                        vScrollBar.Value = newValue;
                    }
                    break;

                case Keys.PageDown:
                    if (VScroll)
                    {
                        int newValue = GetRealNewVScroll(
                            vScrollOffset + vScrollBar.LargeChange);

                        vScrollBar.Value = newValue;
                    }
                    break;
            }

            // Ctrl must be the only modifier held; Ctrl+Shift+A selects nothing here.
            if (Control.ModifierKeys == Keys.Control)
            {
                Keys key = e.KeyCode;
                if (key == Keys.A)
                {
                    rootNode.Select(true);
                }
            }

            base.OnKeyDown(e);
        }

        protected virtual void OnNodeMouseClick(GraphicTreeNodeMouseClickEventArgs e)
        {
            GraphicTreeNodeMouseClickEventHandler handler = nodeMouseClick;
            if (handler != null)
            {
                nodeMouseClick(this, e);
            }
        }

        protected virtual void OnNodeMouseDoubleClick(GraphicTreeNodeMouseClickEventArgs e)
        {
            GraphicTreeNodeMouseClickEventHandler handler = nodeMouseDoubleClick;
            if (handler != null)
            {
                nodeMouseDoubleClick(this, e);
            }
        }

        protected virtual void OnNodeMouseHover(GraphicTreeNodeMouseHoverEventArgs e)
        {
            GraphicTreeNodeMouseHoverEventHandler handler = nodeMouseHover;
            if (handler != null)
            {
                nodeMouseHover(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="Control.MouseClick"/> event.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Clicking first takes focus so later keys reach OnKeyDown.
            Focus();

            if (e.Button == MouseButtons.Left)
            {
                bool ignored;
                // The out overload still finds a node when the click lands on its expander, so an
                // icon click both raises NodeMouseClick and toggles the node.
                GraphicTreeNode node = GetNodeAt(e.Location.X, e.Location.Y, out ignored);

                if (node != null)
                {
                    this.OnNodeMouseClick(new GraphicTreeNodeMouseClickEventArgs(node, e.Button, e.Clicks, e.X, e.Y, e.Delta));

                    if (ignored)
                        node.Toggle();
                }
            }

            base.OnMouseClick(e);
        }

        /// <summary>
        /// Raises the <see cref="Control.MouseDoubleClick"/> event.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // The public GetNodeAt returns null over an expander, so double-clicking an icon
            // raises no node event.
            if (e.Button == MouseButtons.Left)
            {
                GraphicTreeNode node = this.GetNodeAt(e.Location);

                if (node != null)
                    this.OnNodeMouseDoubleClick(new GraphicTreeNodeMouseClickEventArgs(node, e.Button, e.Clicks, e.X, e.Y, e.Delta));
            }

            base.OnMouseDoubleClick(e);
        }
        
        /// <summary>
        /// Raises the <see cref="Control.MouseMove"/> event.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            //If a node is pushed to be dragged
            if (dragNode != null)
            {
                //See how far the mouse got
                int dragChangeX = e.X - mouseDownLocation.X;
                // A pending drag starts only after the mouse has moved more than 5 pixels on both
                // axes; a purely horizontal or purely vertical move of any length starts nothing.
                int dragChangeY = e.Y - mouseDownLocation.Y;

                int unsignedDragChangeX = Math.Abs(dragChangeX);
                int unsignedDragChangeY = Math.Abs(dragChangeY);

                if ((unsignedDragChangeX > 5) && (unsignedDragChangeY > 5))
                {
                    //start the drag drop
                    GraphicTreeNode theNode = dragNode;
                    GraphicTreeNodeSelectionCollection theSelectedNodes = Selection;

                    GraphicTreeDragNodeEventArgs args = 
                        new GraphicTreeDragNodeEventArgs(theNode, theSelectedNodes, e);

                    // DoDragDrop returns only when the drag ends. The data carries the pressed
                    // node, the selection collection and the mouse args, and only Link is offered
                    // as an effect.
                    this.DoDragDrop(args, DragDropEffects.Link);
                    dragNode = null;
                }
            }
            else if (middleDragScrolling)
            {
                // Middle-button scrolling: moving up scrolls down by ItemHeight / 10 pixels per
                // mouse pixel, using integer division. With ItemHeight 50, moving 20 pixels up
                // adds 100 to the offset captured at mouse down; the result is clamped.
                int oldHeight = middleDragStartScroll;
                int temp = oldHeight + (middleDragStart.Y - e.Location.Y) 
                                      * (ItemHeight / 10);
                
                vScrollBar.Value = GetRealNewVScroll(temp);
            }
            else
            {
                bool ignored;

                // Reset on every move so the expander highlight goes away as soon as the cursor
                // leaves the icon.
                plusMinusHoverNode = null;
                GraphicTreeNode node = GetNodeAt(e.Location.X, e.Location.Y, out ignored);

                if (node != null)
                {
                    // Raised on every move over a node, not only when the cursor enters it.
                    this.OnNodeMouseHover(new GraphicTreeNodeMouseHoverEventArgs(node));

                    if (ignored)
                        plusMinusHoverNode = node;
                }

                // Over an expander the row loses its hover highlight, and only the icon switches
                // to its hover bitmap.
                if (ignored)
                    hoverNode = null;
                else if (node != hoverNode)
                    hoverNode = node;
            }

            // Every move requests a repaint so hover colours follow the cursor; the request is
            // skipped while an effect runs.
            Invalidate();

            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            showFocusRectangle = false;
            hoverNode = null;

            Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="Control.MouseWheel"/> event.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Only the sign of Delta is used: each wheel event scrolls one LargeChange, downward
            // for a negative delta, clamped the same way as GetRealNewVScroll.
            showFocusRectangle = false;  
                
            if (VScroll && !middleDragScrolling) //Disable when dragging scroll bar
            {
                int temp;

                if (e.Delta < 0)
                    temp = vScrollBar.Value + vScrollBar.LargeChange;
                else
                    temp = vScrollBar.Value - vScrollBar.LargeChange;

                int currentHeight = temp;

                if (currentHeight > vScrollBar.Maximum -
                    vScrollBar.LargeChange + 1)
                {
                    temp = vScrollBar.Maximum - 
                           vScrollBar.LargeChange + 1;
                }

                temp = temp < 0 ? 0 : temp;
                vScrollBar.Value = temp;
            }

            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Raises the <see cref="Control.MouseDown"/> event.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            showFocusRectangle = false;
            // Stored so OnMouseMove can measure how far a pressed node has been dragged.
            mouseDownLocation = e.Location;

            //Middle mouse down
            if (e.Button == MouseButtons.Middle && VScroll)
            {
                // The middle button starts drag scrolling only when the vertical bar is enabled;
                // the offset at this moment, possibly mid-effect, is the base for later moves.
                this.Cursor = Cursors.NoMoveVert;
                middleDragScrolling = true;
                middleDragStart = e.Location;
                middleDragStartScroll = vScrollOffset;
            }
            else
            {
                bool ignored;
                GraphicTreeNode node = GetNodeAt(e.Location.X, e.Location.Y, out ignored);
                
                // Set even for an expander press or empty space, so a drag can start from any
                // press that found a node.
                dragNode = node;

                // Presses on a node's own area move focus and the range anchor; presses on an
                // expander skip selection entirely, since OnMouseClick toggles the node.
                if (!ignored && node != null)
                {
                    focusedNode = rangeAnchorNode = node;

                    // An unselected node is selected here: Single clears first and Multiple adds,
                    // while Range and MultipleRange wait for the block below. The flag stops
                    // OnMouseUp from changing the same node again.
                    if (!Selection.Contains(node))
                    {
                        switch (this.SelectionType)
                        {
                            case SelectionTypes.Single:
                                rootNode.Deselect(true);
                                node.Select();

                                selectedNode = node;
                                break;

                            case SelectionTypes.Multiple:
                                node.Select();
                                selectedNode = node;
                                break;
                        }

                        selectionChangedOnMouseDown = true;
                    }
                    else
                    {
                        // An already selected node keeps the rest of the selection until the
                        // button is released, so a drag can carry the whole selection; OnMouseUp
                        // then narrows it to this node in Single mode or toggles it in Multiple
                        // mode.
                        selectedNode = node;
                    }

                    if (this.SelectionType == SelectionTypes.Range ||
                        this.SelectionType == SelectionTypes.MultipleRange)
                    {
                        // The range runs from selectedNode, which holds the earlier selection when
                        // the node was not yet selected and defaults to the first node, to the
                        // clicked node.
                        if (Nodes.Count > 0 && selectedNode == null)
                            selectedNode = Nodes[0];

                        if (this.SelectionType == SelectionTypes.Range)
                            rootNode.Deselect(true);

                        SelectRange(selectedNode, node);
                    }
                }
                else if (!ignored && this.SelectionType == SelectionTypes.Single)
                {
                    // A plain click on empty space clears the selection.
                    rootNode.Deselect(true);
                }
            }

            Invalidate();
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Raises the <see cref="Control.MouseUp"/> event.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Uses the public GetNodeAt, so releasing over an expander finds no node and changes
            // no selection.
            Point location = e.Location;
            GraphicTreeNode node = this.GetNodeAt(location.X, location.Y);

            if (e.Button == MouseButtons.Right)
            {
                // The strip is shown only when ContextMenuStripShow has subscribers and none
                // cancels; the args carry the node under the cursor, which may be null.
                if (contextMenuStripShow != null)
                {
                    GraphicTreeViewCancelEventArgs args = 
                        new GraphicTreeViewCancelEventArgs(node, false, GraphicTreeViewAction.ContextMenuStripShow);
                    
                    this.OnContextMenuStripShow(args);

                    if (!args.Cancel && ContextMenuStrip != null)
                    {
                        ContextMenuStrip.Show(this.PointToScreen(e.Location));
                    }
                }
            }
            else if (node != null)
            {
                // Runs only when OnMouseDown left the selection alone, that is, on a node that was
                // already selected. For example, Ctrl-clicking a selected node deselects it on
                // release.
                if (!selectionChangedOnMouseDown)
                {
                    switch (this.SelectionType)
                    {
                        case SelectionTypes.Multiple:
                            node.ToggleSelection();
                            break;

                        case SelectionTypes.Single:
                            rootNode.Deselect(true);
                            node.Select();
                            break;
                    }
                }
            }

            //Forces Mouse Down Off
            selectionChangedOnMouseDown = false;
            // Press state is reset for every button, including the cursor set for middle-button
            // scrolling and any drag that never started.
            this.Cursor = Cursors.Default;

            middleDragScrolling = false;
            Invalidate();

            dragNode = null;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Raises the Resize event.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnResize(EventArgs e)
        {
            // The base call runs first, then the bars are placed to match the new size.
            base.OnResize(e);
            SizeBars();
        }
        #endregion

        #region Painting
        /// <summary>
        /// Left edge of a node's image and text: (Level - 1) * indent, minus the horizontal offset,
        /// plus the expander column when shown. With Level 3, indent 25, no scrolling and a
        /// 26-pixel column, that gives 76. GetNodeAt uses the same value, so painting and hit
        /// testing stay in step.
        /// </summary>
        protected int GetNodeXOffset(GraphicTreeNode node)
        {
            int plusMinus = ShowPlusMinus ? plusMinusSize.Width : 0;
            return ((node.Level - 1) * indent) - hScrollOffset + plusMinus;
        }

        /// <summary>
        /// Raises the <see cref="Control.Paint"/> event.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            //Occupies the current screen space
            int LargestHeight = Height;

            // Half the rows that fit in the full height, rounded down twice, used as the page
            // size. For example, 200 / 55 = 3, and 3 / 2 = 1. Below two rows this becomes 0; the
            // scroll bar still pages by at least one row.
            halfVisibleItems = LargestHeight / (itemHeight + nodeSpace) / 2;

            // Reset so this paint's rows alone decide the width the horizontal bar must cover.
            largestWidth = 0;

            // Painting always starts from the very first visible node and walks past the rows
            // scrolled out of view at the top, so a paint takes longer the further down the view
            // is.
            firstDrawnNode = rootNode.FirstNode;

            // Rows are placed in screen coordinates: the first node starts at minus the offset.
            paintY = -vScrollOffset;
            drawnNodes.Clear();

            GraphicTreeNode current = firstDrawnNode;

            // Stops once a row would start at or below the area above the horizontal bar.
            while (current != null && paintY < Height - 
                System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight)
            {
                // No gap follows the last visible node, matching the overflow height in
                // VScrollBarConditions.
                int spacing = current.NextVisibleNode != null ? nodeSpace : 0;

                // A row is painted once its bottom edge, gap included, is below the top. With
                // offset 80 and pitch 55: row 0 ends at -25 and is skipped; row 1 starts at -25
                // and is drawn partly cut off.
                if (paintY + ItemHeight + spacing > 0)
                {
                    drawnNodes.Add(current);
                    PaintNode(current, e);
                }

                paintY += itemHeight + spacing; // Added for new Node Spacing

                current = current.NextVisibleNode;
            }

            // The bars are sized after the rows have been walked, because they depend on
            // largestWidth and halfVisibleItems computed in this paint.
            HScrollBarConditions();
            VScrollBarConditions();

            // Drawn after the rows, so it covers anything painted into the bar corner.
            PaddingCorner(e);

            // Subscribers to Paint draw after the tree.
            base.OnPaint(e);
        }

        /// <summary>
        /// Paints one row at paintY: background, connector lines, expander icon, image, text and
        /// focus rectangle in that order, then raises DrawNode so handlers can draw over the
        /// default look.
        /// </summary>
        protected void PaintNode(GraphicTreeNode node, PaintEventArgs e)
        {
            int xOffset = 0, y = 0;

            #region Node Boundaries get
            Size nodeImageSize = GetNodeImageBoxSize(node);//Image box
            Size nodeTextSize = GetNodeTextBoxSize(node, e.Graphics); //Text box
            #endregion

            #region Bounds Creation
            // Step back to the left edge of the expander column, which is also where the connector
            // lines are measured from.
            xOffset = GetNodeXOffset(node);
            if (ShowPlusMinus)
                xOffset -= plusMinusSize.Width;

            y = paintY;

            // The expander column for this row, full row height; PaintNodeLines centres its
            // connectors in it.
            Rectangle nodeBounds = new Rectangle(xOffset, y, plusMinusSize.Width, ItemHeight);
            // The icon is moved right by half the padding and centred vertically: with ItemHeight
            // 50 and a 16-pixel bitmap it sits 17 pixels below the row top.
            Rectangle plusMinusBounds = new Rectangle(
                new Point(xOffset + plusMinusHPadding / 2, y + (ItemHeight - plusMinusSize.Height) / 2),
                plusMinusSize);

            // Move past the expander column to where the image box begins.
            if (ShowPlusMinus || ShowLines)
                xOffset += plusMinusSize.Width;

            // Covers the image box and measured text only; it is also the focus rectangle and the
            // bounds passed to DrawNode.
            Rectangle nodeTextBounds = 
                new Rectangle(xOffset, y, nodeImageSize.Width + nodeTextSize.Width, ItemHeight);

            Rectangle backgroundBounds = FullRowSelect
                ? new Rectangle(0, y, Width, ItemHeight)
                : nodeTextBounds;
            #endregion

            #region Background color
            // Selection wins over hover, which wins over the node's own colour; Color.Empty means
            // no fill, so the control background shows.
            Color backColor = 
                (node.IsSelected && !HideSelection)
                    ? this.selectedNodeBackColor
                    : (node == hoverNode)
                          ? this.hoverNodeBackColor
                          : node.BackColor;

            if (backColor != Color.Empty)
                e.Graphics.FillRectangle(new SolidBrush(backColor), backgroundBounds);

            if (ShowLines)
                PaintNodeLines(node, nodeBounds, e);
            #endregion

            #region Expand Collapse
            // Only nodes with children get an expander; the hover bitmap is used while the cursor
            // is over this node's icon.
            if (ShowPlusMinus && (node.Nodes.Count > 0))
            {
                Bitmap ExCo = 
                    node.IsExpanded ? (node != plusMinusHoverNode ? 
                                       SkinMinusOffBitmap : SkinMinusOnBitmap)
                                    : (node != plusMinusHoverNode ? 
                                       SkinPlusOffBitmap : SkinPlusOnBitmap);

                // The bitmap is drawn at its own pixel size, not scaled to plusMinusBounds.
                e.Graphics.DrawImageUnscaled(ExCo, plusMinusBounds.Location);
            }
            #endregion

            #region Image
            if (ShowImages)
            {
                // The image is stretched into the ItemHeight square shrunk by the node's
                // ImagePadding; with ItemHeight 50 and padding 5 on all sides it fills 40 by 40,
                // starting 5 pixels in.
                int NodeImageX = xOffset + node.ImagePadding.Left;
                Rectangle NodeImageBounds = new Rectangle(new Point(NodeImageX, 
                    y + node.ImagePadding.Top), new Size(nodeImageSize.Width - node.ImagePadding.Horizontal, 
                    nodeImageSize.Height - node.ImagePadding.Vertical));

                if (node.Image != null)
                    e.Graphics.DrawImage(node.Image, NodeImageBounds);

                // The box width is reserved even when the node has no image, so text lines up
                // across rows.
                xOffset += nodeImageSize.Width;
            }
            #endregion

            #region Text
            // The text colour order differs from the background order: hover comes before
            // selection, so a hovered selected node gets the selection background with the hover
            // text colour.
            Color ForeColor =
                node == hoverNode
                    ? hoverNodeForeColor
                    : node.IsSelected && !HideSelection
                          ? this.selectedNodeForeColor
                          : node.ForeColor;

            Point posText = new Point(xOffset, y);
            Size szeText = nodeTextSize;
            Rectangle txt = new Rectangle(posText, szeText);

            // Centred in the measured width by the row height, with the control font used when the
            // node has none.
            e.Graphics.DrawString(node.Text, node.Font == null 
                                  ? Font : node.Font, new SolidBrush(ForeColor), txt, stringFormat);

            // Stored in content coordinates by adding back the horizontal offset, so scrolling
            // right does not shrink it. Text ending at 380 on screen with an offset of 40 records
            // 420.
            if (largestWidth < posText.X + szeText.Width + hScrollOffset)
                largestWidth = posText.X + szeText.Width + hScrollOffset;

            // Only while keyboard navigation has switched the rectangle on; mouse down, wheel,
            // mouse leave and Escape switch it off.
            if (showFocusRectangle)
                if (node == focusedNode)
                    e.Graphics.DrawRectangle(focusPen, nodeTextBounds);
            #endregion

            // Custom 
            GraphicTreeDrawNodeEventArgs args =
                new GraphicTreeDrawNodeEventArgs(node, nodeTextBounds, e.Graphics);
            // Handlers get the same Graphics after the default drawing, so anything they draw
            // lands on top.
            this.OnDrawNode(args);
        }

        protected void PaintNodeLines(GraphicTreeNode node, Rectangle bounds, PaintEventArgs e)
        {
            // Ties the dash phase to the row's y so patterned pens line up from row to row; with
            // the Solid style set in PenInitialization it has no visible effect.
            linePen.DashOffset = paintY;

            // the connector to parent
            if (!node.Parent.IsRoot)
            {
                // Nodes whose parent is the root get no connectors to a parent. For others, a
                // horizontal line runs from the parent's column one indent to the left to the
                // middle of this node's column, at half the row height.
                int width = bounds.X;
                width = (width - Indent) + ((bounds.Width) / 2);
                int height = bounds.Y;
                height = (height + bounds.Height / 2);

                Point paParent = new Point(width, height);

                width = (bounds.X + bounds.Width / 2);
                height = bounds.Y + bounds.Height / 2;
                Point paMyself = new Point(width, height);

                e.Graphics.DrawLine(linePen, paParent, paMyself);

                // the connector along the parent to the next sibling
                int beginY = bounds.Y;
                // The vertical line in the parent's column stops at mid-row for the last child,
                // and otherwise runs on through the gap to meet the next sibling's row.
                int endY = bounds.Y + bounds.Height / 2;

                if (node.NextSibling != null)
                    endY = bounds.Y + bounds.Height + nodeSpace;

                Point paBegin = new Point(bounds.X - Indent + bounds.Width / 2, beginY);
                Point paEnd = new Point(bounds.X - Indent + bounds.Width / 2, endY);

                e.Graphics.DrawLine(linePen, paBegin, paEnd);
            }

            // the connector to the next node, only if expanded
            if (node.IsExpanded)
            {
                // An expanded node gets a stub from its own centre down through the gap, where its
                // first child's vertical line begins.
                Point paLast
                    = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
                Point paNext
                    = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height + nodeSpace);
                e.Graphics.DrawLine(linePen, paLast, paNext);
            }

            // helper lines to the parent of parent if have
            GraphicTreeNode current = node.Parent;
            // Ancestor columns start two indents to the left. For each ancestor that has a next
            // sibling and is not a child of the root, a vertical line is drawn through this row so
            // that ancestor's sibling line carries on past its descendants.
            int absoluteX = bounds.X - (Indent * 2);

            while ((current != null) &&
                (!current.IsRoot) &&
                (current.Parent.IsRoot == false))
            {
                if (current.NextSibling != null)
                {
                    int beginY = bounds.Y;
                    int endY = bounds.Y + bounds.Height;

                    if ((absoluteX == node.Level - 1) &&
                            (node.NextSibling == null))
                        endY = bounds.Y + bounds.Height / 2;

                    endY += nodeSpace;

                    Point PaBegin = new Point(absoluteX + bounds.Width / 2, beginY);
                    Point paEnd = new Point(absoluteX + bounds.Width / 2, endY);

                    e.Graphics.DrawLine(linePen, PaBegin, paEnd);
                }

                absoluteX -= Indent;
                current = current.Parent;
            }
        }
        #endregion

        #region New Graphical 
        /// <summary>
        /// The image box is an ItemHeight square when images are shown, and empty otherwise, which
        /// removes the space altogether.
        /// </summary>
        protected System.Drawing.Size GetNodeImageBoxSize(GraphicTreeNode node)
        {
            if (ShowImages)
            {
                return new System.Drawing.Size(ItemHeight, ItemHeight);
            }
            return new System.Drawing.Size();
        }

        /// <summary>
        /// Get GraphicTreeNode Text Box Size
        /// </summary>
        /// <returns></returns>
        protected System.Drawing.Size GetNodeTextBoxSize(GraphicTreeNode node)
        {
            // Creates and releases a Graphics on every call, for use outside painting;
            // GetNodeBounds goes through this path on every hit test.
            System.Drawing.Graphics temp = this.CreateGraphics();
            System.Drawing.Size toReturn = GetNodeTextBoxSize(node, temp);
            temp.Dispose();
            return toReturn;
        }

        /// <summary>
        /// Get GraphicTreeNode Text Box Size
        /// </summary>
        /// <param name="node"> GraphicTreeNode </param>
        /// <param name="g"> System.Drawing.Graphics </param>
        /// <returns></returns>
        protected System.Drawing.Size GetNodeTextBoxSize(GraphicTreeNode node, System.Drawing.Graphics g)
        {
            // Only the width is measured, rounded up to whole pixels; the height is always
            // ItemHeight, so long text never wraps into a taller row.
            int width = 0;
            System.Drawing.Graphics graphics = g;
            
            System.Drawing.Font font;
            
            if(node.Font != null)
                font = node.Font;
            else
                font = Font;

            string text = node.Text;
            System.Drawing.SizeF stringSize = graphics.MeasureString(text, font);
            width += (int)System.Math.Ceiling(stringSize.Width);

            return new System.Drawing.Size(width, this.ItemHeight);
        }

        /// <summary>
        /// Returns the node at the given point
        /// </summary>
        /// <param name="x"> X </param>
        /// <param name="y"> Y </param>
        /// <param name="plusMinus"> if were performing hover or click on plus minus icons </param>
        /// <returns></returns>
        protected GraphicTreeNode GetNodeAt(int x, int y, out bool plusMinus)
        {
            // Returns the node whose row contains the point, and sets plusMinus when the point is
            // on that row's expander. It returns null before any paint, in a gap between rows, or
            // beside a node's area when FullRowSelect is off.
            plusMinus = false;
            if (drawnNodes.Count == 0)
                return null;

            // The offset modulo the row pitch is how far the first drawn row sits above the top.
            // Subtracting it gives that row's top in content coordinates: with offset 80 and pitch
            // 55, 80 % 55 = 25, so the walk starts at 55, which is row 1, as painted.
            int imodYHack = vScrollOffset % (ItemHeight + nodeSpace);
            // The mouse y is moved into content coordinates so it can be compared with the row
            // tops.
            Point mouseLoc = new Point(x, y + vScrollOffset);
            GraphicTreeNode currentNode = drawnNodes[0];
            int NodeYOffset = vScrollOffset - imodYHack;

            while (currentNode != null)
            {
                // Strict comparisons: a point exactly on a row edge or in the gap matches no row,
                // and the walk moves on to the next row.
                if (mouseLoc.Y < NodeYOffset + ItemHeight && NodeYOffset < mouseLoc.Y)
                {
                    int nodeXOffset = this.GetNodeXOffset(currentNode);
                    if (FullRowSelect)
                    {
                        // The expander hit area is the whole column width left of the node edge
                        // and the icon's height centred in the row; with ItemHeight 50 and a
                        // 16-pixel icon, y must lie strictly between 17 and 33 pixels below the
                        // row top.
                        if (x > nodeXOffset - plusMinusSize.Width && x < nodeXOffset)
                        {
                            if (mouseLoc.Y < NodeYOffset + ItemHeight - (ItemHeight - plusMinusSize.Height) / 2)
                            {
                                if (mouseLoc.Y > NodeYOffset + (ItemHeight - plusMinusSize.Height) / 2)
                                {
                                    plusMinus = true;
                                }
                            }
                        }
                        return currentNode;
                    }
                    else
                    {
                        // Without FullRowSelect the x must also lie between the expander column
                        // and the end of the image and text; a miss returns null at once, since no
                        // other row can contain that y.
                        if (x > nodeXOffset - plusMinusSize.Width && x < nodeXOffset + GetNodeBounds(currentNode).Width)
                        {
                            if (x < nodeXOffset)
                            {
                                if (mouseLoc.Y < (NodeYOffset + ItemHeight) - (ItemHeight - plusMinusSize.Height) / 2)
                                {
                                    if (mouseLoc.Y > NodeYOffset + (ItemHeight - plusMinusSize.Height) / 2)
                                    {
                                        plusMinus = true;
                                    }
                                }
                            }
                            return currentNode;
                        }
                        return null;
                    }
                }
                // Rows follow the same pitch as in OnPaint, so the walk follows NextVisibleNode
                // past the end of drawnNodes if needed.
                NodeYOffset += (ItemHeight + nodeSpace);
                currentNode = currentNode.NextVisibleNode;
            }
            return null;
        }
        #endregion
    }
}
