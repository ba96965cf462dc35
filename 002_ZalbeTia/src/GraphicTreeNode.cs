using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalbeTia
{
    /// <summary>
    /// A node of a GraphicTreeView: text, image, child nodes, expanded and selected state.
    /// The view and GraphicTreeNodeCollection link it through parent (the parent node) and
    /// treeView (the tree view); UpdateTreeView redraws the view after a change. Setting the text,
    /// image or colours does not redraw (the view's draw handlers set them while painting).
    /// </summary>
    public class GraphicTreeNode
    {
        #region Variables
        /// <summary>The parent node; set by the owning collection.</summary>
        internal GraphicTreeNode parent;
        /// <summary>The tree view; set by the owning collection (or the view for its root).</summary>
        internal GraphicTreeView treeView;

        GraphicTreeNodeCollection nodes;
        bool isRoot;
        bool isExpanded;
        bool isSelected;
        string text = string.Empty;
        Image image;
        Padding imagePadding = new Padding(2);
        Font font;
        Color foreColor = Color.Empty;
        Color backColor = Color.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the hidden root node of a tree view.
        /// </summary>
        public GraphicTreeNode(GraphicTreeView treeView)
        {
            nodes = new GraphicTreeNodeCollection(this);
            this.treeView = treeView;
            isRoot = true;
        }

        public GraphicTreeNode(string text)
        {
            nodes = new GraphicTreeNodeCollection(this);
            this.text = text;
        }

        public GraphicTreeNode(GraphicTreeNode parent, string text)
            : this(text)
        {
            this.parent = parent;
        }
        #endregion

        #region Properties
        public GraphicTreeNodeCollection Nodes
        {
            get { return nodes; }
        }

        public GraphicTreeNode Parent
        {
            get { return parent; }
        }

        /// <summary>
        /// The view the node belongs to; a node added below a node that is not in a view yet
        /// takes the view from its parent.
        /// </summary>
        public GraphicTreeView TreeView
        {
            get
            {
                if (treeView != null)
                    return treeView;
                return parent != null ? parent.TreeView : null;
            }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; }
        }

        public Padding ImagePadding
        {
            get { return imagePadding; }
            set { imagePadding = value; }
        }

        public Font Font
        {
            get { return font; }
            set { font = value; }
        }

        /// <summary>
        /// The node's text colour; unset, it is the view's ForeColor.
        /// </summary>
        public Color ForeColor
        {
            get
            {
                if (foreColor != Color.Empty)
                    return foreColor;
                return TreeView != null ? TreeView.ForeColor : Color.Black;
            }
            set { foreColor = value; }
        }

        /// <summary>
        /// The node's background; Color.Empty paints none.
        /// </summary>
        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        public bool IsRoot
        {
            get { return isRoot; }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
        }

        /// <summary>
        /// True when the node was drawn in the view's last paint.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                GraphicTreeView view = TreeView;
                return view != null && view.IsNodeDrawn(this);
            }
        }

        /// <summary>
        /// Position among the parent's nodes; -1 without a parent.
        /// </summary>
        public int Index
        {
            get { return parent == null ? -1 : parent.Nodes.IndexOf(this); }
        }

        /// <summary>
        /// Depth below the root: the root is 0, its nodes 1.
        /// </summary>
        public int Level
        {
            get { return parent == null ? 0 : parent.Level + 1; }
        }

        public GraphicTreeNode FirstNode
        {
            get { return nodes.Count > 0 ? nodes[0] : null; }
        }

        public GraphicTreeNode LastNode
        {
            get { return nodes.Count > 0 ? nodes[nodes.Count - 1] : null; }
        }

        public GraphicTreeNode NextSibling
        {
            get
            {
                if (parent == null)
                    return null;
                int index = Index;
                return (index >= 0 && index + 1 < parent.Nodes.Count) ? parent.Nodes[index + 1] : null;
            }
        }

        public GraphicTreeNode PrevSibling
        {
            get
            {
                if (parent == null)
                    return null;
                int index = Index;
                return index > 0 ? parent.Nodes[index - 1] : null;
            }
        }

        /// <summary>
        /// The next node in display order: the first child when expanded, else the next sibling
        /// of this node or of its nearest ancestor that has one.
        /// </summary>
        public GraphicTreeNode NextVisibleNode
        {
            get
            {
                if (isExpanded && nodes.Count > 0)
                    return nodes[0];

                GraphicTreeNode current = this;
                while (current != null && !current.isRoot)
                {
                    GraphicTreeNode next = current.NextSibling;
                    if (next != null)
                        return next;
                    current = current.parent;
                }
                return null;
            }
        }

        /// <summary>
        /// The node shown above this one: the last shown descendant of the previous sibling, or
        /// the parent (none above the first top-level node).
        /// </summary>
        public GraphicTreeNode PreviousVisibleNode
        {
            get
            {
                GraphicTreeNode prev = PrevSibling;
                if (prev != null)
                {
                    while (prev.isExpanded && prev.nodes.Count > 0)
                        prev = prev.LastNode;
                    return prev;
                }
                if (parent == null || parent.isRoot)
                    return null;
                return parent;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Number of child nodes, with their descendants when includeSubTrees is set.
        /// </summary>
        public int GetNodeCount(bool includeSubTrees)
        {
            int count = nodes.Count;
            if (includeSubTrees)
                foreach (GraphicTreeNode node in nodes)
                    count += node.GetNodeCount(true);
            return count;
        }

        /// <summary>
        /// Number of child rows shown below this node (descendants of expanded children when
        /// includeSubTrees is set); none when the node is collapsed.
        /// </summary>
        public int GetVisibleNodeCount(bool includeSubTrees)
        {
            if (!isExpanded)
                return 0;
            int count = nodes.Count;
            if (includeSubTrees)
                foreach (GraphicTreeNode node in nodes)
                    count += node.GetVisibleNodeCount(true);
            return count;
        }

        public virtual void Expand()
        {
            if (isExpanded)
                return;
            GraphicTreeView view = TreeView;
            if (view != null && !isRoot)
            {
                GraphicTreeViewCancelEventArgs args = new GraphicTreeViewCancelEventArgs(this, false, GraphicTreeViewAction.Expand);
                view.OnBeforeExpand(args);
                if (args.Cancel)
                    return;
            }
            isExpanded = true;
            if (view != null && !isRoot)
                view.OnAfterExpand(new GraphicTreeViewEventArgs(this, GraphicTreeViewAction.Expand));
            UpdateTreeView(true);
        }

        public void Collapse()
        {
            Collapse(false);
        }

        /// <summary>
        /// Collapses the node; unless ignoreChildren is set its descendants are collapsed too.
        /// The root stays expanded.
        /// </summary>
        public virtual void Collapse(bool ignoreChildren)
        {
            if (!ignoreChildren)
                foreach (GraphicTreeNode node in nodes)
                    node.Collapse(false);

            if (!isExpanded || isRoot)
                return;
            GraphicTreeView view = TreeView;
            if (view != null)
            {
                GraphicTreeViewCancelEventArgs args = new GraphicTreeViewCancelEventArgs(this, false, GraphicTreeViewAction.Collapse);
                view.OnBeforeCollapse(args);
                if (args.Cancel)
                    return;
            }
            isExpanded = false;
            if (view != null)
                view.OnAfterCollapse(new GraphicTreeViewEventArgs(this, GraphicTreeViewAction.Collapse));
            UpdateTreeView(true);
        }

        public void ExpandAll()
        {
            Expand();
            foreach (GraphicTreeNode node in nodes)
                node.ExpandAll();
        }

        public void Toggle()
        {
            if (isExpanded)
                Collapse();
            else
                Expand();
        }

        public void Select()
        {
            Select(false);
        }

        /// <summary>
        /// Adds the node (and its descendants when includeChildren is set) to the view's
        /// selection. The hidden root itself is never selected.
        /// </summary>
        public void Select(bool includeChildren)
        {
            GraphicTreeView view = TreeView;
            if (!isSelected && !isRoot)
            {
                GraphicTreeViewCancelEventArgs args = new GraphicTreeViewCancelEventArgs(this, false, GraphicTreeViewAction.Select);
                if (view != null)
                    view.OnSelectionChanging(args);
                if (!args.Cancel)
                {
                    isSelected = true;
                    if (view != null)
                    {
                        view.Selection.nodes.Add(this);
                        view.OnSelectionChanged(new GraphicTreeViewEventArgs(this, GraphicTreeViewAction.Select));
                    }
                }
            }
            if (includeChildren)
                foreach (GraphicTreeNode node in nodes)
                    node.Select(true);
            UpdateTreeView(false);
        }

        public void Deselect()
        {
            Deselect(false);
        }

        /// <summary>
        /// Removes the node (and its descendants when includeChildren is set) from the view's
        /// selection.
        /// </summary>
        public void Deselect(bool includeChildren)
        {
            if (isSelected)
            {
                isSelected = false;
                GraphicTreeView view = TreeView;
                if (view != null)
                {
                    view.Selection.nodes.Remove(this);
                    view.OnSelectionChanged(new GraphicTreeViewEventArgs(this, GraphicTreeViewAction.Deselect));
                }
            }
            if (includeChildren)
                foreach (GraphicTreeNode node in nodes)
                    node.Deselect(true);
            UpdateTreeView(false);
        }

        public void ToggleSelection()
        {
            if (isSelected)
                Deselect();
            else
                Select();
        }

        /// <summary>
        /// Redraws the view the node is in, on the view's thread; with resizeBars the scroll bars
        /// are laid out again (the rows changed).
        /// </summary>
        internal void UpdateTreeView(bool resizeBars)
        {
            GraphicTreeView view = TreeView;
            if (view == null)
                return;
            // Nodes change on loading threads too (FolderTreeView); the view redraws on its own.
            if (view.InvokeRequired)
            {
                try
                {
                    view.BeginInvoke(new Action<bool>(view.UpdateView), resizeBars);
                }
                catch (InvalidOperationException)
                {
                    // The view's window is gone: nothing to redraw.
                }
            }
            else
                view.UpdateView(resizeBars);
        }

        public override string ToString()
        {
            return text;
        }
        #endregion
    }
}
