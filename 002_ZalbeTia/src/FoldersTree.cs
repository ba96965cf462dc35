/*
 * Shows a tree of directories that loads each folder's subfolders only when it is expanded and can
 * label every node with its shell icon. Changing the root paths, image list or icon options calls
 * RebuildTree. RebuildTree saves which paths are expanded, resets the images and row height,
 * recreates the root nodes and then re-expands the saved paths. Expand and collapse refresh a
 * node's icon through SHGetFileInfo; the bitmaps are cached in a small or large ImageList keyed by
 * system icon index. Mouse events of the inner TreeView are raised again as this control's events,
 * and BeginInit/EndInit hold off rebuilding while properties are set in bulk.
 */
namespace ZalbeTia
{
    #region Using Directives

    using System;

    using System.IO;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    
    using Dranefen.General.Windows;

    #endregion

    public partial class FoldersTree : System.Windows.Forms.Control, System.ComponentModel.ISupportInitialize
    {
        #region Events

        public event EventHandler SelectedPathsChanged;
        public event EventHandler<DirectoryNodeMouseClickEventArgs> NodeMouseClick;
        public event EventHandler<DirectoryNodeMouseClickEventArgs> NodeMouseDoubleClick;
        public event EventHandler<DirectoryNodeEventArgs> NodeMouseHover;

        /// <summary>
        /// Each On* method raises its event only when a handler is attached; the handlers in this
        /// class pass this control as sender, not the inner TreeView.
        /// </summary>
        protected void OnSelectedPathsChanged(object sender, EventArgs e)
        {
            if (SelectedPathsChanged != null)
                SelectedPathsChanged(sender, e);
        }
        protected void OnNodeMouseClick(object sender, DirectoryNodeMouseClickEventArgs e)
        {
            if (NodeMouseClick != null)
                NodeMouseClick(sender, e);
        }
        protected void OnNodeMouseDoubleClick(object sender, DirectoryNodeMouseClickEventArgs e)
        {
            if (NodeMouseDoubleClick != null)
                NodeMouseDoubleClick(sender, e);
        }
        protected void OnNodeMouseHover(object sender, DirectoryNodeEventArgs e)
        {
            if (NodeMouseHover != null)
                NodeMouseHover(sender, e);
        }

        #endregion

        #region . Members .

        /// <summary>
        /// Pixel sizes of the small and large system icons; the small size is also the minimum row
        /// height when a custom image list is used.
        /// </summary>
        protected readonly int m_SmallSize = 16;
        protected readonly int m_LargeSize = 32;
        /// <summary>
        /// While true, RebuildTree and InitializeDirectories return at once; BeginInit sets it and
        /// EndInit clears it.
        /// </summary>
        protected bool m_IsInitializing = false;

        /// <summary>
        /// One buffer shared by every SHGetFileInfo call: SetNodeSystemIcon fills it and
        /// GetIconImage reads its icon handle from it.
        /// </summary>
        NativeMethods.SHFILEINFO shFileInfo = new NativeMethods.SHFILEINFO();

        /// <summary>
        /// The pointer must move at least this far from the press point, on either axis, before a
        /// drag starts.
        /// </summary>
        Size mouseDragRectSize = new Size(10, 10);
        bool allowDrag = false;
        bool useSystemIcons = true;
        /// <summary>
        /// Separate caches for 16 and 32 pixel icons; SystemIcons picks one by LargeSystemIcons, so
        /// switching sizes does not discard the other cache.
        /// </summary>
        ImageList largeImageList = new ImageList();
        ImageList smallImageList = new ImageList();

        System.ComponentModel.IContainer components;
        protected System.Windows.Forms.TreeView tvDirectories;

        /// <summary>
        /// Receives the SHGetFileInfo return value; with SHGFI_SYSICONINDEX set, that value is the
        /// handle of the system image list.
        /// </summary>
        private IntPtr hSysImgList;
        /// <summary>
        /// Root paths of the tree; while null, InitializeDirectories leaves the nodes untouched.
        /// </summary>
        string[] initalDirectories = null;
        /// <summary>
        /// Node a drag would carry; mouse down sets it to the node under the pointer, and hovering
        /// replaces it.
        /// </summary>
        private DirectoryNode dragNode = null;
        private Point dragStart;
        private bool m_bDragging = false;
        private ImageList imageList = null;
        private bool largeSystemIcons = false;

        #endregion

        #region  Constructor - Destructor
		
        /// <summary>
        /// The caches are sized before one of them is attached, so the tree starts with 16 pixel
        /// system icons.
        /// </summary>
        public FoldersTree()
        {
            this.InitializeComponent();
            this.InitializeSystemIcons();
            if (useSystemIcons)
                this.tvDirectories.ImageList = this.SystemIcons;
        }

        #endregion

