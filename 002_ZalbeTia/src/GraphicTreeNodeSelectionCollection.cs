/*
 * Gives a read-only view over a list of selected tree nodes, with indexing, count, membership
 * tests and enumeration all backed by that one list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZalbeTia
{
  public sealed class GraphicTreeNodeSelectionCollection : IEnumerable<GraphicTreeNode>, IEnumerable
  {
    /// <summary>
    /// The list is internal so other code in the assembly can fill and change it, while this type
    /// only reads it.
    /// </summary>
    internal List<GraphicTreeNode> nodes = new List<GraphicTreeNode>();

    public GraphicTreeNode this[int index]
    {
      get
      {
        return nodes[index];
      }
    }

    public int Count
    {
      get
      {
        return nodes.Count;
      }
    }

    public bool Contains(GraphicTreeNode node)
    {
      return nodes.Contains(node);
    }

    public IEnumerator<GraphicTreeNode> GetEnumerator()
    {
      return nodes.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return nodes.GetEnumerator();
    }
  }
}
