/*
 * Turns the inherited folder tree into a multi-select picker: nodes get check boxes, and the
 * SelectedPaths list is kept in step with what the user checks. Checking a folder adds its full
 * path and checks every loaded sub-folder, dropping their own entries, so the list holds only the
 * topmost checked folders. Unchecking a folder removes its path and clears the loaded sub-folders.
 * UpdateSelectedPaths works the other way: it clears all checks, expands the tree along each
 * stored path to check the matching node, then carries checks downward. The block_cancel_event
 * flag keeps the AfterCheck handler quiet while that pass sets check boxes in code.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace ZalbeTia
{
    public sealed partial class PathChooser : FoldersTree
    {
        /// <summary>
        /// Set only while UpdateSelectedPaths_Intl rewrites check states, so
        /// tvDirectories_AfterCheck ignores those changes instead of editing the list.
        /// </summary>
        private bool block_cancel_event = false;
        private List<string> _selected_paths = new List<string>();

        #region Public Properties

        /// <summary>
        /// Gets or sets the list of selected paths
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<string> SelectedPaths
        {
            get { return _selected_paths; }
            set
            {
                // The caller's list object is kept, not copied, so later checks and unchecks add
                // to and remove from that same list; null becomes an empty list.
                _selected_paths = value;
                if (_selected_paths == null)
                    _selected_paths = new List<string>();

                // The new list is applied to the tree right away.
                UpdateSelectedPaths();
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        ///Constructor
        /// </summary>
        public PathChooser()
            : base()
        {
            
        }

        #endregion

        #region Private Helper Methods

        private void ClearAllNodes()
        {
            foreach (DirectoryNode node in tvDirectories.Nodes)
                ClearNodes(node);
        }

        /// <summary>
        /// Recursion stops at nodes whose IsEmpty is true, so only the part of the tree already
        /// built is cleared.
        /// </summary>
        private void ClearNodes(DirectoryNode dirNode)
        {
            dirNode.Checked = false;

            if (dirNode.IsEmpty)
                return;

            foreach (DirectoryNode node in dirNode.Nodes)
                ClearNodes(node);
        }

        /// <summary>
        /// Works in two passes: first it marks exactly the stored paths, then it carries each mark
        /// down into loaded sub-folders.
        /// </summary>
        public void UpdateSelectedPaths()
        {
            UpdateSelectedPaths_Intl();

            foreach (DirectoryNode node in tvDirectories.Nodes)
                InnerUpdate(node);
        }

        /// <summary>
        /// Carries the check of each checked folder down to its loaded sub-folders.
        /// </summary>
        private void InnerUpdate(DirectoryNode dirNode)
        {
            if (dirNode.Checked)
            {
                ClickAll(dirNode);
                return;
            }

            if (dirNode.IsEmpty)
                return;

            foreach (DirectoryNode node in dirNode.Nodes)
                InnerUpdate(node);
        }

        private void UpdateSelectedPaths_Intl()
        {
            block_cancel_event = true;
            ClearAllNodes();

            foreach (string path in this.SelectedPaths)
            {
                foreach (DirectoryNode node in tvDirectories.Nodes)
                {
                    // A fresh stack is built for each root node, because InnerUpdateChecked pops
                    // it as it descends.
                    Stack<string> dirs = GetParentDirectories(path);
                    InnerUpdateChecked(node, dirs);
                }
            }
            block_cancel_event = false;
        }

        /// <summary>
        /// Walks down from dirNode, matching the top of the stack by full name. Siblings share one
        /// stack, but only the matching child pops it, so the others return without effect. The
        /// node that pops the last entry is checked.
        /// </summary>
        private void InnerUpdateChecked(DirectoryNode dirNode, Stack<string> remaining)
        {
            if (remaining.Count == 0)
                return;

            string curr_str = remaining.Peek();
            DirectoryInfo curr_dir = new DirectoryInfo(curr_str);

            if (dirNode.Info.FullName == curr_dir.FullName)
            {
                remaining.Pop();

                if (remaining.Count > 0)
                {
                    // The expand handler is called directly so the children exist before they are
                    // searched; the node is then expanded visibly.
                    tvDirectories_BeforeExpand(
                        tvDirectories,
                        new TreeViewCancelEventArgs(dirNode, false, TreeViewAction.Expand));

                    dirNode.Expand();

                    if (dirNode.IsEmpty)
                        return;

                    foreach (DirectoryNode node in dirNode.Nodes)
                        InnerUpdateChecked(node, remaining);
                }
                else
                    dirNode.Checked = true;
            }
        }

        /// <summary>
        /// Returns the path and all its ancestors with the filesystem root on top. For example,
        /// C:\a\b pushes C:\a\b, C:\a, then C:\, so pops give C:\, C:\a, C:\a\b. A walk therefore
        /// only starts at a tree root whose full name equals that filesystem root.
        /// </summary>
        private Stack<string> GetParentDirectories(string query)
        {
            Stack<string> ret_val = new Stack<string>();

            DirectoryInfo file_info = new DirectoryInfo(query);
            while (file_info.Parent != null)
            {
                ret_val.Push(file_info.FullName);
                file_info = file_info.Parent;
            }

            ret_val.Push(file_info.FullName);
            return ret_val;
        }

        /// <summary>
        /// Compares against the stored paths without regard to case.
        /// </summary>
        private bool FindPath(string path)
        {
            foreach (string tmp in this.SelectedPaths)
                if (tmp.Equals(path, StringComparison.OrdinalIgnoreCase))
                    return true;

            return false;
        }

        private void RemovePath(string path)
        {
            // After a removal the index steps back, so the entry that slid into slot i is tested
            // too. Every duplicate that differs only in case is removed, and each removal raises
            // its own change notification.
            for (int i = 0; i < this.SelectedPaths.Count; i++)
            {
                string tmp = this.SelectedPaths[i];
                if (!tmp.Equals(path, StringComparison.OrdinalIgnoreCase))
                    continue;

                this._selected_paths.Remove(tmp);
                OnSelectedPathsChanged(this, EventArgs.Empty);
                i--;
            }
        }

        #endregion

        #region Events / Delegates

        private void tvDirectories_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (block_cancel_event)
                return;

            DirectoryNode node = e.Node as DirectoryNode;

            // A child of a checked folder can't be unchecked on its own. It is forced back on and
            // nothing is stored for it, since the ancestor's path covers it.
            if ((node.Parent != null)
                && node.Parent.Checked)
            {
                if (!node.Checked)
                    node.Checked = true;

                return;
            }

            else if (node.Checked)
            {
                // Duplicates are avoided; ClickAll then checks the loaded sub-folders and removes
                // any entries stored for them.
                if (!FindPath(node.Info.FullName))
                {
                    SelectedPaths.Add(node.Info.FullName);
                }
                ClickAll(node);
                OnSelectedPathsChanged(this, EventArgs.Empty);
                return;
            }

            else
            {
                // Unchecking removes the path and clears all loaded sub-folders and their stored
                // entries.
                RemovePath(node.Info.FullName);
                UnClickAllChild(node);
                return;
            }
        }

        /// <summary>
        /// Recursively checks every loaded descendant and drops its stored path, leaving alone any
        /// node whose first child is a TempDirectoryNode. Each check re-enters AfterCheck, which
        /// returns early because the parent is checked.
        /// </summary>
        void ClickAll(DirectoryNode n)
        {
            if (n.Nodes.Count > 0)
            {
                if (!(n.Nodes[0] is TempDirectoryNode))
                {
                    foreach (DirectoryNode nnn in n.Nodes)
                    {
                        nnn.Checked = true;
                        if (FindPath(nnn.Info.FullName))
                            SelectedPaths.Remove(nnn.Info.FullName);
                        ClickAll(nnn);
                    }
                }
            }
        }

        /// <summary>
        /// Works like ClickAll in reverse: it unchecks descendants and drops their stored paths.
        /// </summary>
        void UnClickAllChild(DirectoryNode n)
        {
            if (n.Nodes.Count > 0)
            {
                if (!(n.Nodes[0] is TempDirectoryNode))
                {
                    foreach (DirectoryNode nnn in n.Nodes)
                    {
                        nnn.Checked = false;
                        if (FindPath(nnn.Info.FullName))
                            SelectedPaths.Remove(nnn.Info.FullName);
                        UnClickAllChild(nnn);
                    }
                }
            }
        }

        #endregion

        #region Overridden Protected Members

        /// <summary>
        /// Replaces the root nodes with one per existing initial directory and skips paths that
        /// don't exist. A root is checked if its full name is in SelectedPaths by exact match.
        /// </summary>
        protected override void InitializeDirectories()
        {
            if (InitalDirectories != null)
            {
                tvDirectories.Nodes.Clear();
                foreach (string path in InitalDirectories)
                {
                    if (Directory.Exists(path))
                    {
                        DirectoryInfo dirInfo = new DirectoryInfo(path);
                        DirectoryNode dirNode = new DirectoryNode(dirInfo);
                        if (SelectedPaths.Contains(dirNode.Info.FullName))
                            dirNode.Checked = true;
                        tvDirectories.Nodes.Add(dirNode);
                        SetNodeSystemIcon(dirNode);
                    }
                }
            }
        }

        protected override void tvDirectories_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            base.tvDirectories_BeforeExpand(sender, e);

            DirectoryNode cur_dir_node = e.Node as DirectoryNode;

            // After the base handler runs, children stored in SelectedPaths are checked, and a
            // checked node passes its check down to them.
            foreach (DirectoryNode child in cur_dir_node.Nodes)
                if (FindPath(child.Info.FullName))
                    child.Checked = true;

            if (cur_dir_node.Checked)
                ClickAll(cur_dir_node);
        }

        /// <summary>
        /// Turns on the check boxes and hooks AfterCheck, which turns user clicks into list
        /// updates.
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            tvDirectories.CheckBoxes = true;
            this.tvDirectories.AfterCheck += new TreeViewEventHandler(this.tvDirectories_AfterCheck);
        }

        /// <summary>
        /// Rebuilds the tree and reapplies the selected paths
        /// </summary>
        protected override void RebuildTree()
        {
            base.RebuildTree();
            
            // The rebuilt nodes are marked again from the stored paths.
            UpdateSelectedPaths();
        }

        /// <summary>
        /// Releases the list of selected paths
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the reference is dropped, so after disposal SelectedPaths returns null.
            if (disposing)
            {
                if (_selected_paths != null)
                    _selected_paths = null;
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
