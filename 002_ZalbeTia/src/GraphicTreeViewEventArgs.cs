/*
 * Event data naming the graphic tree node an event concerns and, through the second constructor,
 * the action involved.
 */
using System;
using System.Windows.Forms;

namespace ZalbeTia
{
    public sealed class GraphicTreeViewEventArgs : EventArgs
    {
        /// <summary>
        /// With this constructor Action is never assigned, so it reads as the enum's default value.
        /// </summary>
        public GraphicTreeViewEventArgs(GraphicTreeNode node) { m_node = node; }
        public GraphicTreeViewEventArgs(GraphicTreeNode node, GraphicTreeViewAction action)
            : this(node)
        {
            m_action = action;
        }
        public GraphicTreeViewAction Action { get { return m_action; } }
        public GraphicTreeNode Node { get { return m_node; } }
        private GraphicTreeViewAction m_action;
        private GraphicTreeNode m_node;
    }
}
