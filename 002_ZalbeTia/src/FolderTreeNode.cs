using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using Dranefen.General;
using Dranefen.Skin;

namespace ZalbeTia
{
    /// <summary>
    /// Represents a single node in the folder tree view.
    /// Holds a reference to the actual node it represents, aswell as all of it's child nodes.
    /// Contains member data specialized for display, like small.medium and large views.
    /// </summary>
    public sealed class FolderTreeNode : GraphicTreeNode, IDisposable
    {
        #region Variables
        private BaseFolderTreeNode logicalNode;
        internal bool smallViewBuilt = false;
        internal bool mediumViewBuilt = false;
        internal bool largeViewBuilt = false;
        internal bool isQueued = false;
        internal bool isLoaded = false;

        /// <summary>
        /// Gets the small image of the folder.
        /// </summary>
        internal Bitmap smallImage = null;

        /// <summary>
        /// Gets the medium image of the folder.
        /// </summary>
        internal Bitmap mediumImage = null;

        /// <summary>
        /// Gets the large image of the folder.
        /// </summary>
        internal Bitmap largeImage = null;
        #endregion
        #region Constructor
        public FolderTreeNode(BaseFolderTreeNode folderNode)
            : base(new DirectoryInfo(folderNode.Path).Name)
        {
            logicalNode = folderNode;
			
			// Every handler is attached to the logical node and never detached, so the logical
			// node keeps this view node alive.
			logicalNode.ChildNodeMetaDetailsLoaded += new EventHandler<TreeNodeEventArgs>(logicalNode_ChildNodeMetaDetailsLoaded);
			logicalNode.NodeLoadedClosestChildren += new EventHandler<TreeNodeEventArgs>(folder_NodeLoadedClosestChildren);
			logicalNode.NodeSubFolderAdded += new EventHandler<TreeNodeEventArgs>(folder_NodeSubFolderAdded);
			logicalNode.RequestingChildNodeDetails += new EventHandler<FolderDataEventArgs>(folder_RequestingChildNodeDetails);

			logicalNode.NodeCompletedLoadingChildren += new EventHandler<TreeNodeEventArgs>(FolderTreeNode_NodeCompletedLoadingChildren);
            logicalNode.StartedLoadingChildren += new EventHandler<TreeNodeEventArgs>(FolderTreeNode_StartedLoadingChildren);

            logicalNode.ContentChanged += new EventHandler<TreeNodeEventArgs>(logicalNode_ContentChanged);
            logicalNode.NodeRemoved += new EventHandler<TreeNodeEventArgs>(logicalNode_NodeRemoved);

			BackColor = Color.FromArgb(248, 248, 248);
        }

		static FolderTreeNode()
		{
		}
        #endregion
        #region Methods
        #region FolderTreeView Events
        private void folder_RequestingChildNodeDetails(object sender, FolderDataEventArgs e)
        {
            FolderTreeView view = TreeView as FolderTreeView;
            // The tree view, and so its Cache, must be set when details are requested; this runs
            // only while the node is part of a FolderTreeView.
            e.FolderData = view.Cache.GetCachedFolder(e.FolderTree.Path, e.FolderTree.Patterns);
        }

        private void FolderTreeNode_NodeCompletedLoadingChildren(object sender, TreeNodeEventArgs e)
        {
            ExtendedFolderData folder = (e.FolderTree.FolderData as ExtendedFolderData);

            // Update node if we have a cache file...
            if (folder.SmallImage != null)
                smallImage = folder.SmallImage;
            
            if (folder.MediumImage != null)
                mediumImage = folder.MediumImage;

            if (folder.LargeImage != null)
                largeImage = folder.LargeImage;

            // Restores the expanded state that Expand and Collapse saved in the folder metadata.
            if (folder.IsExpanded)
                this.Expand();

            isLoaded = true;
            this.UpdateTreeView(false);
        }
        #endregion
        /// <summary>
        /// A reload starts: the sub-folder nodes are built again as the folders are added.
        /// </summary>
        private void FolderTreeNode_StartedLoadingChildren(object sender, TreeNodeEventArgs e)
        {
            isLoaded = false;
            Nodes.Clear();
        }

