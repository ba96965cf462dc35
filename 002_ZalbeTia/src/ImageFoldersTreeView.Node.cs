using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dranefen.Skin;

namespace ZalbeTia
{
	public sealed partial class ImageFoldersTreeView
	{
		/// <summary>
		/// The node's state: its folder, sub-folders, layout and loading flags.
		/// </summary>
		public partial class ImagesFolderNode
		{
			#region Fields
			private ImageFoldersTreeView host;
			/// <summary>The sub-folder nodes.</summary>
			private List<ImagesFolderNode> subFolders = new List<ImagesFolderNode>();
			/// <summary>The parent node (null for the root).</summary>
			private ImagesFolderNode parentNode;
			/// <summary>The folder.</summary>
			private DirectoryInfo info;
			/// <summary>The folder's files matching the host's search patterns.</summary>
			private FolderData folderData;
			/// <summary>The preview (a few of the folder's pictures).</summary>
			private Bitmap previewImage;
			/// <summary>A rendering kept with the preview; disposed with the node.</summary>
			private Bitmap UZXTQR3cO;
			/// <summary>The preview is queued or built.</summary>
			private bool previewQueued;
			/// <summary>The preview was built.</summary>
			private bool previewBuilt;
			/// <summary>The sub-folders are queued to be read.</summary>
			private bool subFoldersQueued;
			/// <summary>The sub-folders are being read.</summary>
			private bool subFoldersLoading;
			/// <summary>The sub-folders were read.</summary>
			private bool subFoldersBuilt;
			/// <summary>The node is collapsed.</summary>
			private bool collapsed = true;
			/// <summary>The node has been laid out (Location is valid).</summary>
			private bool laidOut;
			/// <summary>Top left of the node in tree coordinates.</summary>
			private Point location;
			/// <summary>Width of the node.</summary>
			private int width;
			/// <summary>The mouse is over the node's guide (plus/minus).</summary>
			private bool guideHover;
			#endregion

			#region Constructors
			/// <summary>
			/// Creates the hidden root node of a tree.
			/// </summary>
			public ImagesFolderNode(ImageFoldersTreeView host)
			{
				this.host = host;
				collapsed = false;
			}

			/// <summary>
			/// Creates a node below parent; it joins the parent's sub-folders through AddFolder.
			/// </summary>
			public ImagesFolderNode(ImageFoldersTreeView host, ImagesFolderNode parent)
			{
				this.host = host;
				parentNode = parent;
			}
			#endregion

			#region Properties
			public ImageFoldersTreeView Host
			{
				get { return host; }
			}

			public ImagesFolderNode Parent
			{
				get { return parentNode; }
			}

			public List<ImagesFolderNode> SubFolders
			{
				get { return subFolders; }
			}

			/// <summary>
			/// The folder; setting it reads the folder's pictures and measures the node.
			/// </summary>
			public DirectoryInfo Info
			{
				get { return info; }
				set
				{
					info = value;
					folderData = new FolderData(value.FullName, Host.SearchPatterns);
					Measure();
				}
			}

			public string Title
			{
				get { return info != null ? info.Name : string.Empty; }
			}

			public bool IsRoot
			{
				get { return parentNode == null; }
			}

			public bool IsHavingChildren
			{
				get { return subFolders != null && subFolders.Count > 0; }
			}

			public bool IsSubFoldersBuilded
			{
				get { return subFoldersBuilt; }
			}

			public bool IsSelected
			{
				get { return Host.Selection.Contains(this); }
			}

			public int Index
			{
				get { return parentNode == null ? -1 : parentNode.IndexOfFolder(this); }
			}

			public Point Location
			{
				get { return location; }
			}

			public int Width
			{
				get { return width; }
			}

			/// <summary>
			/// Collapsing hides the sub-folders; expanding shows them (read first if needed).
			/// </summary>
			public bool Collapsed
			{
				get { return collapsed; }
				set
				{
					if (collapsed == value)
						return;
					collapsed = value;
					if (!collapsed)
						QueueSubFolders();
					Host.RecalculateLayout();
					Host.Invalidate();
				}
			}

			/// <summary>
			/// The node is laid out under expanded parents and its row is at least partly in view.
			/// </summary>
			public bool IsVisible
			{
				get
				{
					if (IsRoot || !laidOut)
						return false;
					for (ImagesFolderNode parent = parentNode; parent != null && !parent.IsRoot; parent = parent.parentNode)
						if (parent.collapsed)
							return false;
					int y = location.Y + Host.VerticalOffset;
					return y + Host.FolderHeight > 0 && y < Host.Height;
				}
			}

			/// <summary>
			/// The node's whole row is in view.
			/// </summary>
			public bool IsCompletelyVisible
			{
				get
				{
					if (!IsVisible)
						return false;
					int y = location.Y + Host.VerticalOffset;
					return y >= 0 && y + Host.FolderHeight <= Host.Height;
				}
			}
			#endregion

			#region Loading and drawing
			/// <summary>
			/// Queues the reading of the sub-folders once.
			/// </summary>
			private void QueueSubFolders()
			{
				if (IsRoot || subFoldersBuilt || subFoldersQueued || info == null)
					return;
				subFoldersQueued = true;
				Host.loadQueue.EnqueueThread(new Dranefen.General.Threading.QueuedThreadStart(BuildSubFolderNodes));
			}

