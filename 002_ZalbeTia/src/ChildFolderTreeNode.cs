/*
 * A folder node below the root that loads its sub-folders on a background thread.
 * LoadClosestChildren moves the state from ClosestChildrenLoaded to StartedLoadingChildren and
 * starts a thread at the root's LoadingPriority, which passes this node and its Depth to
 * CreateChildren. AbortClosestChildrenLoading stops that thread and repeats down every child.
 */
namespace ZalbeTia {
  using System.Threading;
  public sealed class ChildFolderTreeNode : BaseFolderTreeNode {
    
    private RootFolderTreeNode rootFolder;
    
    private BaseFolderTreeNode parentFolder;
    
    private Thread loadChildrenThread;
    
    public ChildFolderTreeNode(RootFolderTreeNode rootFolder, BaseFolderTreeNode parentFolder, string path, string[] patterns)
            : 
            base(path, patterns) {
      this.rootFolder = rootFolder;
      this.parentFolder = parentFolder;
    }
    internal RootFolderTreeNode RootFolder {
      get {
        return this.rootFolder;
      }
    }
    internal BaseFolderTreeNode ParentFolder {
      get {
        return this.parentFolder;
      }
    }
    private void LoadChildrenThreadProc(object args) {
      object[] argsArray = args as object[];
      ChildFolderTreeNode node = argsArray[0] as ChildFolderTreeNode;
      int depth = ((int)(argsArray[1]));
      CreateChildren(node, depth);
    }
    internal void LoadClosestChildren() {
      bool shouldProceed = false;
      // The check and the state change happen together under the lock, so only one caller wins the
      // switch and starts a thread.
      lock (this) {
        if (LoadingState == NodeLoadingState.ClosestChildrenLoaded) {
          LoadingState = NodeLoadingState.StartedLoadingChildren;
          shouldProceed = true;
        }
      }
      if (!shouldProceed) {
        return;
      }
      // Stops any earlier loading thread on this node and its children before the field is
      // replaced.
      AbortClosestChildrenLoading();
      this.loadChildrenThread = new Thread(new ParameterizedThreadStart(LoadChildrenThreadProc));
      this.loadChildrenThread.Priority = this.rootFolder.LoadingPriority;
      this.loadChildrenThread.Start(new object[] {
                    this,
                    this.Depth});
    }
    /// <summary>
    /// Called for a shown, fully loaded node: its sub-folders that only hold their meta-data load
    /// their own sub-folders.
    /// </summary>
    internal void cache_RequestingChildNodeDetails() {
      foreach (ChildFolderTreeNode node in ChildNodes.ToArray()) {
        node.LoadClosestChildren();
      }
    }
    internal void AbortClosestChildrenLoading() {
      if (loadChildrenThread != null) {
        loadChildrenThread.Abort();
        // Waits at most 3000 ms for the aborted thread, then drops the reference either way.
        loadChildrenThread.Join(3000);
        loadChildrenThread = null;
      }
      if (ChildNodes != null) {
        foreach (ChildFolderTreeNode node in ChildNodes) {
          node.AbortClosestChildrenLoading();
        }
      }
    }
  }
}
