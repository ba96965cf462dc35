using System;
using System.Drawing;
using System.Windows.Forms;
using Dranefen.General.Threading;

namespace ZalbeTia
{
	/// <summary>
	/// The partial files .2 to .6 name the fields of ImageFoldersTreeView.cs under other names:
	/// each name here reads and writes the field it stands for, so a value set under one name is
	/// read under the other. Names without a field of their own in ImageFoldersTreeView.cs are
	/// declared here.
	/// </summary>
	public sealed partial class ImageFoldersTreeView
	{
		#region Fields under their second names

		/// <summary>The vertical scroll bar.</summary>
		private VScrollBar P6Ua83w5w { get { return vScrollBar; } }

		/// <summary>The horizontal scroll bar.</summary>
		private HScrollBar QJaiXgQW8 { get { return hScrollBar; } }

		/// <summary>The hidden root node.</summary>
		private ImagesFolderNode D59GPsw2r { get { return root; } }

		/// <summary>The vertical offset the tree is drawn at.</summary>
		private int W0ZvaSUhv { get { return verticalOffset; } set { verticalOffset = value; } }

		/// <summary>The offset a scroll animation starts from.</summary>
		private int L2WWGTGje { get { return scrollStartOffset; } set { scrollStartOffset = value; } }

		/// <summary>The offset a scroll animation moves to.</summary>
		private int RpEwHZcaG { get { return scrollTargetOffset; } set { scrollTargetOffset = value; } }

		/// <summary>The horizontal offset.</summary>
		private int em { get { return horizontalOffset; } set { horizontalOffset = value; } }

		/// <summary>Height of all shown nodes.</summary>
		private int dqqkN8WMDT { get { return contentHeight; } }

		/// <summary>Duration of a scroll animation (ms).</summary>
		private int eh { get { return scrollTime; } }

		/// <summary>The scroll animation timer.</summary>
		private Timer pZ2zGAP7Z { get { return scrollTimer; } }

		/// <summary>The node under the mouse.</summary>
		private ImagesFolderNode fITMSrDZD { get { return hoverNode; } set { hoverNode = value; } }

		/// <summary>The node last selected with the mouse (or by search); ranges start there.</summary>
		private ImagesFolderNode ej { get { return lastSelectedNode; } set { lastSelectedNode = value; } }

		/// <summary>The node the arrow keys move from; a mouse press or a search resets it.</summary>
		private ImagesFolderNode hJQkYJrPpx { get { return selectionAnchorNode; } set { selectionAnchorNode = value; } }

		/// <summary>A node reference cleared on dispose.</summary>
		private ImagesFolderNode qdvUYfNHM { get { return dropTargetNode; } set { dropTargetNode = value; } }

		/// <summary>True while a press on a node may still start a drag.</summary>
		private bool Yf2kIc9Qa8 { get { return dragging; } set { dragging = value; } }

		/// <summary>Distance the mouse moves before a drag starts.</summary>
		private Size nC2knGoD1G { get { return dragSize; } }

		/// <summary>The selected nodes.</summary>
		private ImagesFolderNodeSelectionList OmmkroPtsS { get { return selection; } set { selection = value; } }

		/// <summary>While set, the layout is not recalculated.</summary>
		private bool vmMklFCdMe { get { return layoutSuspended; } set { layoutSuspended = value; } }

		private StylePreferencesStructure MhxksTsLcb { get { return stylePreferences; } }

		private System.ComponentModel.IContainer qpqkTTHHSu { get { return components; } set { components = value; } }

		/// <summary>The queue the nodes load their sub-folders and previews on.</summary>
		private ThreadQueueManager wF7kC6EVZl { get { return loadQueue; } set { loadQueue = value; } }

		private SimplePanel YaAkcwlqQQ { get { return searchPanel; } }

		private TextBox ek { get { return searchTextBox; } }

