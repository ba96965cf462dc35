using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Threading;

using Dranefen.General;
using Dranefen.General.Threading;
using Dranefen.General.Collections;
using Dranefen.Skin;

namespace ZalbeTia
{
	#region FolderTreeView
	/// <summary>
	/// The FolderTreeView class provides folder browsing similar to the Windows explorer's folder tree.
	/// The FolderTreeView should be allowed to handle all image rendering and initializing.
	/// </summary>
	public sealed partial class FolderTreeView : GraphicTreeView
	{
		#region Variables
		/// <summary>
		/// Created only when CacheFolder is set to a non-empty path; Cache, FlushCacheChanges and
		/// CompactCacheFolder dereference it without a null check.
		/// </summary>
		private ExtendedCachedFoldersCollection cache;
		/// <summary>
		/// Square preview sizes in pixels. ItemHeight is compared against them to pick which
		/// preview a node shows: up to 32 small, up to 64 medium, above 64 large.
		/// </summary>
		internal static readonly int SmallFolderViewSize = 32;
		internal static readonly int MediumFolderViewSize = 64;
		internal static readonly int LargeFolderViewSize = 128;
		
		private List<RootFolderTreeNode> roots;
		private ThreadQueueManager queuemanager;
		/// <summary>
		/// Nodes drawn before their folder reached the Full loading state wait here, so their
		/// previews can be requested once child loading starts.
		/// </summary>
		private OnIdleUpdateList<FolderTreeNode> setQueueBefore;

		/// <summary>
		/// Gets or sets the cache folder where to keep the cached folder meta-data.
		/// </summary>
		private string explicitCacheFolder;
		public string CacheFolder
		{
			get { return explicitCacheFolder; }
			set
			{
				// Stored even when null or empty, but then the existing cache is kept rather than
				// replaced.
				explicitCacheFolder = value;
				if (!string.IsNullOrEmpty(value))
				{
					// The folder is created before the cache collection is built on it, so the
					// collection always gets an existing directory.
					if (!Directory.Exists(explicitCacheFolder))
						Directory.CreateDirectory(explicitCacheFolder);

					cache = new ExtendedCachedFoldersCollection(value);
				}
			}
		}

		/// <summary>
		/// Gets the collection holding the cached folder meta-data.
		/// </summary>
		internal ExtendedCachedFoldersCollection Cache
		{
			get { return cache; }
		}
		#endregion
		#region Methods
		
		/// <summary>
		/// Only visible, fully loaded child folders are asked for their details again; hidden or
		/// partly loaded nodes stay in the list untouched.
		/// </summary>
		private void FolderTreeView_StartedLoadingChildren(object sender, EventArgs e)
		{
			// Check if we need to renitiate all loaded nodes to ensure full meta-data.
			foreach (FolderTreeNode node in setQueueBefore)
				if (node.IsVisible && node.LogicalNode.LoadingState == NodeLoadingState.Full && node.LogicalNode is ChildFolderTreeNode)
					(node.LogicalNode as ChildFolderTreeNode).cache_RequestingChildNodeDetails();
		}

		/// <summary>
		/// Updates the small image views of the folder of this treenode.
		/// </summary>
		/// <param name="child"></param>
		private void setSmallView(FolderTreeNode child)
		{
			// Each preview is built at most once per node until RefreshNode clears the flag.
			if (child.smallViewBuilt)
				return;

			Bitmap Image = new Bitmap(SmallFolderViewSize, SmallFolderViewSize);
			ExtendedFolderData folder = child.LogicalNode.FolderData as ExtendedFolderData;
			FileDetailsCollection folderFiles = folder.Files;

			// The last argument is the number of file thumbnails packed into the preview: 1 for
			// small, 4 for medium, 9 for large.
			BuildFolderView(folderFiles, ref Image, 1);

			// When no image comes back, a skin placeholder is shown and nothing is written to the
			// folder metadata, so the cache keeps no small preview.
			if (Image != null)
			{
				child.smallImage = Image;
				(GetExtendedMetaData(child) as ExtendedFolderData).SmallImage = child.smallImage;
			}
			else
				child.smallImage = Skin.Skin_FolderTreeViewImageBackground_SmallEmpty;

			// Set on both branches so an empty folder is not rebuilt on every draw.
			child.smallViewBuilt = true;
			
			// Make sure the new view gets drawn where it should...
			setItemImage(child);
		}

