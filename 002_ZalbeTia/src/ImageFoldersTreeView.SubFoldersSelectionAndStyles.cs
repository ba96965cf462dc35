using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Dranefen.General;
using ZalbeTia;

namespace ZalbeTia
{
    /// <summary>
    /// This class provides an image files tree view control.
    /// </summary>
    public sealed partial class ImageFoldersTreeView : Control
    {
        #region Behavior
        #region ImagesFolderNode class
        /// <summary>
        /// This class defines a single node inside an ImageFolderTreeView.
        /// </summary>
        public partial class ImagesFolderNode : IDisposable
        {
			#region Public methods
			/// <summary>
			/// Inserts the specifed subfolder within this node at the specified index.
			/// </summary>
			/// <param name="index">The index at which the subfolder shall be inserted.</param>
			/// <param name="imagesFolderNode">The subfolder to be inserted.</param>
			public void InsertFolder(int index, ImagesFolderNode imagesFolderNode)
			{
				// A node whose Info.FullName matches an existing subfolder is skipped, even when
				// it is a different instance, so one folder path appears at most once among the
				// subfolders.
				if(Contains(imagesFolderNode))
					return;

				// The index must lie between 0 and the current count, or List.Insert throws
				// ArgumentOutOfRangeException.
				subFolders.Insert(index, imagesFolderNode);
				imagesFolderNode.SetParentNode(this);
			}

			/// <summary>
			/// Check whether or not a certain subfolder is contained within this folder.
			/// </summary>
			/// <param name="imagesFolderNode">The ImagesFolderNode instance to be checked.</param>
			/// <returns>True if the specified subfolder has been located, false if otherwise.</returns>
			public bool Contains(ImagesFolderNode imagesFolderNode)
			{
				// Matching is by full path, not by reference. A node whose Info is null is never
				// reported as contained, so InsertFolder always inserts it.
				bool ExactyOneFound = false;
				//If the given node has IO info...
				if(imagesFolderNode.Info != null)
				{
					for(int Index = 0; Index < SubFolders.Count; Index++)
					{
						ImagesFolderNode CurrentNode = SubFolders[Index];
						if(CurrentNode.Info.FullName == imagesFolderNode.Info.FullName)
							ExactyOneFound = true;
					}
				}
				return ExactyOneFound;
			}

			/// <summary>
			/// Remove a certain subfolder from this node.
			/// </summary>
			/// <param name="imagesFolderNode">The ImagesFolderNode instance to be removed.</param>
			public void RemoveFolder(ImagesFolderNode imagesFolderNode)
			{
                // Removal is by reference, unlike Contains, which compares paths. A node that is
                // not present is ignored.
                subFolders.Remove(imagesFolderNode);
			}

			/// <summary>
			/// Gets the index of a specific sybfolder within this node.
			/// </summary>
			/// <param name="imagesFolderNode">The ImagesFolderNode instance to be sought.</param>
			/// <returns>The index of the specified subfolder if it has been located, -1 if otherwise.</returns>
			public Int32 IndexOfFolder(ImagesFolderNode imagesFolderNode)
			{
				// Uses reference equality, so a different node with the same path gives -1.
				return subFolders.IndexOf(imagesFolderNode);
			}

			/// <summary>
			/// Retrieves the specified subfolder based on it's index within this node.
			/// </summary>
			/// <param name="index">The index of the subfolder to be retrieved.</param>
			/// <returns></returns>
			public ImagesFolderNode GetSubFolder(Int32 index)
			{
				// Throws ArgumentOutOfRangeException when the index is outside 0 to count minus 1.
				return subFolders[index];
			}

			/// <summary>
			/// Measures the current node.
			/// This function adjusts the width of the current node directly based on it's text.
			/// </summary>
			private void Measure()
			{
				using(Graphics G = Host.CreateGraphics())
				{
					// Width is the node height plus the title's text width plus one level indent.
					// For example, a height of 20, text of 80 and an indent of 16 give 116.
					width = Host.NodeHeight + G.MeasureString(Title, Host.Font).ToSize().Width + Host.NodeLevelIndent;
				}
				Host.NodeMaxX();
			}

