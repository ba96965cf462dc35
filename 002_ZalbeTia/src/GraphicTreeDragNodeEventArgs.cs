/*
 * Carries the data for dragging a tree node: the node itself, the current selection collection and
 * the mouse event, all fixed at construction and exposed read-only.
 */
using System;

namespace ZalbeTia
{
    public sealed class GraphicTreeDragNodeEventArgs : EventArgs
    {
        GraphicTreeNode node;
        System.Windows.Forms.MouseEventArgs mevent;
        GraphicTreeNodeSelectionCollection sel;

        /// <summary>
        /// Arguments are stored as given, with no null checks.
        /// </summary>
        public GraphicTreeDragNodeEventArgs(GraphicTreeNode node, GraphicTreeNodeSelectionCollection collection, System.Windows.Forms.MouseEventArgs mevent)
        {
            this.node = node;
            this.sel = collection;
            this.mevent = mevent;
        }

        public System.Windows.Forms.MouseEventArgs MouseEventArgs
        {
            get { return mevent; }
        }
        
        public GraphicTreeNodeSelectionCollection Collection
        {
            get { return sel; }
        }

        public GraphicTreeNode Node
        {
            get { return node; }
        }
    }
}
