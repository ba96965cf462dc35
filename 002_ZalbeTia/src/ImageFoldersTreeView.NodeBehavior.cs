/*
 * Gives each folder node in the tree its behaviour. It builds a small preview picture that stacks
 * up to three thumbnails from the folder's random items on a skin background. It scans child
 * directories lazily into subFolders and sets the flags subFoldersBuilt and subFoldersLoading. It
 * walks the tree in pre-order while honouring the collapsed flag, and passes selection down
 * through descendants. It hit-tests mouse events against the guide column, and lays out rows by
 * passing one shared cursor point through RecountLocation. Most mutating calls end with
 * Host.Invalidate so the host control repaints.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dranefen.Skin;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using Dranefen.Thumbnails;
using Dranefen.General.Threading;
using System.Xml.Serialization;
using System.Drawing.Design;
using Dranefen.General;

namespace ZalbeTia
{
    public sealed partial class ImageFoldersTreeView : Control
    {
        public partial class ImagesFolderNode : IDisposable
        {
            #region Properties

            /// <summary>
            /// A node whose folderData is null reports zero pictures rather than throwing.
            /// </summary>
            public int PicturesCount
            {
                get
                {
                    if (folderData != null)
                        return folderData.PicturesCount;

                    return 0;
                }
            }

            private IEditableSelection Selection
            {
                get
                {
                    return Host.Selection;
                }
            }

            #endregion Properties

            /// <summary>
            /// Pops one directory per call and looks for a child whose FullName matches it exactly.
            /// On a match it descends into that child with the rest of the stack. With no match it
            /// skips that directory and tries the next one on this same node, so levels that are
            /// not nodes in the tree are stepped over. Every branch of the loop body returns, so
            /// the loop runs at most once per call.
            /// </summary>
            private ImagesFolderNode RecursiveSearch(Stack<DirectoryInfo> stack, bool includeDisabled, ImagesFolderNode finded)
            {
                while (stack.Count > 0)
                {
                    DirectoryInfo di = stack.Pop();
                    for (int i = 0; i < subFolders.Count; i++)
                    {
                        if (subFolders[i].Info.FullName == di.FullName)
                        {
                            finded = subFolders[i];
                            if (stack.Count > 0)
                                return subFolders[i].RecursiveSearch(stack, includeDisabled, finded);
                            else
                                return subFolders[i];
                        }
                    }

                    return RecursiveSearch(stack, includeDisabled, finded);
                }

                // The stack ran out without the last directory matching. With includeDisabled the
                // result is null; otherwise it is the deepest node matched so far.
                if (includeDisabled)
                    return null;

                return finded;
            }

            /// <summary>
            /// Walks up from path, pushing each directory, and stops at the directory whose
            /// FullName equals path2, or at the drive root. That stop point is pushed last, so it
            /// pops first. For example, path C:\A\B\C and path2 C:\A pop as C:\A, C:\A\B, C:\A\B\C.
            /// The comparison is an exact string match, so a path2 written differently walks on to
            /// the drive root.
            /// </summary>
            private Stack<DirectoryInfo> GetStackOfPath(string path, string path2)
            {
                Stack<DirectoryInfo> stack = new Stack<DirectoryInfo>();

                DirectoryInfo di = new DirectoryInfo(path);

                while (di.Parent != null)
                {
                    if (di.FullName == path2)
                        break;
                    stack.Push(di);
                    di = di.Parent;
                }
                stack.Push(di);

                return stack;
            }

            private void RebuildPreview(Dranefen.General.Threading.QueuedThreadState qts)
            {
                // Hidden nodes skip the thumbnail work and clear previewQueued.
                if (!IsVisible)
                {
                    previewQueued = false;
                    return;
                }
                // previewBuilt is already true while the bitmap is being generated.
                previewBuilt = true;
                previewImage = GeneratePreviewBitmap(folderData.RandomItems, Host.NodeHeight);
                Host.Invalidate();
                previewBuilt = true;

            }

            /// <summary>
            /// Returns a square bitmap nodeHeight pixels wide. thumbSize is half of nodeHeight: for
            /// 48 it is 24. Slot 0 sits at (12,19), slot 1 at (19,12) and slot 2 at (4,4). They are
            /// drawn in that order, so slot 2 ends up on top.
            /// </summary>
            public static Bitmap GeneratePreviewBitmap(string[] filePaths, int nodeHeight)
            {
                Bitmap bitmap = new Bitmap(nodeHeight, nodeHeight);

                using (Graphics gfx = Graphics.FromImage(bitmap))
                {
                    Point p = new Point(6, 6);

                    int thumbSize = (int)(nodeHeight * 0.5);


                    // With no files, the empty-folder skin is stretched over the whole bitmap
                    // instead.
                    if (filePaths == null || filePaths.Length == 0)
                    {
                        gfx.DrawImage(Skin.Skin_ImagesFolderTreeView_EmptyFolder,
                            new Rectangle(0, 0, nodeHeight, nodeHeight));

                        return bitmap;
                    }

                    // i indexes the files and k indexes the slots. i moves forward on every pass,
                    // but a failing file undoes its k step, so the next file fills the same slot.
                    // For example, with files a, b, c where b fails, a goes to slot 0 and c to
                    // slot 1. Slots beyond 2 match no case and draw nothing.
                    for (int i = 0, k = 0; k < filePaths.Length; k++)
                    {

                        try
                        {
                            switch (k)
                            {
                                case 0:
                                    p = new Point((nodeHeight - thumbSize) / 2, (int)(nodeHeight * 0.4));
                                    using (Bitmap picture = new Bitmap(
                                        ThumbnailsManager.GetThumbnail(filePaths[i], new Size(128, 128)).ThumbnailPath))
                                        DrawPicture(gfx, picture,
                                            p, new Size(thumbSize, thumbSize), 0, nodeHeight);

                                    break;

                                case 1:
                                    p = new Point((int)(nodeHeight * 0.4), (int)(nodeHeight * 0.25));
                                    using (Bitmap picture = new Bitmap(
                                        ThumbnailsManager.GetThumbnail(filePaths[i], new Size(128, 128)).ThumbnailPath))
                                        DrawPicture(gfx, picture,
                                            p, new Size(thumbSize, thumbSize), 0, nodeHeight);
                                    break;

                                case 2:
                                    p = new Point((int)(nodeHeight * 0.1), (int)(nodeHeight * 0.1));
                                    using (Bitmap picture = new Bitmap(
                                        ThumbnailsManager.GetThumbnail(filePaths[i], new Size(128, 128)).ThumbnailPath))
                                        DrawPicture(gfx, picture,
                                            p, new Size(thumbSize, thumbSize), 0, nodeHeight);
                                    break;
                            }
                        }
                        catch
                        {
                            // Any failure while getting the thumbnail, loading it or drawing it
                            // lands here.
                            k--;
                        }

                        // Ends the loop once every file has been tried.
                        if (++i >= filePaths.Length)
                            break;

                        p.X += 10;
                        p.Y += 10;
                    }
                }
                {
                    return bitmap;
                }
            }

            /// <summary>
            /// The rotation turns about the centre of the picture rectangle. It is applied only for
            /// a non-zero angle, and every caller here passes 0.
            /// </summary>
            private static void DrawPicture(Graphics gfx, Bitmap picture, Point pos, Size size, 
                int angle, int nodeHeight)
            {
                if (angle != 0)
                {
                    Matrix mx = gfx.Transform;
                    mx.RotateAt(angle,
                        new PointF(pos.X + (size.Width / 2), pos.Y + (size.Height / 2)));
                    gfx.Transform = mx;
                    mx.Dispose();
                }

                int w = nodeHeight;

                const int r = 17;
                // The background frame is wider than the picture by a margin: 17 scaled by the
                // picture-to-node size ratio. At half of the node height that is (int)8.5 = 8
                // pixels on each side.
                int raW = (int)(((float)size.Width / (float)w) * r);
                int raH = (int)(((float)size.Height / (float)w) * r);

                gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;

                gfx.DrawImage(Skin.Skin_ImagesFolderTreeView_PictureBackground,
                    new Rectangle(
                    pos.X - raW, pos.Y - raH, size.Width + raW * 2, size.Height + raH * 2));

                gfx.InterpolationMode = InterpolationMode.Bilinear;

                using (Bitmap thumbnail = ThumbnailCreator.FromImage(picture,
                    new ThumbnailAttributes(size, ThumbnailFitTypes.ProportionalFit)))
                    gfx.DrawImage(thumbnail, new Rectangle(pos, size));

                // Clears the whole transform, not just the rotation added above. The interpolation
                // mode is left at Bilinear.
                gfx.ResetTransform();
            }

            /// <summary>
            /// Scans this node's own directory into this node. The QueuedThreadState argument is
            /// not used.
            /// </summary>
            private void BuildSubFolderNodes(Dranefen.General.Threading.QueuedThreadState qts)
            {
                BuildSubFolderNodes(Info, this);
            }

            /// <summary>
            /// Does nothing if this node is no longer in its parent's list, or if subFoldersBuilt shows it was
            /// already built. When ShowAllFolders is off, folders without pictures are not added.
            /// Their subfolders are searched instead and attached to parentFolder, which flattens
            /// empty levels. A subfolder that fails is skipped and the scan goes on; the node is
            /// then marked built, so the scan is not retried.
            /// </summary>
            private void BuildSubFolderNodes(DirectoryInfo info, ImagesFolderNode parentFolder)
            {
                // parentFolder.Parent is dereferenced, so calling this on a node with no parent
                // throws.
                int ind = parentFolder.Parent.SubFolders.IndexOf(parentFolder);

                if (ind == -1)
                    return;

                if (subFoldersBuilt)
                    return;

                // subFoldersLoading stays true only for the scan. Both catch blocks swallow
                // errors, so it is always reset below.
                subFoldersLoading = true;
                try
                {
                    DirectoryInfo[] dirs = info.GetDirectories();
                    for (int i = 0; i < dirs.Length; i++)
                    {
                        try
                        {
                            DirectoryInfo sfi = dirs[i];
                            ImagesFolderNode folder = new ImagesFolderNode(Host, parentFolder);
                            // In this branch the folder is attached before Info is set.
                            if (Host.ShowAllFolders)
                            {
                                parentFolder.AddFolder(folder);
                                folder.Info = sfi;
                            }
                            else
                            {
                                folder.Info = sfi;
                                // The picture count is read right after Info is set. If reading it
                                // throws, the inner catch skips this directory.
                                if (folder.folderData.PicturesCount > 0)
                                {
                                    parentFolder.AddFolder(folder);
                                }
                                else
                                {
                                    // The empty folder is never attached. Its own children are
                                    // scanned into parentFolder, and folder.BuildSubFolderNodes
                                    // also refreshes the count and invalidates the host for each
                                    // empty level.
                                    folder.BuildSubFolderNodes(sfi, parentFolder);
                                    folder = null;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
                subFoldersLoading = false;
                subFoldersBuilt = true;

                Host.RefreshItemsCount();

                Host.Invalidate();
            }

            /// <summary>
            /// Walks up the ancestors of selectedItem. For each ancestor that is not the last child
            /// of its parent, it draws a vertical guide through this row at the ancestor's column.
            /// This keeps the branch line running past rows that belong to deeper levels. The walk
            /// stops below the root.
            /// </summary>
            private void DrawDottedLines(PaintEventArgs e, ImagesFolderNode selectedItem, int y, Size size, Point loc)
            {
                ImagesFolderNode parent = selectedItem.Parent;
                if (parent == null || parent.IsRoot)
                    return;

                int ind = parent.IndexOfFolder(selectedItem);
                int l = parent.SubFolders.Count - 1;
                if (ind != l)
                {
                    e.Graphics.DrawLine(Host.StylePreferences.GuidesPen,
                        new Point(parent.Location.X + loc.X, y + Host.VerticalOffset),
                        new Point(parent.Location.X + loc.X, y + Host.VerticalOffset + size.Height));
                }

                this.DrawDottedLines(e, parent, y, size, loc);
            }

            #region Public Method

            #region Selection

            public void Select()
            {
                Select(false);
            }

            /// <summary>
            /// With includeSubfolders, every built descendant is also added, however deep. Each
            /// added descendant invalidates the host again.
            /// </summary>
            public void Select(bool includeSubfolders)
            {
                Selection.Add(this);
                if (includeSubfolders)
                {
                    SetFoldersSelection(this, true, includeSubfolders);
                }

                Host.Invalidate();
            }

            public void Deselect()
            {
                Deselect(false);
            }

            /// <summary>
            /// Mirrors Select. The node and, on request, all built descendants are removed from the
            /// host selection.
            /// </summary>
            public void Deselect(bool includeSubfolders)
            {
                Selection.Remove(this);
                if (includeSubfolders)
                {
                    SetFoldersSelection(this, false, includeSubfolders);
                }

                Host.Invalidate();
            }

            #endregion Selection


            #region GetNext/GetPrevious

            /// <summary>
            /// Returns null for the root and for the last child of a parent.
            /// </summary>
            public ImagesFolderNode GetNextSibling()
            {
                if (IsRoot)
                    return null;

                int i = Index;
                ImagesFolderNode next = Parent;
                if ((i + 1) >= next.SubFolders.Count)
                {
                    return null;
                }
                {
                    ImagesFolderNode parent = Parent;

                    return parent.SubFolders[i + 1];
                }
            }

            public ImagesFolderNode GetNext()
            {
                return m_GetNext(this);
            }

            /// <summary>
            /// Pre-order "next" step. It moves into the first child only when the node has children
            /// and collapsed is false. Otherwise it moves to the next sibling, or climbs to the parent and
            /// asks for the parent's next sibling. At the last node of the tree it returns null.
            /// </summary>
            private ImagesFolderNode m_GetNext(ImagesFolderNode node)
            {
                if (node == this)
                {
                    // The foreach only fetches the first child.
                    if (IsHavingChildren && !collapsed)
                    {
                        foreach (ImagesFolderNode node2 in SubFolders)
                        {
                            return node2;
                        }
                    }
                }
                ImagesFolderNode next = GetNextSibling();
                if (next != null)
                    return next;
                else
                {
                    // Passing this as node makes the parent skip its own children, which were
                    // already visited, and move to its next sibling.
                    if (Parent != null)
                        return Parent.m_GetNext(this);
                    return null;
                }
            }

            /// <summary>
            /// Returns null for the root and for the first child.
            /// </summary>
            public ImagesFolderNode GetPreviousSibling()
            {
                if (IsRoot)
                    return null;

                int i = Index;
                ImagesFolderNode prev = Parent;
                if ((i - 1) > -1)
                {
                    return prev.SubFolders[i - 1];
                }

                return null;
            }

            public ImagesFolderNode GetPrevious()
            {
                return m_GetPrevious(this);
            }

            /// <summary>
            /// Pre-order "previous" step. It goes to the previous sibling and then down to its last
            /// descendant, with each level entered only when that node has children and collapsed is
            /// false. With no previous sibling it returns the parent, except for the root, which
            /// gives null.
            /// </summary>
            private ImagesFolderNode m_GetPrevious(ImagesFolderNode node)
            {
                if (IsRoot)
                    return null;
                if (node == this)
                {
                    ImagesFolderNode prev = GetPreviousSibling();
                    if (prev != null)
                        return prev.m_GetPrevious(node);
                    else
                    {
                        // A top-level node with no previous sibling gets null, so the root is
                        // never returned.
                        if (parentNode.IsRoot)
                            return null;
                        return parentNode;
                    }
                }
                else
                {
                    // Reached on a sibling or a descendant: go down to the last visible child, or
                    // stop here when the node is collapsed or has no children.
                    if (IsHavingChildren && !collapsed)
                    {
                        List<ImagesFolderNode> folders = subFolders;
                        return folders[folders.Count - 1].m_GetPrevious(node);
                    }
                    else
                        return this;
                }
            }

            #endregion GetNext/GetPrevious

            #region Other

            /// <summary>
            /// The includeSubfolders flag is passed down unchanged, so when it is true the whole
            /// built subtree is visited.
            /// </summary>
            private void SetFoldersSelection(ImagesFolderNode parentFolder,
                bool select, bool includeSubfolders)
            {
                foreach (ImagesFolderNode subFolder in parentFolder.SubFolders)
                {
                    if (select)
                    {
                        subFolder.Select();
                    }
                    else
                    {
                        subFolder.Deselect();
                    }

                    if (includeSubfolders)
                        SetFoldersSelection(subFolder, select, includeSubfolders);
                }
            }

            #endregion Other

            #endregion Public Method

            #region Internal methods

            /// <summary>
            /// Hit-tests the guide column. The x position plus the horizontal scroll must lie
            /// strictly between Location.X and Location.X + GuidesWidth. With Location.X 40 and a
            /// width of 16, clicks at 41 to 55 toggle the node, and 40 does not. Returns true when
            /// the click was used.
            /// </summary>
            internal bool MouseDown(MouseEventArgs e)
            {
                if ((e.X + Host.HorizontallOffset) > Location.X &&
                    (e.X + Host.HorizontallOffset) <
                    Location.X + Host.StylePreferences.GuidesWidth)
                {
                    Collapsed = !Collapsed;
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Uses the same hit test as MouseDown to set the hover flag, and repaints on every
            /// move.
            /// </summary>
            internal void MouseMove(MouseEventArgs e)
            {
                if ((e.X + Host.HorizontallOffset) > Location.X &&
                    (e.X + Host.HorizontallOffset) <
                    Location.X + Host.StylePreferences.GuidesWidth)
                {
                    guideHover = true;
                }
                else
                    guideHover = false;

                Host.Invalidate();
            }

            /// <summary>
            /// A left click toggles Collapsed wherever it lands, with no hit test.
            /// </summary>
            internal void Click(MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left)
                {
                    Collapsed = !Collapsed;
                }
            }

            /// <summary>
            /// Lays out rows in pre-order using one shared cursor. With the cursor at (0,0), an
            /// indent of 20 and a row height of 24: node A gets (0,0) and the cursor moves to
            /// (20,24). Its child gets (20,24). After A, the cursor is back at x 0 with y 48, ready
            /// for A's next sibling. The root takes no row and no indent.
            /// </summary>
            internal void RecountLocation(ref Point nextNodeLocation)
            {
                if (!IsRoot)
                {
                    location = nextNodeLocation;
                    nextNodeLocation.Y += Host.StylePreferences.GuidesHeight;
                    nextNodeLocation.X += Host.LevelIndent;

                    laidOut = true;
                }

                // Children are placed only when the node is expanded and already scanned. The root
                // always places its children.
                if ((!Collapsed && IsSubFoldersBuilded) || IsRoot)
                {
                    foreach (ImagesFolderNode node in subFolders)
                    {
                        node.RecountLocation(ref nextNodeLocation);
                    }
                }

                if (!IsRoot)
                    nextNodeLocation.X -= Host.LevelIndent;
                else
                    return;

                Host.Invalidate();
            }

            /// <summary>
            /// Only sets the back-reference. AddFolder also puts the node in the list.
            /// </summary>
            internal void SetParentNode(ImagesFolderNode parentNode)
            {
                this.parentNode = parentNode;
            }

            /// <summary>
            /// Adds new sub folder.
            /// </summary>
            /// <param name="imagesFolderNode"></param>
            public void AddFolder(ImagesFolderNode imagesFolderNode)
            {
                // A node that is already contained is ignored, and its parent is not reassigned.
                if (!this.Contains(imagesFolderNode))
                {
                    subFolders.Add(imagesFolderNode);
                    imagesFolderNode.SetParentNode(this);
                }
            }
            #endregion Internal methods
        }
    }
}