		private ImagesFolderContextMenuShowHandler ETokxAsPtW { get { return imagesFolderContextMenuShowHandler; } set { imagesFolderContextMenuShowHandler = value; } }
		private ImagesFolderNodeHandler XXnkumJPDW { get { return folderSelectedHandler; } set { folderSelectedHandler = value; } }
		private ImagesFolderNodeHandler vaJkPty55Q { get { return folderClickHandler; } set { folderClickHandler = value; } }
		private ImagesFolderDoubleClickNodeHandler AcLk2WKeLl { get { return folderDoubleClickHandler; } set { folderDoubleClickHandler = value; } }
		private SelectionDroppedHandler shOk0KLCuV { get { return selectionDroppedHandler; } set { selectionDroppedHandler = value; } }

		#endregion

		#region Fields of their own

		/// <summary>Start time (TickCount) of a scroll animation.</summary>
		private int CA4XXeT3h;
		/// <summary>The node a keyboard range starts from.</summary>
		private ImagesFolderNode yDPkbuwadH;
		/// <summary>False while the pressed node took the press itself (its guide); no selection then.</summary>
		private bool N0Nk6DoHoG = true;
		/// <summary>The press point in tree coordinates.</summary>
		private Point Akvkm8Qayn;
		/// <summary>The press point in control coordinates.</summary>
		private Point c2xk3rHWjP;
		private ImagesFolderNodeHandler yPrkDxUlQO;
		private ImagesFolderNodeHandler wUOkAFeQIA;

		#endregion

		#region Methods under their second names

		private void ajq0REjcG()
		{
			InitializeComponent();
		}

		private KsuvubCBjS5NE3SeNh auoRcp6n0()
		{
			return SelectionItems;
		}

		private void es(ImagesFolderNode first, ImagesFolderNode second)
		{
			ToggleNodes(first, second);
		}

		private void eq()
		{
			UpdateViewPortForScrollbarsa();
		}

		private void cciVSaAKQ()
		{
			NodeMaxX();
		}

		private void mKFIEpbih()
		{
			RecalculateLayout();
		}

		private void eu(object sender, ImagesFolderNodeEventArgs e)
		{
			OnImageFolderNodeMouseDown(sender, e);
		}

		private void NxDuDrDJu(object sender, ImagesFolderNodeEventArgs e)
		{
			OnImageFolderNodeMouseUp(sender, e);
		}

		private void ev(object sender, ImagesFolderNodeEventArgs e)
		{
			OnImageFolderNodeMouseMove(sender, e);
		}

		private void ew(object sender, ImagesFolderNodeEventArgs e)
		{
			OnImageFolderNodeMouseClick(sender, e);
		}

		private void et(object sender, ImagesFolderContextEventArgs e)
		{
			OnImagesFolderContextMenuShowing(sender, e);
		}

		private void VwmPyKPKp(object sender, ImagesFolderDoubleClickNodeEventArgs e)
		{
			OnImageFolderNodeMouseDoubleClick(sender, e);
		}

		private void aTo2FObmn(object sender, SelectionDropEventArgs e)
		{
			OnSelectionDropped(sender, e);
		}

		#endregion

		#region Missing methods

		/// <summary>
		/// Sets up the scroll bars and the scroll animation timer.
		/// </summary>
		private void XburJOESk()
		{
			vScrollBar.Dock = DockStyle.Right;
			vScrollBar.Visible = false;
			vScrollBar.Scroll += new ScrollEventHandler(vscrollbar_Scroll);
			vScrollBar.Enter += new EventHandler(vscrollbar_SetFocus);

			hScrollBar.Dock = DockStyle.Bottom;
			hScrollBar.Visible = false;
			hScrollBar.Scroll += new ScrollEventHandler(hscrollbar_Scroll);
			hScrollBar.Enter += new EventHandler(hscrollbar_SetFocus);

			scrollTimer.Interval = 15;
			scrollTimer.Tick += new EventHandler(scrollAnimation_Tick);

			Controls.Add(vScrollBar);
			Controls.Add(hScrollBar);
		}