		/// <summary>
		/// Updates the medium images views of the folder of this treenode.
		/// </summary>
		/// <param name="child"></param>
		private void setMediumView(FolderTreeNode child)
		{
			if (child.mediumViewBuilt)
				return;

			// Same pattern as the small view with 4 thumbnails in 64 pixels.
			Bitmap Image = new Bitmap(MediumFolderViewSize, MediumFolderViewSize);
			ExtendedFolderData folder = child.LogicalNode.FolderData as ExtendedFolderData;
			FileDetailsCollection folderFiles = folder.Files;

			BuildFolderView(folderFiles, ref Image, 4);

			if (Image != null)
			{
				child.mediumImage = Image;
				(GetExtendedMetaData(child) as ExtendedFolderData).MediumImage = child.mediumImage;
			}
			else
				child.mediumImage = Skin.Skin_FolderTreeViewImageBackground_MediumEmpty;

			child.mediumViewBuilt = true;

			// Make sure the new view gets drawn where it should...
			setItemImage(child);
		}

		/// <summary>
		/// Updates the large images views of the folder of this treenode.
		/// </summary>
		/// <param name="child"></param>
		private void setLargeView(FolderTreeNode child)
		{
			if (child.largeViewBuilt)
				return;

			// Same pattern as the small view with 9 thumbnails in 128 pixels.
			Bitmap Image = new Bitmap(LargeFolderViewSize, LargeFolderViewSize);
			ExtendedFolderData folder = child.LogicalNode.FolderData as ExtendedFolderData;
			FileDetailsCollection folderFiles = folder.Files;

			BuildFolderView(folderFiles, ref Image, 9);

			if (Image != null)			
			{
				child.largeImage = Image;
				(GetExtendedMetaData(child) as ExtendedFolderData).LargeImage = child.largeImage;
			}
			else
				child.largeImage = Skin.Skin_FolderTreeViewImageBackground_LargeEmpty;

			child.largeViewBuilt = true;

			// Make sure the new view gets drawn where it should...
			setItemImage(child);
		}

		private ExtendedFolderData GetExtendedMetaData(FolderTreeNode e)
		{
			return (e.LogicalNode.FolderData as ExtendedFolderData);
		}

		/// <summary>
		/// Updates the view of this treenode.
		/// </summary>
		/// <param name="state"></param>
		private void updateFolderTreeImage(QueuedThreadState state)
		{
			// Runs on the queue manager's worker; the node is the single parameter passed by
			// setItemImage.
			FolderTreeNode node = (state.Parameters[0] as FolderTreeNode);

			if (node.IsVisible)
			{
				// These tests are not exclusive: at 32 or less both the small and the medium
				// previews are built, so switching up to medium needs no rebuild.
				if (ItemHeight <= SmallFolderViewSize)
				{
					if (node.smallImage == null)
						setSmallView(node);
				}
				if (ItemHeight <= MediumFolderViewSize)
				{
					if (node.mediumImage == null)
						setMediumView(node);
				}
				if (ItemHeight > MediumFolderViewSize)
				{
					if (node.largeImage == null)
						setLargeView(node);
				}
			}

			// Cleared even when the node was not visible, so the next draw can queue it again.
			node.isQueued = false;

			// A node's image content can only be updated when its visible...
			node.UpdateTreeView(false);
		}

		/// <summary>
		/// Updates the image of the folder tree depending on the visibility of the node
		/// and its loading state.
		/// </summary>
		/// <param name="node">The node whose image to update.</param>
		private void setItemImage(FolderTreeNode node)
		{
			// Nodes not yet loaded keep whatever image they had; root nodes are marked loaded as
			// soon as they are added.
			if (node.isLoaded)
			{
				Bitmap image = null;

				if (ItemHeight <= SmallFolderViewSize)
					image = node.smallImage;
				else if (ItemHeight <= MediumFolderViewSize)
					image = node.mediumImage;
				else
					image = node.largeImage;

				// A preview already built is shown directly and no work is queued.
				if (image != null)
				{
					node.Image = image;
					return;
				}
				else
				{
					if (ItemHeight <= SmallFolderViewSize)
						node.Image = Skin.Skin_FolderTreeViewImageBackground_SmallEmpty;
					else if (ItemHeight <= MediumFolderViewSize)
						node.Image = Skin.Skin_FolderTreeViewImageBackground_MediumEmpty;
					else
						node.Image = Skin.Skin_FolderTreeViewImageBackground_LargeEmpty;
				}

				// isQueued keeps a node from being queued twice while its preview is still being
				// built.
				if (!node.isQueued)
				{
					node.isQueued = true;
					queuemanager.EnqueueThread(new QueuedThreadStart(updateFolderTreeImage), node);
				}
			}
		}
		#endregion

		#region Overrides
		protected override void Dispose(bool disposing)
		{
            // Root loading, the preview queue and the waiting list are all stopped before the base
            // control releases its handles.
            this.Abort();
            queuemanager.Abort(AbortMethods.Aggresive, true);
			setQueueBefore.Cancel();
			
			base.Dispose(disposing);
		}

