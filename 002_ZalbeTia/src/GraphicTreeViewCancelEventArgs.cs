/*
 * Event data for a cancellable graphic tree view operation, naming the node and action involved;
 * the cancel flag passed in becomes the starting value of the inherited, writable Cancel property.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalbeTia
{
    public sealed class GraphicTreeViewCancelEventArgs : CancelEventArgs
    {
        public GraphicTreeViewCancelEventArgs(GraphicTreeNode node, bool cancel, GraphicTreeViewAction action)
            : base(cancel)
        {
            m_node = node;
            m_action = action;
        }
        public GraphicTreeViewAction Action { get { return m_action; } }
        public GraphicTreeNode Node { get { return m_node; } }
        private GraphicTreeViewAction m_action;
        private GraphicTreeNode m_node;
    }
}
