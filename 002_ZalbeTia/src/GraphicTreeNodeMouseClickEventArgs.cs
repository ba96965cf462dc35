/*
 * Carries the tree node that a mouse click concerns, with the button, click count, position and
 * wheel delta passed to MouseEventArgs.
 */
using System.Windows.Forms;

namespace ZalbeTia
{
  public sealed class GraphicTreeNodeMouseClickEventArgs : MouseEventArgs
  {
    private GraphicTreeNode node;

    public GraphicTreeNode Node
    {
      get
      {
        return node;
      }
    }

    public GraphicTreeNodeMouseClickEventArgs(GraphicTreeNode node, MouseButtons button, int clicks, int x, int y, int delta)
      : base(button, clicks, x, y, delta)
    {
      this.node = node;
    }
  }
}