		/// <summary>
		/// Sets up the search panel (opened by typing or Ctrl+F): a text box, previous/next
		/// buttons and a close button.
		/// </summary>
		private void RO6kK11cv()
		{
			searchPanel.Visible = false;
			searchPanel.Dock = DockStyle.Top;
			searchPanel.Height = 28;

			searchLabel.AutoSize = true;
			searchLabel.Location = new Point(4, 7);
			searchLabel.Text = "Search";
			searchTextBox.Location = new Point(60, 4);
			searchTextBox.Width = 140;
			previousButton.Text = "<";
			previousButton.Bounds = new Rectangle(204, 3, 24, 22);
			nextButton.Text = ">";
			nextButton.Bounds = new Rectangle(230, 3, 24, 22);
			closeSearchButton.Text = "x";
			closeSearchButton.Bounds = new Rectangle(258, 3, 22, 22);
			nextButton.Enabled = previousButton.Enabled = false;

			searchPanel.Controls.Add(searchLabel);
			searchPanel.Controls.Add(searchTextBox);
			searchPanel.Controls.Add(previousButton);
			searchPanel.Controls.Add(nextButton);
			searchPanel.Controls.Add(closeSearchButton);

			closeSearchButton.MouseUp += new MouseEventHandler(HideSearchPanel);
			nextButton.MouseUp += new MouseEventHandler(OnSearchNextMouseUp);
			previousButton.MouseUp += new MouseEventHandler(OnSearchPreviousMouseUp);
			searchPanel.VisibleChanged += new EventHandler(FocusSearchTextBox);
			searchTextBox.KeyDown += new KeyEventHandler(OnSearchTextBoxKeyDown);
			searchTextBox.TextChanged += new EventHandler(OnSearchTextChanged);

			Controls.Add(searchPanel);
		}

		/// <summary>
		/// Collapses every folder below the node.
		/// </summary>
		private void iepF0dknJ(ImagesFolderNode node)
		{
			foreach (ImagesFolderNode child in node.SubFolders.ToArray())
			{
				child.Collapsed = true;
				iepF0dknJ(child);
			}
		}

		/// <summary>
		/// A folder's sub-folders were read: the layout and the scroll bars follow.
		/// </summary>
		internal void RefreshItemsCount()
		{
			RecalculateLayout();
		}

		#endregion
	}
}

namespace ZalbeTia
{
	public sealed partial class ImageFoldersTreeView
	{
		/// <summary>
		/// MatchStyles and Dispose (.6) name the fields of .5 under these names.
		/// </summary>
		public partial class StylePreferencesStructure
		{
			private int mPn3nlaWO { get { return _ScaledTitleHeight; } set { _ScaledTitleHeight = value; } }
			private int IFrmynTO1 { get { return _ScaledBodyHeight; } set { _ScaledBodyHeight = value; } }
			private Font GW3sLKdN4 { get { return _TitleFont; } set { _TitleFont = value; } }
			private Font Tq1tgEueJ { get { return _BodyFont; } set { _BodyFont = value; } }
			private int fh { get { return _GuidesWidth; } set { _GuidesWidth = value; } }
			private int XLQEofXpB { get { return _GuidesHeight; } set { _GuidesHeight = value; } }
			private int mKFIEpbih { get { return _GuidesHorizontalCenter; } set { _GuidesHorizontalCenter = value; } }
			private int mL3nXufUa { get { return _GuidesVerticalCenter; } set { _GuidesVerticalCenter = value; } }
			private Point XburJOESk { get { return _TitleLocation; } set { _TitleLocation = value; } }
			private Point Pbq6GQcDH { get { return _BodyLocation; } set { _BodyLocation = value; } }
			private StringFormat gDfQxQksW { get { return _TitleFormat; } }
			private ImageFoldersTreeView hWeHM09Z8 { get { return _Host; } set { _Host = value; } }
		}
	}
}
