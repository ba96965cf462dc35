using System;
using System.IO;
using System.Windows.Forms;

namespace ZalbeTia
{
    /// <summary>
    /// A folder in a FoldersTree. A folder with sub-folders holds one TempDirectoryNode until it is
    /// expanded, so the tree shows it as expandable.
    /// </summary>
    public class DirectoryNode : TreeNode
    {
        private DirectoryInfo info;

        public DirectoryNode(DirectoryInfo info)
            : base(info.Name)
        {
            this.info = info;
            try
            {
                if (info.GetDirectories().Length > 0)
                    Nodes.Add(new TempDirectoryNode());
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (IOException)
            {
            }
        }

        public DirectoryInfo Info
        {
            get { return info; }
        }

        /// <summary>
        /// True while no sub-folder node is loaded (none, or only the placeholder).
        /// </summary>
        public bool IsEmpty
        {
            get { return Nodes.Count == 0 || Nodes[0] is TempDirectoryNode; }
        }

        /// <summary>
        /// Removes the placeholder node before the sub-folders are loaded.
        /// </summary>
        public void ClearTempNodes()
        {
            for (int i = Nodes.Count - 1; i >= 0; i--)
                if (Nodes[i] is TempDirectoryNode)
                    Nodes.RemoveAt(i);
        }
    }

    public class DirectoryNodeEventArgs : EventArgs
    {
        private DirectoryNode node;

        public DirectoryNodeEventArgs(DirectoryNode node)
        {
            this.node = node;
        }

        public DirectoryNode Node
        {
            get { return node; }
        }
    }

    public class DirectoryNodeMouseClickEventArgs : MouseEventArgs
    {
        private DirectoryNode node;

        public DirectoryNodeMouseClickEventArgs(DirectoryNode node, MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        {
            this.node = node;
        }

        public DirectoryNode Node
        {
            get { return node; }
        }
    }
}