			/// <summary>
			/// Retrieves the specified subfolder by searching for a matching title.
			/// </summary>
			/// <param name="title">The title of the subfolder to be retrieved.</param>
			/// <param name="forward">Whether to search forward or backward starting from the current node.</param>
			/// <returns></returns>
			public ImagesFolderNode Search(String title, bool forward)
			{
				// With no top-level folders there is nothing to cycle through, so the search ends
				// at once.
				List<ImagesFolderNode> Root = Host.Root.SubFolders;
				if(Root.Count == 0)
					return null;

				//Find starting point.
				ImagesFolderNode NodeToStart = forward ? GetNext() : GetPrevious();
				// The walk wraps around the tree and ends on returning to this node, so every
				// other node is tested at most about once.
				while(NodeToStart != this)
				{
					bool _BeforeParent = true;
					// Running off either end of the sequence wraps to the first top-level folder,
					// or to the deepest last folder when going backward.
					if(NodeToStart == null)
					{
						//Begin and end of the sequence here so we need to reset the hook.
						NodeToStart = forward ? Host.Root.SubFolders[0] : FindLastSub(Host.Root);
						// The wrapped-to node has not been examined yet, so it is tested before
						// the walk moves past it.
						_BeforeParent = false;
					}
					if(!NodeToStart.IsRoot)
					{
						// This is a case-insensitive prefix match in the current culture. An empty
						// title matches the first node reached.
						if(NodeToStart.Title.IndexOf(title, 0, StringComparison.CurrentCultureIgnoreCase) == 0)
							return NodeToStart;
					}
					//Get next.
					if(_BeforeParent)
						NodeToStart = forward ? NodeToStart.GetNext() : NodeToStart.GetPrevious();
				}
				return null;
			}

			/// <summary>
			/// Locate the last deepest subfolder within the specified node.
			/// </summary>
			/// <param name="ent">Node to search for.</param>
			/// <returns>The last deepest subfolder within the specified node.</returns>
			private ImagesFolderNode FindLastSub(ImagesFolderNode ent)
			{
				// Follows the last child down each level. The result is the node drawn last when
				// the tree is fully expanded, or the given node itself if it has no children.
				return ent.IsHavingChildren ? FindLastSub(ent.SubFolders[ent.SubFolders.Count-1]) : ent;
			}

			/// <summary>
			/// Search recursively to locate a certain node.
			/// </summary>
			/// <param name="location">The point at which to search.</param>
			/// <returns>The node at the specified location (if there is), null if otherwise.</returns>
			public ImagesFolderNode Search(Point location)
			{
				ImagesFolderNode Located = null;
				// Only the Y coordinate is tested, so a click anywhere across the row hits the
				// node. Both bounds are inclusive, so a point on the shared edge of two rows goes
				// to the one visited first. The root is never returned.
				if(location.Y >= Location.Y && location.Y <= Location.Y+Host.FolderHeight && !IsRoot)
				{
					Located = this;
				}
				else
				{
					// Children of a collapsed node are not visible, so they are not hit-tested.
					// The root is searched even when it is flagged collapsed.
					if(Collapsed && !IsRoot)
						return null;
					for(int Index = 0; Index < SubFolders.Count; Index++)
					{
						ImagesFolderNode CurrentNode = subFolders[Index];
						Located = CurrentNode.Search(location);
						// The first hit in tree order wins.
						if(Located != null)
							break;
					}
				}
				return Located;
			}

			/// <summary>
			/// Searches the tree recursively for a certain subnode using its folder path.
			/// </summary>
			/// <param name="path">The folder path required to locate the target node by.</param>
			/// <param name="root">The root path required to locate the target node by.</param>
			/// <param name="exact">Whether or not the search should be exact or partial.</param>
			/// <returns>The node for a given folder path.</returns>
			public ImagesFolderNode Search(String path, String root, bool exact)
			{
				// The path is split relative to root, and the search is then run on the resulting
				// stack of folders.
				Stack<DirectoryInfo> Path = GetStackOfPath(path, root);
				return RecursiveSearch(Path, exact, null);			
			}

			/// <summary>
			/// Rebuilds this node without its subfolders.
			/// </summary>
			public void RebuildFolder()
			{
				RebuildFolder(false);
			}

