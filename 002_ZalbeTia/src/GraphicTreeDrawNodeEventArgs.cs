/*
 * Read-only event data for drawing one tree node: the node, the rectangle to draw it in and the
 * Graphics surface to draw on, all set once in the constructor.
 */
using System;
using System.Drawing;

namespace ZalbeTia
{
    public sealed class GraphicTreeDrawNodeEventArgs : EventArgs
    {
        GraphicTreeNode node;
        Rectangle bounds;
        Graphics g;

        public GraphicTreeDrawNodeEventArgs(GraphicTreeNode node, Rectangle bounds, Graphics g)
        {
            this.g = g;
            this.bounds = bounds;
            this.node = node;
        }

        public GraphicTreeNode Node
        {
            get { return node; }
        }

        public Rectangle Bounds
        {
            get { return bounds; }
        }

        public Graphics Graphics
        {
            get { return g; }
        }
    }
}