        private void folder_NodeSubFolderAdded(object sender, TreeNodeEventArgs e)
        {
            Nodes.Add(new FolderTreeNode(e.FolderTree));
        }
        private void folder_NodeLoadedClosestChildren(object sender, TreeNodeEventArgs e) { }
        private void logicalNode_ChildNodeMetaDetailsLoaded(object sender, TreeNodeEventArgs e) { }
        private void logicalNode_NodeRemoved(object sender, TreeNodeEventArgs e)
        {
            // Assumes a parent node; a root removed this way would have no Parent.
            Parent.Nodes.Remove(this);
        }

        /// <summary>
        /// Content changes clear the cached previews without reloading the folder from disk.
        /// </summary>
        private void logicalNode_ContentChanged(object sender, TreeNodeEventArgs e)
        {
            RefreshNode(false);
        }

        public void RefreshNode()
        {
            RefreshNode(true);
        }

        private void RefreshNode(bool recursive)
        {
            // Only the public refresh reloads the logical folder; the old bitmaps are dropped here
            // without being disposed.
            if (recursive)
                logicalNode.Refresh();

            smallViewBuilt = false;
            mediumViewBuilt = false;
            largeViewBuilt = false;

            smallImage = null;
            mediumImage = null;
            largeImage = null;

            this.UpdateTreeView(false);
        }

        public override void Expand()
        {
            base.Expand();
            // The shown sub-folders load their own sub-folders, so they can be expanded in turn.
            foreach (ChildFolderTreeNode child in logicalNode.ChildNodes.ToArray())
                child.LoadClosestChildren();
            // Saved in the folder metadata so the state lasts across loads through the cache.
            GetExtendedMetaData(this).IsExpanded = true;
        }

        public override void Collapse(bool ignoreChildren)
        {
            base.Collapse(ignoreChildren);
            GetExtendedMetaData(this).IsExpanded = false;
        }

        private ExtendedFolderData GetExtendedMetaData(FolderTreeNode e)
        {
            return (e.LogicalNode.FolderData as ExtendedFolderData);
        }

        private void setItemImage()
        {
            if (this.TreeView != null)
                TreeView.Invalidate();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets the node being visually represented.
        /// </summary>
        public BaseFolderTreeNode LogicalNode
        {
            get { return logicalNode; }
        }

        /// <summary>
        /// Gets the extended meta-data of the represented folder.
        /// </summary>
        internal ExtendedFolderData ExtendedMetaData
        {
            get { return (logicalNode.FolderData as ExtendedFolderData); }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Removes any images that were loaded as a result of expanding the node folder.
        /// </summary>
        public void Dispose()
        {
            // A bitmap that the folder metadata also holds stays alive for the cache and the other
            // users of that metadata; only the node's own bitmaps are disposed.
            ExtendedFolderData folder = this.ExtendedMetaData;
            if (this.smallImage != null && (folder == null || this.smallImage != folder.SmallImage))
                this.smallImage.Dispose();
            this.smallImage = null;

            if (this.mediumImage != null && (folder == null || this.mediumImage != folder.MediumImage))
                this.mediumImage.Dispose();
            this.mediumImage = null;

            if (this.largeImage != null && (folder == null || this.largeImage != folder.LargeImage))
                this.largeImage.Dispose();
            this.largeImage = null;
        }

        #endregion

        /// <summary>
        /// Gets a list of all files in this folders and its childs.
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.List<string> GetFilesList(bool includeChildren)
        {
            System.Collections.Generic.List<string> returner;

            // Lists files straight from disk with the node's patterns, not from the cached
            // metadata, so the result reflects the folder as it is now.
            returner = Files.ListFilesRaw(LogicalNode.Path, LogicalNode.Patterns, SearchOption.TopDirectoryOnly);

            // Only child nodes that already exist in the tree are included, so subfolders not yet
            // loaded add nothing.
            if (includeChildren)
                foreach (FolderTreeNode node in Nodes)
                    returner.AddRange(node.GetFilesList(true));

            return returner;
        }
	}
}
