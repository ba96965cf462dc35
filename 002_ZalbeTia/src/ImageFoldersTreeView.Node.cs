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
		/// The node's state: its folder, sub-folders, layout and loading flags. The partial files
		/// .4 and .5 use these under the names below.
		/// </summary>
		public partial class ImagesFolderNode
		{
			#region Fields
			private ImageFoldersTreeView host;
			/// <summary>The sub-folder nodes.</summary>
			private List<ImagesFolderNode> sHJhgFGrX = new List<ImagesFolderNode>();
			/// <summary>The parent node (null for the root).</summary>
			private ImagesFolderNode ey;
			/// <summary>The folder.</summary>
			private DirectoryInfo ex;
			/// <summary>The folder's files matching the host's search patterns.</summary>
			private FolderData iepF0dknJ;
			/// <summary>The preview (a few of the folder's pictures).</summary>
			private Bitmap cciVSaAKQ;
			/// <summary>A rendering kept with the preview; disposed with the node.</summary>
			private Bitmap UZXTQR3cO;
			/// <summary>The preview is queued or built.</summary>
			private bool ajq0REjcG;
			/// <summary>The preview was built.</summary>
			private bool ez;
			/// <summary>The sub-folders are queued to be read.</summary>
			private bool aTo2FObmn;
			/// <summary>The sub-folders are being read.</summary>
			private bool fe;
			/// <summary>The sub-folders were read.</summary>
			private bool fa;
			/// <summary>The node is collapsed.</summary>
			private bool fb = true;
			/// <summary>The node has been laid out (Location is valid).</summary>
			private bool fd;
			/// <summary>Top left of the node in tree coordinates.</summary>
			private Point NxDuDrDJu;
			/// <summary>Width of the node.</summary>
			private int XK25qkJb5;
			/// <summary>The mouse is over the node's guide (plus/minus).</summary>
			private bool VwmPyKPKp;
			#endregion

			#region Constructors
			/// <summary>
			/// Creates the hidden root node of a tree.
			/// </summary>
			public ImagesFolderNode(ImageFoldersTreeView host)
			{
				this.host = host;
				fb = false;
			}

			/// <summary>
			/// Creates a node below parent; it joins the parent's sub-folders through AddFolder.
			/// </summary>
			public ImagesFolderNode(ImageFoldersTreeView host, ImagesFolderNode parent)
			{
				this.host = host;
				ey = parent;
			}
			#endregion

			#region Properties
			public ImageFoldersTreeView Host
			{
				get { return host; }
			}

			public ImagesFolderNode Parent
			{
				get { return ey; }
			}

			public List<ImagesFolderNode> SubFolders
			{
				get { return sHJhgFGrX; }
			}

			/// <summary>
			/// The folder; setting it reads the folder's pictures and measures the node.
			/// </summary>
			public DirectoryInfo Info
			{
				get { return ex; }
				set
				{
					ex = value;
					iepF0dknJ = new FolderData(value.FullName, Host.SearchPatterns);
					Measure();
				}
			}

			public string Title
			{
				get { return ex != null ? ex.Name : string.Empty; }
			}

			public bool IsRoot
			{
				get { return ey == null; }
			}

			public bool IsHavingChildren
			{
				get { return sHJhgFGrX != null && sHJhgFGrX.Count > 0; }
			}

			public bool IsSubFoldersBuilded
			{
				get { return fa; }
			}

			public bool IsSelected
			{
				get { return Host.Selection.Contains(this); }
			}

			public int Index
			{
				get { return ey == null ? -1 : ey.IndexOfFolder(this); }
			}

			public Point Location
			{
				get { return NxDuDrDJu; }
			}

			public int Width
			{
				get { return XK25qkJb5; }
			}

			/// <summary>
			/// Collapsing hides the sub-folders; expanding shows them (read first if needed).
			/// </summary>
			public bool Collapsed
			{
				get { return fb; }
				set
				{
					if (fb == value)
						return;
					fb = value;
					if (!fb)
						QueueSubFolders();
					Host.mKFIEpbih();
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
					if (IsRoot || !fd)
						return false;
					for (ImagesFolderNode parent = ey; parent != null && !parent.IsRoot; parent = parent.ey)
						if (parent.fb)
							return false;
					int y = NxDuDrDJu.Y + Host.VerticalOffset;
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
					int y = NxDuDrDJu.Y + Host.VerticalOffset;
					return y >= 0 && y + Host.FolderHeight <= Host.Height;
				}
			}
			#endregion

			#region Methods under their second names
			private void iuxYJGbCZ(ImagesFolderNode parentNode)
			{
				SetParentNode(parentNode);
			}

			internal bool mKFIEpbih(MouseEventArgs e)
			{
				return MouseDown(e);
			}

			internal void mL3nXufUa(MouseEventArgs e)
			{
				MouseMove(e);
			}

			internal void XburJOESk(MouseEventArgs e)
			{
				Click(e);
			}

			internal void Pbq6GQcDH(ref Point nextNodeLocation)
			{
				RecountLocation(ref nextNodeLocation);
			}

			private ImagesFolderNode RO6kK11cv(Stack<DirectoryInfo> stack, bool includeDisabled, ImagesFolderNode finded)
			{
				return RecursiveSearch(stack, includeDisabled, finded);
			}

			private Stack<DirectoryInfo> Y2N8Hn8Cx(string path, string path2)
			{
				return GetStackOfPath(path, path2);
			}
			#endregion

			#region Loading and drawing
			/// <summary>
			/// Queues the reading of the sub-folders once.
			/// </summary>
			private void QueueSubFolders()
			{
				if (IsRoot || fa || aTo2FObmn || ex == null)
					return;
				aTo2FObmn = true;
				Host.loadQueue.EnqueueThread(new Dranefen.General.Threading.QueuedThreadStart(BuildSubFolderNodes));
			}

			/// <summary>
			/// Queues the building of the preview once.
			/// </summary>
			private void QueuePreview()
			{
				if (ajq0REjcG || iepF0dknJ == null)
					return;
				ajq0REjcG = true;
				Host.loadQueue.EnqueueThread(new Dranefen.General.Threading.QueuedThreadStart(RebuildPreview));
			}

			/// <summary>
			/// Draws the node and its shown sub-folders. A node in view queues its preview and the
			/// reading of its sub-folders.
			/// </summary>
			internal void Draw(PaintEventArgs e)
			{
				if (!IsRoot && fd)
				{
					int x = NxDuDrDJu.X - Host.HorizontallOffset;
					int y = NxDuDrDJu.Y + Host.VerticalOffset;
					int height = Host.FolderHeight;

					if (y + height > 0 && y < Host.Height)
					{
						DrawNode(e, new Rectangle(x, y, Math.Max(XK25qkJb5, height), height));
						QueuePreview();
						QueueSubFolders();
					}
				}

				if ((IsRoot || (!fb && fa)) && sHJhgFGrX != null)
					foreach (ImagesFolderNode node in sHJhgFGrX.ToArray())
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
				if (!ey.IsRoot)
				{
					int parentGuideX = ey.Location.X - Host.HorizontallOffset + style.GuidesHorizontalCenter;
					g.DrawLine(style.GuidesPen, parentGuideX, bounds.Y - (style.GuidesHeight - bounds.Height), parentGuideX, centerY);
					g.DrawLine(style.GuidesPen, parentGuideX, centerY, bounds.X, centerY);
				}
				if (IsHavingChildren)
				{
					Bitmap plus = Skin.Skin_ImagesFolderTreeView_Guides_Plus;
					Rectangle glyph = new Rectangle(bounds.X, centerY - style.GuidesWidth / 2, style.GuidesWidth, style.GuidesWidth);
					g.DrawImage(plus, glyph);
					if (!fb)
						g.FillRectangle(new SolidBrush(titleFont), glyph.X + 2, glyph.Y + glyph.Height / 2 - 1, glyph.Width - 4, 2);
					if (VwmPyKPKp)
						g.DrawRectangle(style.FocusPen, glyph);
				}
				else if (fe || (aTo2FObmn && !fa))
					g.DrawImage(Skin.Skin_ImagesFolderTreeView_ProcessingSubFolders, new Rectangle(bounds.X, centerY - style.GuidesWidth / 2, style.GuidesWidth, style.GuidesWidth));

				// Preview
				Rectangle preview = new Rectangle(bounds.X + style.GuidesWidth, bounds.Y, bounds.Height, bounds.Height);
				Bitmap image = cciVSaAKQ;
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