			/// <summary>
			/// Resets the state of this node and reloads it from its folder.
			/// </summary>
			/// <param name="includeSubfolders">Whether or not the subfolders shall be rebuilt as well.</param>
			public void RebuildFolder(bool includeSubfolders)
			{
				// All cached state is reset before Info is reassigned, so the node reloads from
				// scratch rather than reusing old results.
				subFoldersLoading = false;
				previewQueued = false;
				subFoldersQueued = false;
				subFoldersBuilt = false;
				previewBuilt = false;
				previewImage = null;
				// The child list is emptied here, and the host is told to refresh its layout and
				// repaint.
				subFolders.Clear();
				Host.RecalculateLayout();
				Host.Invalidate();
				Info = info;
				if(includeSubfolders)
				{
					foreach(ImagesFolderNode CurrentNode in SubFolders)
						CurrentNode.RebuildFolder(includeSubfolders);
				}
			}

			/// <summary>
			/// Gets a copy of the subfolders of this node.
			/// </summary>
			/// <returns>An array holding the subfolder nodes.</returns>
			public ImagesFolderNode[] GetSubFolders()
			{
				// This is a new array each call. Changing it does not alter the node's own list,
				// but the node objects in it are shared.
				ImagesFolderNode[] Folders = new ImagesFolderNode[subFolders.Count];
				for(int Index = 0; Index < subFolders.Count; Index++)
					Folders[Index] = subFolders[Index];
				return Folders;
			}
			#endregion
			#region IDisposable interface
			public void Dispose()
			{
				// The list is set to null at the end, so a second Dispose skips the child loop.
				if(subFolders != null)
				{
					// Children are disposed recursively, so disposing a node releases its whole
					// subtree.
					for(int Index = 0; Index < subFolders.Count; Index++)
					{
						ImagesFolderNode CurrentNode = subFolders[Index];
						CurrentNode.Dispose();
					}
					subFolders.Clear();
					subFolders = null;
				}
				Memory.DisposeObject(previewImage);
				Memory.DisposeObject(UZXTQR3cO);
			}
			#endregion
		}
		#endregion
        #region ImagesFoldersNodeSelectionList class
        /// <summary>
        /// Represents a selection of nodes.
        /// </summary>
        public class ImagesFolderNodeSelectionList : IEnumerable<ImagesFolderNode>, IEditableSelection
        {
            /// <summary>
            /// Holds each node at most once. Duplicates are filtered in Add.
            /// </summary>
            List<ImagesFolderNode> Selection = new List<ImagesFolderNode>();   // Private use.

            #region Public properties
            /// <summary>
            /// Gets a node at a certain index.
            /// </summary>
            public ImagesFolderNode this[Int32 index]
            {
                get
                {
                    return Selection[index];
                }
            }
            /// <summary>
            /// Gets number of nodes in this collection.
            /// </summary>
            public Int32 Count
            {
                get
                {
                    return Selection.Count;
                }
            }
            /// <summary>
            /// Gets whether or not a specific node is contained within this collection.
            /// </summary>
            public bool Contains(ImagesFolderNode node)
            {
                return Selection.Contains(node);
            }
            #endregion

            #region IEnumerable<ImagesFolderNode> & IEnumerable

            IEnumerator<ImagesFolderNode> IEnumerable<ImagesFolderNode>.GetEnumerator()
            {
                // Enumerates the live list, so changing the selection during a foreach throws
                // InvalidOperationException.
                return Selection.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Selection.GetEnumerator();
            }

            /// <summary>
            /// Changing the selection is only possible through the interface, so code that holds
            /// this class directly can only read it.
            /// </summary>
            void IEditableSelection.Clear()
            {
                Selection.Clear();
            }

            void IEditableSelection.Add(ImagesFolderNode node)
            {
                // Adding a node that is already selected does nothing, which keeps the order of
                // the first addition.
                if(!Contains(node))
                    Selection.Add(node);
            }

            void IEditableSelection.Remove(ImagesFolderNode node)
            {
                // Removing a node that is not selected does nothing.
                if(Contains(node))
                    Selection.Remove(node);
            }

            #endregion
        }
        #endregion