		protected override void OnDrawNode(GraphicTreeDrawNodeEventArgs e)
		{
			FolderTreeNode node = e.Node as FolderTreeNode;
			
			// Partly loaded nodes are held back instead of getting a preview; Contains keeps each
			// node in the list only once.
			if (node.LogicalNode.LoadingState != NodeLoadingState.Full)
			{
				if (!setQueueBefore.Contains(node))
					setQueueBefore.Add(node);
			}
			else
				setItemImage(node);

			// Draws the processing overlay in a square as high as the row, at the left edge, while
			// the folder is still loading or its preview is queued.
			if (node.LogicalNode.LoadingState != NodeLoadingState.Full || node.isQueued)
				e.Graphics.DrawImage(Skin.Skin_ImagesFolderTreeView_ProcessingSubFolders, new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Height, e.Bounds.Height));

			base.OnDrawNode(e);
		}
		#endregion

		#region Folders
		public void AddRoot(string root, string[] patterns, int maxLoadingDepth, bool loadAll)
		{
			// Roots load on threads below normal priority so that the UI stays responsive.
			RootFolderTreeNode rootNode = new RootFolderTreeNode(root, patterns, ThreadPriority.BelowNormal);

			rootNode.MaxLoadingDepth = maxLoadingDepth;
			rootNode.LoadEmptyFolders = loadAll;
			roots.Add(rootNode);

			FolderTreeNode node = new FolderTreeNode(rootNode);
			// The view node is added before loading starts so that load events find it already in
			// the tree.
			this.Nodes.Add(node);
			
			(node as FolderTreeNode).isLoaded = true;
			rootNode.BeginLoading();
		}

		public void RemoveRoot(string root)
		{
			// Both paths are normalised through DirectoryInfo.FullName, so relative paths match
			// absolute ones; the comparison is case-sensitive.
			DirectoryInfo infpt = new DirectoryInfo(root);
			foreach (FolderTreeNode node in this.Nodes)
			{
				DirectoryInfo outfpt = new DirectoryInfo(node.LogicalNode.Path);
				if (outfpt.FullName == infpt.FullName)
				{
					this.Nodes.Remove(node);

					RootFolderTreeNode rootNode = node.LogicalNode as RootFolderTreeNode;
					if (rootNode != null)
						rootNode.AbortLoading();
					roots.Remove(rootNode);
					
					// The loop stops after the first match, since the node collection was changed
					// and cannot be enumerated further.
					break;
				}
			}
		}

		/// <summary>
		/// Loading of the roots is not aborted here; call Abort first if they are still loading.
		/// </summary>
		public void ClearRoots()
		{
			roots.Clear();
			this.Nodes.Clear();
		}

		public void Abort()
		{
			foreach (RootFolderTreeNode root in roots)
				root.AbortLoading();

			queuemanager.Abort(AbortMethods.Aggresive, true);
			setQueueBefore.Cancel();
		}

		/// <summary>
		/// Get all top-most nodes in the Folder tree.
		/// </summary>
		/// <returns></returns>
		public List<string> GetRoots()
		{
			List<string> tempProperties = new List<string>();
			foreach (FolderTreeNode treeNode in Nodes)
				tempProperties.Add(treeNode.LogicalNode.Path);

			return tempProperties;
		}

		/// <summary>
		/// Gets all the files that are loaded in all loaded folders.
		/// </summary>
		/// <returns></returns>
		public List<string> GetFilesList()
		{
			List<string> tempProperties = new List<string>();
			foreach (FolderTreeNode treeNode in Nodes)
				tempProperties.AddRange(treeNode.GetFilesList(true));
			
			return tempProperties;
		}

		/// <summary>
		/// Gets all the files that are loaded in the selected folders
		/// in the treeview.
		/// </summary>
		/// <returns>The list of files, if any</returns>
		public List<string> GetSelectionFilesList()
		{
			List<string> tempProperties = new List<string>();
			// Each selected node adds its subfolders too, so selecting a folder and one of its
			// children lists the child's files twice.
			foreach (FolderTreeNode treeNode in Selection)
				tempProperties.AddRange(treeNode.GetFilesList(true));

			return tempProperties;
		}
		#endregion
		#region Cache Methods
		/// <summary>
		/// Makes sure all changes are realized in the caches.
		/// </summary>
		public void FlushCacheChanges()
		{
			// Throws when CacheFolder was never set to a non-empty path.
			this.cache.SaveUnsavedCacheItems();
		}

		/// <summary>
		/// Deletes all files in the cache folder that would otherwise not be read.
		/// Careful usage is recommended since no back-up is performed here.
		/// </summary>
		public void CompactCacheFolder()
		{
			// Deletes files without a backup; also needs a configured CacheFolder.
			cache.Compact();
		}
		#endregion
	}
	#endregion // FolderTreeView
}