        #region . Properties .

        protected Size SystemIconSize
        {
            get { return (this.LargeSystemIcons) ? new Size(m_LargeSize, m_LargeSize) : new Size(m_SmallSize, m_SmallSize); }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool UseSystemIcons
        {
            get { return this.useSystemIcons; }
            set 
            {
                useSystemIcons = value;
                this.RebuildTree();
            }
        }
        [System.ComponentModel.Browsable(false)]
        public ImageList SystemIcons
        {
            get { return (this.LargeSystemIcons) ? largeImageList : smallImageList; }
        }
        [System.ComponentModel.DefaultValue(false)]
        public bool AllowDragItem
        {
            get { return this.allowDrag; }
            set { this.allowDrag = value; }
        }
        [System.ComponentModel.DefaultValue(null)]
        public ImageList ImageList
        {
            // While UseSystemIcons is true, this returns the system cache and the stored imageList
            // is not attached to the tree.
            get { return (this.UseSystemIcons) ? this.SystemIcons : imageList; }
            set 
            {
                imageList = value;
                this.RebuildTree();
            }
        }
        [System.ComponentModel.DefaultValue(-1)]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [System.Windows.Forms.RelatedImageList("ImageList")]
        public int ImageIndex
        {
            // With system icons, nodes pick images through ImageKey, so this reports 0 rather than
            // the tree's own index.
            get { return (this.UseSystemIcons) ? 0 : this.tvDirectories.ImageIndex; }
            set { this.tvDirectories.ImageIndex = value; }
        }
        [System.ComponentModel.DefaultValue(-1)]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [System.Windows.Forms.RelatedImageList("ImageList")]
        public int SelectedImageIndex
        {
            get { return (this.UseSystemIcons) ? 0 : this.tvDirectories.SelectedImageIndex; }
            set { this.tvDirectories.SelectedImageIndex = value; }
        }
        [System.ComponentModel.Browsable(false)]
        public TreeNodeCollection Nodes
        {
            get { return this.tvDirectories.Nodes; }
        }
        public string[] InitalDirectories
        {
            get { return this.initalDirectories; }
            set 
            { 
                this.initalDirectories = value;
                this.RebuildTree();
            }
        }
        [System.ComponentModel.DefaultValue(false)]
        public bool LargeSystemIcons
        {
            get { return largeSystemIcons; }
            set { largeSystemIcons = value;
                this.RebuildTree();
            }
        }
        [System.ComponentModel.DefaultValue(typeof(BorderStyle), "Fixed3D")]
        public BorderStyle BorderStyle
        {
            get { return this.tvDirectories.BorderStyle; }
            set { this.tvDirectories.BorderStyle = value; }
        }
        [System.ComponentModel.Browsable(false)]
        public DirectoryNode SelectedNode
        {
            get { return this.tvDirectories.SelectedNode as DirectoryNode; }
            set { this.tvDirectories.SelectedNode = value; }
        }

        #endregion

        void tvDirectories_MouseUp(object sender, MouseEventArgs e)
        {
            m_bDragging = false;
        }
        void tvDirectories_MouseDown(object sender, MouseEventArgs e)
        {
            // dragNode becomes null when the press lands on empty space, and MouseMove then
            // refuses to start a drag.
            dragStart = e.Location;
            dragNode = this.tvDirectories.GetNodeAt(e.Location) as DirectoryNode;
            if (allowDrag)
                m_bDragging = true;
            else
                m_bDragging = false;
        }
        void tvDirectories_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging starts only with the left button held after pressing on a node;
            // dragNode is set on mouse down.
            if (e.Button != MouseButtons.Left || dragNode == null || !allowDrag)
            {
                m_bDragging = false;
                return;
            }

            if (!m_bDragging)
                return;

            // Example: a press at (100,50) followed by a move to (105,60) gives dy = 10, which
            // reaches the threshold and starts a drag; a move to (109,59) does not.
            if ((Math.Abs(e.Location.X - dragStart.X) >= mouseDragRectSize.Width) ||
                (Math.Abs(e.Location.Y - dragStart.Y) >= mouseDragRectSize.Height))
            {
                // The flag is cleared before DoDragDrop, so later moves during the same press
                // cannot start a second drag; only a new mouse down sets it again.
                m_bDragging = false;
                DirectoryNode n = dragNode;
                DragDropEffects d = DoDragDrop(n, DragDropEffects.Link);
            }
        }

        void tvDirectories_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // If the node is a plain TreeNode, n is null and subscribers receive event args with a
            // null node.
            DirectoryNode n = ((TreeNode)e.Node) as DirectoryNode;
            DirectoryNodeMouseClickEventArgs npe = new DirectoryNodeMouseClickEventArgs(n, e.Button, e.Clicks, e.X, e.Y, e.Delta);
            this.OnNodeMouseClick(this, npe);
        }

