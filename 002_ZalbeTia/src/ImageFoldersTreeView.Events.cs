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
		private delegate void WmWL5W6xrPjO8Ztpmc(ScrollBar scroll, k6svOU7YgTYk0EASFc properties);

		/// <summary>
		/// Scroll bar settings: RO6kK11cv Minimum, Y2N8Hn8Cx Maximum, hWeHM09Z8 LargeChange,
		/// gDfQxQksW SmallChange, mPn3nlaWO Visible.
		/// </summary>
		private class k6svOU7YgTYk0EASFc
		{
			public int RO6kK11cv;
			public int Y2N8Hn8Cx;
			public int hWeHM09Z8;
			public int gDfQxQksW;
			public bool mPn3nlaWO;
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