        private class LayoutState
        {
            public int X;
            public int Y;
            public int Width;
            public int Height;
            public bool IsValid;
        }

        /// <summary>
        /// Provides stylistic preferences for a ImageFolderTreeView.
        /// </summary>
        public partial class StylePreferencesStructure : IDisposable
        {
            #region Fields

            ImageFoldersTreeView _Host;

            public Color NormalTitleBackgroundColor = Color.FromArgb(235, 235, 235);
            public Color NormalBodyBackgroundColor = Color.FromArgb(245, 245, 245);

            public Color NormalTitleFontColor = Color.FromArgb(20, 20, 20);
            public Color NormalBodyFontColor = Color.FromArgb(100, 100, 100);

            public Color HoverTitleBackgroundColor = Color.FromArgb(245, 245, 245);
            public Color HoverBodyBackgroundColor = Color.FromArgb(240, 240, 240);
            public Color HoverTitleFontColor = Color.FromArgb(100, 100, 100);
            public Color HoverBodyFontColor = Color.FromArgb(50, 50, 50);

            public Color SelectedTitleFontColor = Color.FromArgb(255, 255, 255);
            public Color SelectedBodyFontColor = Color.FromArgb(40, 40, 40);

            /// <summary>
            /// These pens are created per instance and owned by it. Replacing one without disposing
            /// the old pen leaks a GDI handle.
            /// </summary>
            public Pen GuidesPen = new Pen(Color.LightGray);
            public Pen FocusPen = new Pen(Color.DimGray);

            /// <summary>
            /// The unscaled title height in pixels. The scaled values below start at zero until
            /// they are computed.
            /// </summary>
            public int TitleHeight = 35;
            private Int32 _ScaledTitleHeight = 0;
            private Int32 _ScaledBodyHeight = 0;
            public float TitleFontSize = 8.0f;
            public float BodyFontSize = 14.0f;
            private Font _TitleFont = null;
            private Font _BodyFont = null;
            public FontFamily TitleFontFamily = new FontFamily(GenericFontFamilies.SansSerif);
            public FontFamily BodyFontFamily = new FontFamily(GenericFontFamilies.SansSerif);
            private Int32 _GuidesHeight = 0;
            private Int32 _GuidesWidth = 0;
            private Int32 _GuidesHorizontalCenter = 0;
            private Int32 _GuidesVerticalCenter = 0;
            private StringFormat _TitleFormat = new StringFormat();
            private Point _TitleLocation = new Point(0, 0);
            private Point _BodyLocation = new Point(0, 0);

            #endregion

            #region Constructors

            /// <summary>
            /// Initializes a new instance of the StylePreferencesStructure class.
            /// </summary>
            /// <param name="host"></param>
            public StylePreferencesStructure(ImageFoldersTreeView host)
            {
                _Host = host;
                // Guide lines are drawn dashed and the focus outline dotted. Changing DashStyle
                // here affects every node drawn with these pens.
                GuidesPen.DashStyle = DashStyle.Dash;
                FocusPen.DashStyle = DashStyle.Dot;
            }

            #endregion

            #region Public properties

            /// <summary>
            /// Gets the image folder tree view host of these preferences.
            /// </summary>
            public ImageFoldersTreeView Host
            {
                get
                {
                    return _Host;
                }
            }

            /// <summary>
            /// Gets the factor to scale fonts and layout with.
            /// </summary>
            public float ScaleFactor
            {
                get
                {
                    // Reads the host each time, so a change of host scale shows up here at once.
                    return Host.ScaleFactor;
                }
            }

            /// <summary>
            /// Gets the title background color of selected nodes.
            /// </summary>
            public Color SelectedTitleBackgroundColor
            {
                get
                {
                    // Alpha 255 makes the selected title fully opaque in the host's base colour,
                    // whatever alpha BaseColor carries.
                    return Color.FromArgb(255, Host.BaseColor);
                }
            }

            /// <summary>
            /// Gets the body background color of selected nodes.
            /// </summary>
            public Color SelectedBodyBackgroundColor
            {
                get
                {
                    // Alpha 20 out of 255, about 8 percent, gives the selected body only a faint
                    // tint of the base colour over the background.
                    return Color.FromArgb(20, Host.BaseColor);
                }
            }

