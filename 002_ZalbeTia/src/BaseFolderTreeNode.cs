/*
 * Maintains a lazily loaded tree of folder nodes whose metadata comes either from a
 * RequestingChildNodeDetails handler or from the disk. CreateChildren walks a node's subfolders,
 * asks LoadNode for each one's FolderData, attaches the folders worth showing and recurses until
 * MaxLoadingDepth levels below the starting depth, marking the deepest ones ClosestChildrenLoaded.
 * RefreshNode compares each loaded folder's LastWriteTime with the saved one and rebuilds only the
 * subtrees that changed. Progress is reported through the events declared at the end of the class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ZalbeTia
{
    public abstract class BaseFolderTreeNode
    {
        #region Class Member Declarations
        /// <summary>
        /// Children shown under this node; CreateChildren fills the list of currentParent, which
        /// need not be the node the method runs on.
        /// </summary>
        List<ChildFolderTreeNode> _childNodes = new List<ChildFolderTreeNode>();
        string[] _patterns;
        string _path;
        NodeLoadingState _loadingState;
        int _depth;
        FolderData _folderData;
        #endregion

        public BaseFolderTreeNode(string path, string[] patterns)
        {
            _path = path; _patterns = patterns;
        }

        #region Properties
        public string[] Patterns { get { return _patterns; } }
        public string Path { get { return _path; } }
        /// <summary>
        /// LoadNode compares this state by order (anything below MetaOnly is raised to MetaOnly),
        /// so the order of the enum's values matters.
        /// </summary>
        public NodeLoadingState LoadingState { get { return _loadingState; } protected set { _loadingState = value; } }
        public List<ChildFolderTreeNode> ChildNodes { get { return _childNodes; } protected set { _childNodes = value; } }
        /// <summary>
        /// Levels from the root; each child created in CreateChildren gets currentParent's Depth
        /// plus one.
        /// </summary>
        public int Depth { get { return _depth; } protected set { _depth = value; } }
        public FolderData FolderData { get { return _folderData; } internal set { _folderData = value; } }
        #endregion

        #region Node-Management Functions

        /// <summary>
        /// Detaches a child node from its parent's ChildNodes, optionally does the same for each
        /// descendant, then raises NodeRemoved on this node. A root has no parent list, so only the
        /// recursion and the event apply to it.
        /// </summary>
        private void RemoveNode(bool recursive)
        {
            //Remove this node from the ChildNodes collection of this node parent (recursive removing from the tip back up to the root)
            if (this is ChildFolderTreeNode)
            {
                List<ChildFolderTreeNode> parents_children = (this as ChildFolderTreeNode).ParentFolder.ChildNodes;
                ChildFolderTreeNode THIS = this as ChildFolderTreeNode;

                parents_children.Remove(THIS);
            }

            //Recursively remove all notes below
            if (recursive)
                foreach (ChildFolderTreeNode node in ChildNodes)
                    node.RemoveNode(true);

            OnNodeRemoved(this, new TreeNodeEventArgs(this));
        }

        /// <summary>
        /// Starting node can be either a RootFolderTreeNode OR a ChildFolderTreeNode
        /// </summary>
        protected void RefreshNode(BaseFolderTreeNode startNode)
        {
            // dinfo stays null when the folder no longer exists; the write-time check is then
            // skipped and only the already loaded children are refreshed.
            DirectoryInfo dinfo = null;

            if (Directory.Exists(startNode.Path))
                dinfo = new DirectoryInfo(startNode.Path);

            //  MetaData already loaded
            //  Compare LastSaveWriteTime
            //  Update appropriately
            if (startNode.FolderData != null)
            {
                // A changed write time means the contents may differ, so metadata is reloaded and
                // the whole subtree is rebuilt from the node's own depth, which makes the
                // per-child refresh below unnecessary.
                if (dinfo != null && dinfo.LastWriteTime != startNode.FolderData.LastSavedWriteTime)
                {
                    startNode.LoadNode(startNode);
                    startNode.CreateChildren(startNode, startNode.Depth);
                    startNode.OnContentChanged(this, new TreeNodeEventArgs(startNode));
                    return;
                }

                //  Ensure all expanded (below this startNode) have valid info
                foreach (ChildFolderTreeNode location in startNode.ChildNodes)
                {
                    location.RefreshNode(location);
                }
            }
        }

        /// <summary>
        /// Reads subfolders from this node's FolderData but attaches the new nodes to
        /// currentParent; baseDepth is the depth the load started from and bounds the recursion.
        /// With baseDepth 0 and MaxLoadingDepth 2, a depth-1 child passes 1 - 0 &lt; 2 and loads
        /// its own children, while a depth-2 child fails 2 &lt; 2 and stops as
        /// ClosestChildrenLoaded.
        /// </summary>
        protected void CreateChildren(BaseFolderTreeNode currentParent, int baseDepth)
        {
            OnStartedLoadingChildren(this, new TreeNodeEventArgs(this));

            //  Clear Children
            ChildNodes.Clear();

            //  Setup info for all children (currentParent != this)
            ChildFolderTreeNode childnode;
            foreach (string str in this.FolderData.SubFolders)
            {
                //  Find the root node
                RootFolderTreeNode root = (currentParent is RootFolderTreeNode) ? currentParent as RootFolderTreeNode : (currentParent as ChildFolderTreeNode).RootFolder;

                //  Create Node
                childnode = new ChildFolderTreeNode(root, currentParent, str, Patterns);
                childnode.Depth = currentParent.Depth + 1;
                //  Load Node for MetaInformation

                bool success = true;
                try
                {
                    // LoadNode runs on currentParent, so RequestingChildNodeDetails is raised on
                    // it; an exception here skips this subfolder, as does a subfolder left without
                    // FolderData.
                    currentParent.LoadNode(childnode);
                }
                catch
                {
                    success = false;
                }

                if (success && childnode.FolderData != null)
                {
                    //  Only folders with files are shown, unless empty folders are wanted
                    if (childnode.FolderData.Files.Count > 0 || root.LoadEmptyFolders)
                    {
                        currentParent.ChildNodes.Add(childnode);
                        currentParent.OnNodeSubFolderAdded(this, new TreeNodeEventArgs(childnode));
                        
                        //  Create Children of this node
                        if (childnode.Depth - baseDepth < root.MaxLoadingDepth)
                        {
                            childnode.LoadingState = NodeLoadingState.Full;
                            childnode.CreateChildren(childnode, baseDepth);
                        }
                        else
                        {
                            childnode.LoadingState = NodeLoadingState.ClosestChildrenLoaded;
                            childnode.OnNodeLoadedClosestChildren(this, new TreeNodeEventArgs(childnode));
                        }
                    }
                    else
                    {
                        // A folder without files, when empty folders are not wanted, is not added,
                        // but its subfolders are scanned and attached straight to currentParent,
                        // so that level is collapsed out of the tree.
                        childnode.CreateChildren(currentParent, baseDepth);
                    }
                }
                childnode = null;
            }

            // Set on the node the method runs on, which in the collapsing call is the hidden child
            // rather than currentParent.
            LoadingState = NodeLoadingState.Full;
            OnNodeCompletedLoadingChildren(this, new TreeNodeEventArgs(this));
        }

        internal void Refresh()
        {
            RefreshNode(this);
        }

        /// <summary>
        /// Requests the meta-data of the node from the GUI, or reads it from disk if none is provided.
        /// </summary>
        internal void LoadNode(BaseFolderTreeNode node)
        {
            // Handlers may fill FolderData on these args; a value set there is used instead of
            // reading the disk.
            FolderDataEventArgs requestDataArgs = new FolderDataEventArgs(node);
            OnRequestingChildNodeDetails(this, requestDataArgs);

            //  If the requestingEvent provides it's own FolderData, use this.
            if (requestDataArgs.FolderData != null)
                node.FolderData = requestDataArgs.FolderData;
            else if (Directory.Exists(node.Path))
            {
                //  Get FolderData on Disk
                node.FolderData = new FolderData(node.Path, node.Patterns);
            }

            // With no data from a handler and no directory on disk, the node and its descendants
            // are removed from the tree.
            if (node.FolderData != null)
            {
                NodeLoadingState state = node.LoadingState;
                // State is only raised: a node already ranked at or above MetaOnly keeps its
                // state, and the meta event is then not raised again.
                if (state < NodeLoadingState.MetaOnly)
                {
                    node.LoadingState = NodeLoadingState.MetaOnly;

                    OnChildNodeMetaDetailsLoaded(this, new TreeNodeEventArgs(node));
                }
                return;
            }

            //Exclude bad locations from tree
            node.RemoveNode(true);
        }


        #endregion

        #region EventTriggers
        /// <summary>
        /// Each On... method raises its event only when a handler is attached; the sender is what
        /// the caller passes, often the node running the operation rather than the node in the
        /// args.
        /// </summary>
        public event EventHandler<TreeNodeEventArgs> NodeRemoved;
        protected void OnNodeRemoved(object sender, TreeNodeEventArgs e)
        {
            if (NodeRemoved != null)
                NodeRemoved(sender, e);
        }
        public event EventHandler<TreeNodeEventArgs> ContentChanged;
        protected void OnContentChanged(object sender, TreeNodeEventArgs e)
        {
            if (ContentChanged != null)
                ContentChanged(sender,e);
        }
        public event EventHandler<TreeNodeEventArgs> StartedLoadingChildren;
        protected virtual void OnStartedLoadingChildren(object sender, TreeNodeEventArgs e)
        {
            if (StartedLoadingChildren != null)
                StartedLoadingChildren(sender, e);
        }
        public event EventHandler<TreeNodeEventArgs> ChildNodeMetaDetailsLoaded;
        protected virtual void OnChildNodeMetaDetailsLoaded(object sender, TreeNodeEventArgs e)
        {
            if (ChildNodeMetaDetailsLoaded != null)
                ChildNodeMetaDetailsLoaded(sender, e);
        }
        public event EventHandler<TreeNodeEventArgs> NodeLoadedClosestChildren;
        protected virtual void OnNodeLoadedClosestChildren(object sender, TreeNodeEventArgs e)
        {
            if (NodeLoadedClosestChildren != null)
                NodeLoadedClosestChildren(sender, e);
        }
        public event EventHandler<TreeNodeEventArgs> NodeCompletedLoadingChildren;
        protected virtual void OnNodeCompletedLoadingChildren(object sender, TreeNodeEventArgs e)
        {
            if (NodeCompletedLoadingChildren != null)
                NodeCompletedLoadingChildren(sender, e);
        }
        public event EventHandler<TreeNodeEventArgs> NodeSubFolderAdded;
        protected virtual void OnNodeSubFolderAdded(object sender, TreeNodeEventArgs e)
        {
            if (NodeSubFolderAdded != null)
                NodeSubFolderAdded(sender, e);
        }
        /// <summary>
        /// Raised before any metadata is read, so a handler can supply FolderData and spare the
        /// disk scan.
        /// </summary>
        public event EventHandler<FolderDataEventArgs> RequestingChildNodeDetails;
        protected virtual void OnRequestingChildNodeDetails(object sender, FolderDataEventArgs e)
        {
            if (RequestingChildNodeDetails != null)
                RequestingChildNodeDetails(sender, e);
        }

        #endregion
    }
}
