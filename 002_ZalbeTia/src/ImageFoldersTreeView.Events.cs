using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalbeTia
{
	public sealed partial class ImageFoldersTreeView
	{
		public delegate void ImagesFolderNodeHandler(object sender, ImagesFolderNodeEventArgs e);

		public delegate void ImagesFolderDoubleClickNodeHandler(object sender, ImagesFolderDoubleClickNodeEventArgs e);

		public delegate void ImagesFolderContextMenuShowHandler(object sender, ImagesFolderContextEventArgs e);

		public delegate void SelectionDroppedHandler(object sender, SelectionDropEventArgs e);

		/// <summary>Sets a scroll bar's properties on the control's thread.</summary>
		private delegate void SetScrollbarPropertiesHandler(ScrollBar scroll, ScrollbarProperties properties);

		/// <summary>
		/// Scroll bar settings: Minimum, Maximum, LargeChange, SmallChange and Visible.
		/// </summary>
		private class ScrollbarProperties
		{
			public int Minimum;
			public int Maximum;
			public int LargeChange;
			public int SmallChange;
			public bool Visible;
		}

		/// <summary>
		/// A node double-clicked; setting CancelCollapse keeps it from expanding or collapsing.
		/// </summary>
		public class ImagesFolderDoubleClickNodeEventArgs : ImagesFolderNodeEventArgs
		{
			private bool cancelCollapse;

			public ImagesFolderDoubleClickNodeEventArgs(ImagesFolderNode node, MouseEventArgs mouseEventArgs)
				: base(node, mouseEventArgs)
			{
			}

			public bool CancelCollapse
			{
				get { return cancelCollapse; }
				set { cancelCollapse = value; }
			}
		}

		/// <summary>
		/// The node whose context menu is about to open; setting Cancel keeps it closed.
		/// </summary>
		public class ImagesFolderContextEventArgs : ContextEventArgs
		{
			private ImagesFolderNode node;

			public ImagesFolderContextEventArgs(ImagesFolderNode node, Point location)
				: base(location)
			{
				this.node = node;
			}

			public ImagesFolderNode Node
			{
				get { return node; }
			}
		}
	}
}