            /// <summary>
            /// Gets the title formatting object of this node.
            /// </summary>
            public StringFormat TitleFormat
            {
                get
                {
                    return _TitleFormat;
                }
            }

            /// <summary>
            /// Gets the scaled height of the title section of this node.
            /// </summary>
            public int ScaledTitleHeight
            {
                get
                {
                    return _ScaledTitleHeight;
                }
            }

            /// <summary>
            /// Gets the scaled height of the body section of this node.
            /// </summary>
            public int ScaledBodyHeight
            {
                get
                {
                    return _ScaledBodyHeight;
                }
            }

            /// <summary>
            /// Gets the title font of this node.
            /// </summary>
            public Font TitleFont
            {
                get
                {
                    return _TitleFont;
                }
            }

            /// <summary>
            /// Gets the body font of this node.
            /// </summary>
            public Font BodyFont
            {
                get
                {
                    return _BodyFont;
                }
            }

            /// <summary>
            /// Gets the height of the guides style.
            /// </summary>
            public int GuidesHeight
            {
                get
                {
                    return _GuidesHeight;
                }
            }

            /// <summary>
            /// Gets the width of the guides style.
            /// </summary>
            public int GuidesWidth
            {
                get
                {
                    return _GuidesWidth;
                }
            }

            /// <summary>
            /// Gets the middle point horizontally in the guides style.
            /// </summary>
            public int GuidesHorizontalCenter
            {
                get
                {
                    return _GuidesHorizontalCenter;
                }
            }

            /// <summary>
            /// Gets the middle point vertically in the guides style.
            /// </summary>
            public int GuidesVerticalCenter
            {
                get
                {
                    return _GuidesVerticalCenter;
                }
            }

            /// <summary>
            /// Gets the location of the title rectangle.
            /// </summary>
            public Point TitleLocation
            {
                get
                {
                    return _TitleLocation;
                }
            }

            /// <summary>
            /// Gets the location of the body rectangle.
            /// </summary>
            public Point BodyLocation
            {
                get
                {
                    return _BodyLocation;
                }
            }

            #endregion
        }
        #endregion
        /// <summary>
        /// Represents the event arguments of drag and drop events.
        /// </summary>
        public class SelectionDropEventArgs : EventArgs
        {
            private ImagesFolderNodeSelectionList _DroppedNodes;
            private MouseEventArgs _StartDragMouseArgs;

            #region Constructors  

            public SelectionDropEventArgs(ImagesFolderNodeSelectionList droppedNodes, MouseEventArgs startDragMouseArgs)
            {
                // Both values are stored as given. Null is not checked for either argument.
                _DroppedNodes = droppedNodes;
                _StartDragMouseArgs = startDragMouseArgs;
            }

            #endregion

            #region Public properties

            /// <summary>
            /// List of dropped nodes.
            /// </summary>
            public ImagesFolderNodeSelectionList DroppedNodes
            {
                get
                {
                    return _DroppedNodes;
                }
            }

            /// <summary>
            /// Start drag mouse event arguments.
            /// </summary>
            public MouseEventArgs StartDragMouseArgs
            {
                get
                {
                    return _StartDragMouseArgs;
                }
            }

            #endregion
        }
        /// <summary>
        /// Event arguments for ImagesFolderNode events.
        /// </summary>
        public class ImagesFolderNodeEventArgs : EventArgs
        {
            ImagesFolderNode _Node = null;
            MouseEventArgs _MouseEventArgs = null;

            #region Constructors

            public ImagesFolderNodeEventArgs(ImagesFolderNode node, MouseEventArgs mouseEventArgs)
            {
                // Both values are stored as given. Either may be null.
                _Node = node;
                _MouseEventArgs = mouseEventArgs;
            }

            #endregion

            #region Public properties

            /// <summary>
            /// The images folder node that triggered this event.
            /// </summary>
            public ImagesFolderNode Node
            {
                get
                {
                    return _Node;
                }
            }

            /// <summary>
            /// The mouse event arguments of this event.
            /// </summary>
            public MouseEventArgs MouseEventArgs
            {
                get
                {
                    return _MouseEventArgs;
                }
            }

            #endregion
        }
    }
}