			/// <summary>
			/// Queues the building of the preview once.
			/// </summary>
			private void QueuePreview()
			{
				if (previewQueued || folderData == null)
					return;
				previewQueued = true;
				Host.loadQueue.EnqueueThread(new Dranefen.General.Threading.QueuedThreadStart(RebuildPreview));
			}

			/// <summary>
			/// Draws the node and its shown sub-folders. A node in view queues its preview and the
			/// reading of its sub-folders.
			/// </summary>
			internal void Draw(PaintEventArgs e)
			{
				if (!IsRoot && laidOut)
				{
					int x = location.X - Host.HorizontallOffset;
					int y = location.Y + Host.VerticalOffset;
					int height = Host.FolderHeight;

					if (y + height > 0 && y < Host.Height)
					{
						DrawNode(e, new Rectangle(x, y, Math.Max(width, height), height));
						QueuePreview();
						QueueSubFolders();
					}
				}

				if ((IsRoot || (!collapsed && subFoldersBuilt)) && subFolders != null)
					foreach (ImagesFolderNode node in subFolders.ToArray())
						node.Draw(e);
			}

			private void DrawNode(PaintEventArgs e, Rectangle bounds)
			{
				StylePreferencesStructure style = Host.StylePreferences;
				Graphics g = e.Graphics;
				bool selected = IsSelected;
				bool hover = Host.HoverNode == this;

				Color titleBack = selected ? style.SelectedTitleBackgroundColor : hover ? style.HoverTitleBackgroundColor : style.NormalTitleBackgroundColor;
				Color bodyBack = selected ? style.SelectedBodyBackgroundColor : hover ? style.HoverBodyBackgroundColor : style.NormalBodyBackgroundColor;
				Color titleFont = selected ? style.SelectedTitleFontColor : hover ? style.HoverTitleFontColor : style.NormalTitleFontColor;
				Color bodyFont = selected ? style.SelectedBodyFontColor : hover ? style.HoverBodyFontColor : style.NormalBodyFontColor;

				// Guides: the ancestors' lines, the line to this node and its plus/minus
				int guideX = bounds.X + style.GuidesHorizontalCenter;
				int centerY = bounds.Y + bounds.Height / 2;
				DrawDottedLines(e, this, bounds.Y - Host.VerticalOffset, new Size(bounds.Width, style.GuidesHeight), new Point(style.GuidesHorizontalCenter - Host.HorizontallOffset, 0));
				if (!parentNode.IsRoot)
				{
					int parentGuideX = parentNode.Location.X - Host.HorizontallOffset + style.GuidesHorizontalCenter;
					g.DrawLine(style.GuidesPen, parentGuideX, bounds.Y - (style.GuidesHeight - bounds.Height), parentGuideX, centerY);
					g.DrawLine(style.GuidesPen, parentGuideX, centerY, bounds.X, centerY);
				}
				if (IsHavingChildren)
				{
					Bitmap plus = Skin.Skin_ImagesFolderTreeView_Guides_Plus;
					Rectangle glyph = new Rectangle(bounds.X, centerY - style.GuidesWidth / 2, style.GuidesWidth, style.GuidesWidth);
					g.DrawImage(plus, glyph);
					if (!collapsed)
						g.FillRectangle(new SolidBrush(titleFont), glyph.X + 2, glyph.Y + glyph.Height / 2 - 1, glyph.Width - 4, 2);
					if (guideHover)
						g.DrawRectangle(style.FocusPen, glyph);
				}
				else if (subFoldersLoading || (subFoldersQueued && !subFoldersBuilt))
					g.DrawImage(Skin.Skin_ImagesFolderTreeView_ProcessingSubFolders, new Rectangle(bounds.X, centerY - style.GuidesWidth / 2, style.GuidesWidth, style.GuidesWidth));

				// Preview
				Rectangle preview = new Rectangle(bounds.X + style.GuidesWidth, bounds.Y, bounds.Height, bounds.Height);
				Bitmap image = previewImage;
				if (image != null)
					g.DrawImage(image, preview);

				// Title and body
				int textX = bounds.X + style.TitleLocation.X;
				int textWidth = Math.Max(1, bounds.Right - textX);
				Rectangle title = new Rectangle(textX, bounds.Y, textWidth, style.ScaledTitleHeight);
				Rectangle body = new Rectangle(textX, bounds.Y + style.ScaledTitleHeight, textWidth, Math.Max(1, style.ScaledBodyHeight));
				using (SolidBrush brush = new SolidBrush(titleBack))
					g.FillRectangle(brush, title);
				using (SolidBrush brush = new SolidBrush(bodyBack))
					g.FillRectangle(brush, body);
				using (SolidBrush brush = new SolidBrush(titleFont))
					g.DrawString(Title, style.TitleFont, brush, title, style.TitleFormat);
				using (SolidBrush brush = new SolidBrush(bodyFont))
					g.DrawString(PicturesCount.ToString(), style.BodyFont, brush, body, style.TitleFormat);

				if (Host.SelectionAnchorNode == this && Host.Focused)
					g.DrawRectangle(style.FocusPen, new Rectangle(textX, bounds.Y, textWidth - 1, bounds.Height - 1));
			}
			#endregion
		}
	}
}