        void tvDirectories_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            DirectoryNode n = ((TreeNode)e.Node) as DirectoryNode;
            DirectoryNodeMouseClickEventArgs npe = new DirectoryNodeMouseClickEventArgs(n, e.Button, e.Clicks, e.X, e.Y, e.Delta);
            this.OnNodeMouseDoubleClick(this, npe);
        }

        void tvDirectories_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            // Hovering over a node with the button held can change which node a drag started by
            // MouseMove carries.
            dragNode = e.Node as DirectoryNode;
            DirectoryNodeEventArgs npe = new DirectoryNodeEventArgs(e.Node as DirectoryNode);
            this.OnNodeMouseHover(this, npe);
        }

        /// <summary>
        /// The icon is requested again because SHGFI_OPENICON depends on IsExpanded, so expanding
        /// and collapsing switch between the open and closed folder images.
        /// </summary>
        protected virtual void tvDirectories_AfterExpand(object sender, TreeViewEventArgs e)
        {
            this.SetNodeSystemIcon(e.Node as DirectoryNode);
        }

        protected virtual void tvDirectories_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            this.SetNodeSystemIcon(e.Node as DirectoryNode);
        }

        protected virtual void tvDirectories_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            DirectoryNode n = e.Node as DirectoryNode;

            // This clears the child nodes that were used for temporarily enable expandination of tree-view nodes.
            n.ClearTempNodes();

            // If children remain after the placeholders are removed, they were loaded earlier, so
            // the directory is listed only once per node.
            if (e.Node.Nodes.Count != 0)
                return;
            
            DirectoryInfo info = n.Info;
            
            // GetDirectories throws for folders that cannot be read; such folders show no children.
            DirectoryInfo[] dirs;
            try
            {
                // Only UnauthorizedAccessException is caught; any other exception thrown by
                // GetDirectories leaves this handler.
                dirs = info.GetDirectories();
            }
            catch (UnauthorizedAccessException)
            {
                return;
            }
            DirectoryNode nt;
            foreach (DirectoryInfo d in dirs)
            {
                nt = new DirectoryNode(d);
                n.Nodes.Add(nt);
                // Each child gets its icon as it is added, while it is still collapsed, so it
                // shows the closed-folder image.
                this.SetNodeSystemIcon(nt);
            }
        }

        protected virtual void InitializeDirectories()
        {
            if (initalDirectories == null || m_IsInitializing)
                return;

            // Every existing node is discarded, so any expansion state must be captured before
            // this call, as RebuildTree does.
            this.tvDirectories.Nodes.Clear();

            foreach (string dir in this.initalDirectories)
            {
                // Paths that do not exist are skipped silently, so the tree can have fewer roots
                // than the array has entries; duplicate paths give duplicate roots.
                if (!Directory.Exists(dir))
                    continue;

                DirectoryInfo info = new DirectoryInfo(dir);
                DirectoryNode node = new DirectoryNode(info);
                this.tvDirectories.Nodes.Add(node);
                this.SetNodeSystemIcon(node);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected virtual void RebuildTree()
        {
            if (this.m_IsInitializing)
                return;

            // The check-box setting is saved here and restored below after the image list and row
            // height have been changed.
            bool showCheckboxes = this.tvDirectories.CheckBoxes;

            // The expansion state is captured before InitializeDirectories replaces the nodes, and
            // it is reapplied at the end.
            string[] currentState = this.GetCurrentTreeState();

            // Clearing the list first means the assignment below always changes the property, even
            // when the same list is assigned again.
            this.tvDirectories.ImageList = null;
            this.tvDirectories.CheckBoxes = false;

            this.tvDirectories.ImageList = this.ImageList;
            // Row height follows the icons: 16 or 32 for system icons; for a custom list 24 pixels
            // high it is 24, and for a 12 pixel list or no list it is 16.
            if (useSystemIcons)
                this.tvDirectories.ItemHeight = this.SystemIconSize.Height;
            else            
            {
                if (imageList != null && imageList.ImageSize.Height > m_SmallSize)
                    this.tvDirectories.ItemHeight = imageList.ImageSize.Height;
                else
                    this.tvDirectories.ItemHeight = m_SmallSize;
            }

            // The property changes value twice and ends at the saved showCheckboxes value, so the
            // setting itself is unchanged afterwards.
            this.tvDirectories.CheckBoxes = false;
            this.tvDirectories.CheckBoxes = true;
            this.tvDirectories.CheckBoxes = showCheckboxes;

            this.InitializeDirectories();

            this.SetCurrentTreeState(currentState);
        }

        protected void InitializeSystemIcons()
        {
            this.smallImageList.ImageSize = new Size(m_SmallSize, m_SmallSize);
            // 32-bit depth keeps the alpha channel of the shell icons when they are added to the
            // caches.
            this.smallImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.largeImageList.ImageSize = new Size(m_LargeSize, m_LargeSize);
            this.largeImageList.ColorDepth = ColorDepth.Depth32Bit;
        }

        public void CollapseAll()
        {
            this.tvDirectories.CollapseAll();
        }

        public void ExpandAll()
        {
            this.tvDirectories.ExpandAll();
        }

        /// <summary>
        /// Takes its icon from the shared shFileInfo, so it must be called after SHGetFileInfo and
        /// before DestroyIcon. The icon is drawn over the tree's background colour and scaled to
        /// the requested size.
        /// </summary>
        protected Bitmap GetIconImage(IntPtr hIcon, Size size)
        {
            Icon ico = Icon.FromHandle(this.shFileInfo.hIcon);
            
            Icon currentIcon = (Icon)ico.Clone();
            Bitmap retimg = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(retimg))
            {
                Rectangle r = new Rectangle(new Point(), size);
                g.FillRectangle(new SolidBrush(this.tvDirectories.BackColor), r);
                g.DrawImage(currentIcon.ToBitmap(), r);
            }
            return retimg;
        }

        protected void SetNodeSystemIcon(DirectoryNode node)
        {
            // With system icons off, nodes keep whatever image settings they already have.
            if (!useSystemIcons)
                return;

            string path = node.Info.FullName;

            // Example: a small-icon, expanded node gets SHGFI_ICON | SHGFI_SYSICONINDEX |
            // SHGFI_SMALLICON | SHGFI_OPENICON; a large-icon, collapsed node gets only the first
            // two flags.
            uint flags = Constants.SHGFI_ICON | Constants.SHGFI_SYSICONINDEX | ((this.LargeSystemIcons) ? 0 : Constants.SHGFI_SMALLICON) 
                | ((node.IsExpanded) ? Constants.SHGFI_OPENICON : 0);

            uint fileAttributes = 0;

            try
            {
                this.hSysImgList = NativeMethods.SHGetFileInfo(path, fileAttributes, ref shFileInfo, (uint)Marshal.SizeOf(shFileInfo), flags);

                // The key is the system icon index as text, so folders sharing an icon share one
                // cached bitmap, and only the first request for an index creates it.
                if (!this.SystemIcons.Images.ContainsKey(shFileInfo.iIcon.ToString()))
                    this.SystemIcons.Images.Add(shFileInfo.iIcon.ToString(), GetIconImage(shFileInfo.hIcon, this.SystemIconSize));
                // The handle returned by SHGFI_ICON is released here, after it has been copied
                // into a bitmap.
                NativeMethods.DestroyIcon(shFileInfo.hIcon);
                node.ImageKey = shFileInfo.iIcon.ToString();
                node.SelectedImageKey = shFileInfo.iIcon.ToString();
            }
            catch
            { }
        }

        private void GetExpandedNodes(DirectoryNode node, ref List<string> startupState)
        {
            // Recursion stops at empty or collapsed nodes, so an expanded folder inside a
            // collapsed one is not recorded.
            if (node.IsEmpty || (!node.IsExpanded))
                return;

            // Paths are added depth first, each parent before its children.
            startupState.Add(node.Info.FullName);

            foreach (DirectoryNode n in node.Nodes)
                GetExpandedNodes(n, ref startupState);
        }

        public string[] GetCurrentTreeState()
        {
            List<string> startupState = new List<string>();
            foreach (DirectoryNode ln in this.Nodes)
                this.GetExpandedNodes(ln, ref startupState);
            string[] oldState = new string[startupState.Count];
            startupState.CopyTo(oldState);
            return oldState;
        }

        public void SetCurrentTreeState(string[] state)
        {
            // A null state or an empty tree leaves everything as it is.
            if ((state == null) || (this.Nodes.Count == 0))
                return;
            List<string> startupState = new List<string>();
            startupState.InsertRange(0, state);

            foreach (DirectoryNode ln in this.Nodes)
            {
                DirectoryNode tn = ln;
                // The walk follows NextVisibleNode, and expanding a node makes its children
                // visible next. For example, with a saved state of {X, X\Y}, expanding X loads Y,
                // and Y is reached and expanded in the same pass.
                while (tn != null)
                {
                    if (startupState.Contains(tn.Info.FullName))
                        tn.Expand();
                    tn = tn.NextVisibleNode as DirectoryNode;
                }
            }
        }

        #region ISupportInitialize Members

        public void BeginInit()
        {
            this.m_IsInitializing = true;
        }

        public void EndInit()
        {
            this.m_IsInitializing = false;
            // The tree is built once, after all properties set since BeginInit are in place.
            this.RebuildTree();
        }

        #endregion
    }
}
