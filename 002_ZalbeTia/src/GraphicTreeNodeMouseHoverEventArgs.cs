/*
 * Event data that holds the tree node the mouse hovered over. The node is fixed when the object is
 * built.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalbeTia
{
  [ComVisible(true)]
  public sealed class GraphicTreeNodeMouseHoverEventArgs : EventArgs
  {
    private GraphicTreeNode node;

    public GraphicTreeNode Node
    {
      get
      {
        return node;
      }
    }

    public GraphicTreeNodeMouseHoverEventArgs(GraphicTreeNode node)
    {
      this.node = node;
    }
  }
}
