/*
 * Keeps an ordered list of child nodes for one owner node and links each child to that owner and
 * to the owner's tree view. Adding, inserting or replacing a child sets its parent and treeView
 * fields, and removing one deselects it and then clears those fields. Each change ends by asking
 * the owner to refresh, so AddRange over n nodes refreshes n times.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalbeTia
{
  /// <summary>
  /// Child list of one owner node. Every add, insert, remove and clear calls UpdateTreeView, which runs
  /// the owner's UpdateTreeView(true).
  /// </summary>
  public sealed class GraphicTreeNodeCollection : ICollection, IEnumerable
  {
    private GraphicTreeNode owner;

    private List<GraphicTreeNode> nodes = new List<GraphicTreeNode>();

    public GraphicTreeNode Owner
    {
      get
      {
        return owner;
      }
    }

    public int Count
    {
      get
      {
        return nodes.Count;
      }
    }

    public bool IsSynchronized
    {
      get
      {
        return false;
      }
    }

    public object SyncRoot
    {
      get
      {
        return this;
      }
    }

    public GraphicTreeNode this[int index]
    {
      get
      { 
        return nodes[index];
      }
      set
      {
        // The outgoing node is deselected and detached before the new node takes its slot, so the
        // old node keeps no link to this owner.
        nodes[index].Deselect(true);
        nodes[index].parent = null;
        nodes[index].treeView = null;
        value.parent = Owner;
        value.treeView = Owner.TreeView;
        nodes[index] = value;
        UpdateTreeView();
      }
    }

    public GraphicTreeNodeCollection(GraphicTreeNode owner)
    {
      this.owner = owner;
    }

    public GraphicTreeNode Add(string text)
    {
      GraphicTreeNode graphicTreeNode = new GraphicTreeNode(text);
      Add(graphicTreeNode);
      return graphicTreeNode;
    }

    public int Add(GraphicTreeNode node)
    {
      nodes.Add(node);
      node.parent = Owner;
      node.treeView = Owner.TreeView;
      UpdateTreeView();
      return node.Index;
    }

    public void AddRange(GraphicTreeNode[] nodes)
    {
      // Each element goes through Add, so it is attached and the owner refreshes once per element.
      foreach (GraphicTreeNode node in nodes)
      {
        Add(node);
      }
    }

    public void Clear()
    {
      // Each child is deselected before the list is emptied, while the children can still be
      // reached.
      foreach (GraphicTreeNode graphicTreeNode in nodes)
        graphicTreeNode.Deselect(true);
      nodes.Clear();
      UpdateTreeView();
    }

    public bool Contains(GraphicTreeNode node)
    {
      return nodes.Contains(node);
    }

    public void CopyTo(Array array, int index)
    {
      // Element i is written to position index + i. With three nodes and index 2, slots 2, 3 and 4
      // are filled.
      for (int index1 = 0; index1 < nodes.Count; ++index1)
        array.SetValue(nodes[index1], index1 + index);
    }

    public void CopyTo(GraphicTreeNode[] dest, int index)
    {
      // An empty list returns at once, so neither the destination nor the index is touched.
      if (nodes.Count <= 0)
        return;
      nodes.CopyTo(0, dest, index, nodes.Count);
    }

    public IEnumerator GetEnumerator()
    {
      return nodes.GetEnumerator();
    }

    public int IndexOf(GraphicTreeNode node)
    {
      return nodes.IndexOf(node);
    }

    public GraphicTreeNode Insert(int index, string text)
    {
      GraphicTreeNode node = new GraphicTreeNode(Owner, text);
      Insert(index, node);
      return node;
    }

    public void Insert(int index, GraphicTreeNode node)
    {
      node.parent = Owner;
      node.treeView = Owner.TreeView;
      nodes.Insert(index, node);
      UpdateTreeView();
    }

    public void Remove(GraphicTreeNode node)
    {
      this.Remove(node, false);
    }

    public void Remove(GraphicTreeNode node, bool includeChildren)
    {
      if (includeChildren)
      {
        // Children are copied to an array first, because removing them while enumerating
        // node.Nodes would change that list during the loop. Each child is removed with
        // includeChildren set to true, so the whole subtree is detached depth-first.
        GraphicTreeNode[] children = new GraphicTreeNode[node.Nodes.Count];
        node.Nodes.CopyTo(children, 0);
        foreach (GraphicTreeNode node1 in children)
          node.Nodes.Remove(node1, true);
      }
      // The node is deselected and detached even when it is not in this list, because List.Remove
      // only returns false in that case.
      node.Deselect(true);
      node.parent = null;
      node.treeView = null;
      nodes.Remove(node);
      UpdateTreeView();
    }

    public void RemoveAt(int index)
    {
      if (index > nodes.Count)
        throw new ArgumentOutOfRangeException();
      nodes[index].Deselect(true);
      nodes[index].parent = null;
      nodes[index].treeView = null;
      nodes.RemoveAt(index);
      UpdateTreeView();
    }

    internal void UpdateTreeView()
    {
      owner.UpdateTreeView(true);
    }
  }
}
