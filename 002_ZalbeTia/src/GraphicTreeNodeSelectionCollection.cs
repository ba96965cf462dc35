using System;
using System.Collections;
using System.Collections.Generic;

namespace ZalbeTia
{
  /// <summary>
  /// Read-only view of the selected nodes. Code in the same assembly can change the internal list
  /// directly, and this type does not check for duplicates.
  /// </summary>
  public sealed class GraphicTreeNodeSelectionCollection : IEnumerable<GraphicTreeNode>, IEnumerable
  {
    /// <summary>
    /// Internal and writable, so selection code outside this class fills it while callers can only
    /// read it.
    /// </summary>
    internal List<GraphicTreeNode> RO6kK11cv = new List<GraphicTreeNode>();

    public GraphicTreeNode this[int index]
    {
      get
      {
        return RO6kK11cv[index];
      }
    }

    public int Count
    {
      get
      {
        return RO6kK11cv.Count;
      }
    }

    public bool Contains(GraphicTreeNode node)
    {
      return RO6kK11cv.Contains(node);
    }

    public IEnumerator<GraphicTreeNode> GetEnumerator()
    {
      return RO6kK11cv.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return RO6kK11cv.GetEnumerator();
    }
  }
}
