/*
 * A Windows Forms control that shows image folders as a tree of ImagesFolderNode objects under a
 * hidden root node, with scrolling, selection, a search panel and skin colouring. Folders enter
 * through AddFolder or the queued LoadRootFolder; both reach Create, which attaches a node and
 * calls RecalculateLayout to measure content height and update the scroll bars. The search panel
 * walks the tree with ImagesFolderNode.Search and hands each match to SelectFolderNode, which also
 * scrolls it into view. Size-related settings are multiplied by ScaleFactor when read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Schema;
using System.IO;
using static Dranefen.General.Tween;
using Dranefen.General.Threading;

namespace ZalbeTia
{
	[Obsolete]
	public sealed partial class ImageFoldersTreeView : Control
	{
		private CachedFolders cachedFolders;
		private ImagesFolderNode hoverNode;
		/// <summary>
		/// Hidden container node; its SubFolders are the top-level folders, and Create attaches
		/// nodes here when no parent is given.
		/// </summary>
		private ImagesFolderNode root;
		private int verticalOffset;
		private int horizontalOffset;
		private int scrollStartOffset;
		private int scrollTargetOffset;
		private ContextMenuStrip imagesFolderContextMenu;
		private StylePreferencesStructure stylePreferences;
		private ImagesFolderNode lastSelectedNode;
		private bool dragging;
		/// <summary>
		/// Reset to null whenever SelectFolderNode selects a node from search.
		/// </summary>
		private ImagesFolderNode selectionAnchorNode;
		private ImagesFolderNode dropTargetNode;
		private bool showAllFolders;
		/// <summary>
		/// While true, RecalculateLayout returns without doing anything.
		/// </summary>
		private bool layoutSuspended;
		/// <summary>
		/// Total content height from the last RecountLocation pass, which feeds the scroll bar
		/// update.
		/// </summary>
		internal int contentHeight;
		private int scrollValue;
		private ImagesFolderContextMenuShowHandler imagesFolderContextMenuShowHandler;
		private ImagesFolderNodeHandler folderMouseDownHandler;
		private ImagesFolderNodeHandler folderExpandedHandler;
		private ImagesFolderNodeHandler folderCollapsedHandler;
		private ImagesFolderNodeHandler folderClickHandler;
		private ImagesFolderDoubleClickNodeHandler folderDoubleClickHandler;
		private SelectionDroppedHandler selectionDroppedHandler;
		private IContainer components;
		private string[] searchPatterns = new string[] { "", "", "*.*" };
		private int nodeLevelIndent = 100;
		private int verticalSpacing = 10;
		private int scrollTime = 1000;
		private int tweenForce = 4;
		private TweenType tweenType = TweenType.EaseIn;
		private bool useScrollEffect = true;
		private VScrollBar vScrollBar = new VScrollBar();
		private HScrollBar hScrollBar = new HScrollBar();
		/// <summary>
		/// Multiplier applied to NodeHeight and nodeLevelIndent by FolderHeight and LevelIndent.
		/// </summary>
		private float scaleFactor = 1f;
		private Timer scrollTimer = new Timer();
		private int nodeHeight = 128;
		private Color defaultBaseColor = Color.Gray;
		private Color customBaseColor = Color.Gray;
		private SkinType baseColorType = SkinType.Inherit;
		private Point scrollStartPoint = new Point(0, 0);
		private Point scrollTargetPoint = new Point(0, 0);
		private int loadingSubfoldersSuspendTime = 1000;
		private bool selectionEnabled = true;
		private Size dragSize = new Size(10, 10);
		private ImagesFolderNodeSelectionList selection = new ImagesFolderNodeSelectionList();
		private bool firstLoad = true;
		/// <summary>
		/// Clear soft-aborts this queue before emptying the tree.
		/// </summary>
		internal ThreadQueueManager loadQueue = new ThreadQueueManager(1);
		private SimplePanel searchPanel = new SimplePanel();
		private System.Windows.Forms.Label searchLabel = new System.Windows.Forms.Label();
		private System.Windows.Forms.TextBox searchTextBox = new System.Windows.Forms.TextBox();
		private Button nextButton = new Button();
		private Button previousButton = new Button();
		private IconButton closeSearchButton = new IconButton();

		/// <summary>
		/// root must exist before the scroll bars and style preferences are set up, and
		/// stylePreferences must be assigned before StylePreferences.MatchStyles is called through
		/// the property.
		/// </summary>
		public ImageFoldersTreeView()
		{
			InitializeComponent();
			root = new ImagesFolderNode(this);
			InitializeScrollBars();
			stylePreferences = new StylePreferencesStructure(this);
			StylePreferences.MatchStyles();
			SetStyle(ControlStyles.Selectable, true);
			InitializeSearchPanel();
		}

		/// <summary>
		/// Unlike Escape in the text box, this hides the panel without moving focus back to the
		/// tree.
		/// </summary>
		private void HideSearchPanel(object sender, MouseEventArgs e)
		{
			searchPanel.Visible = false;
		}

		/// <summary>
		/// Searches forward from the last selected node, falling back to the first top-level folder
		/// when that node has no parent or its parent is collapsed. A null result is ignored by
		/// SelectFolderNode.
		/// </summary>
		private void OnSearchNextMouseUp(object sender, MouseEventArgs e)
		{
			if (root.SubFolders.Count == 0)
				return;

			ImagesFolderNode startNode = lastSelectedNode;
			if (startNode.Parent == null || startNode.Parent.Collapsed)
				startNode = root.SubFolders[0];

			ImagesFolderNode node = startNode.Search(searchTextBox.Text, true);

			SelectFolderNode(node);
		}

		/// <summary>
		/// Same as OnSearchNextMouseUp except that false is passed to Search, giving the opposite
		/// direction.
		/// </summary>
		private void OnSearchPreviousMouseUp(object sender, MouseEventArgs e)
		{
			if (root.SubFolders.Count == 0)
				return;

			ImagesFolderNode startNode = lastSelectedNode;
			if (startNode.Parent == null || startNode.Parent.Collapsed)
				startNode = root.SubFolders[0];

			ImagesFolderNode node = startNode.Search(searchTextBox.Text, false);

			SelectFolderNode(node);
		}

		private void FocusSearchTextBox(object sender, EventArgs e)
		{
			searchTextBox.Focus();
		}

		private void OnSearchTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				// Escape closes the panel and returns keyboard focus to the tree control.
				case Keys.Escape:
					searchPanel.Visible = false;
					Focus();
					break;
			}
		}

		/// <summary>
		/// Each text change restarts the search from the first top-level folder, so the first match
		/// in tree order is selected while typing. Empty text or an empty tree clears the selection
		/// and disables the buttons. A miss turns the box red and leaves the current selection as
		/// it is.
		/// </summary>
		private void OnSearchTextChanged(object sender, EventArgs e)
		{
			if (root.SubFolders.Count == 0 || string.IsNullOrEmpty(searchTextBox.Text))
			{
				SelectionItems.Clear();
				searchTextBox.BackColor = Color.White;
				nextButton.Enabled = previousButton.Enabled = false;
				Invalidate();
				return;
			}

			ImagesFolderNode node = root.SubFolders[0].Search(searchTextBox.Text, true);

			if (node != null)
			{
				nextButton.Enabled = previousButton.Enabled = true;
				searchTextBox.BackColor = Color.White;
				SelectFolderNode(node);
			}
			else
			{
				nextButton.Enabled = previousButton.Enabled = false;
				searchTextBox.BackColor = Color.FromArgb(255, 100, 100);
			}
		}

		/// <summary>
		/// Replaces the selection with the node and records it in lastSelectedNode, where the Next
		/// and Previous buttons start. It clears the range anchor and scrolls only when the node is
		/// not fully visible.
		/// </summary>
		private void SelectFolderNode(ImagesFolderNode node)
		{
			if (node == null)
				return;

			SelectionItems.Clear();
			node.Select();
			lastSelectedNode = node;
			selectionAnchorNode = null;

			if (!node.IsCompletelyVisible)
				ScrollToNode(node);
		}
	
		/// <summary>
		/// Runs from the load queue; the first queued parameter is the folder path. After adding
		/// the folder, it sets up two recursive watchers on the path: one for file name changes and
		/// one for directory name changes.
		/// </summary>
		private void LoadRootFolder(QueuedThreadState state)
		{
			object[] parameters = state.Parameters;
			string path = (string)parameters[0];

			Create(null, path);

			FileSystemWatcher fileWatcher = new FileSystemWatcher(path);
			fileWatcher.NotifyFilter = NotifyFilters.FileName;
			fileWatcher.IncludeSubdirectories = true;
			fileWatcher.EnableRaisingEvents = true;

			FileSystemWatcher directoryWatcher = new FileSystemWatcher(path);
			directoryWatcher.NotifyFilter = NotifyFilters.DirectoryName;
			directoryWatcher.IncludeSubdirectories = true;
			directoryWatcher.EnableRaisingEvents = true;
		}

		/// <summary>
		/// A null parent means a top-level folder under root. AddFolder is called through
		/// node.Parent, so the node constructor must have set Parent. The layout is recomputed
		/// after each folder is added.
		/// </summary>
		private void Create(ImagesFolderNode parent, string path)
		{
			ImagesFolderNode node;

			if (parent == null)
				node = new ImagesFolderNode(this, root);
			else
				node = new ImagesFolderNode(this, parent);

			node.Info = new DirectoryInfo(path);
			node.Parent.AddFolder(node);
			RecalculateLayout();
		}

		/// <summary>
		/// RecountLocation accumulates the content extent into the point passed by ref. Its Y
		/// becomes contentHeight, which the scroll bar update then reads.
		/// </summary>
		private void RecalculateLayout()
		{
			if (layoutSuspended)
				return;

			Point size = new Point(0, 0);
			root.RecountLocation(ref size);
			contentHeight = size.Y;

			UpdateViewPortForScrollbars();
			NodeMaxX();
		}

		public void AddFolder(string path)
		{
			Create(null, path);
		}

		/// <summary>
		/// The node must have a parent; it is removed straight from that parent's SubFolders list
		/// before the layout is recomputed.
		/// </summary>
		public void RemoveFolder(ImagesFolderNode node)
		{
			node.Parent.SubFolders.Remove(node);
			RecalculateLayout();
		}

		public void Clear()
		{
			loadQueue.Abort(AbortMethods.Soft);
			root.SubFolders.Clear();
			RecalculateLayout();
			Invalidate();
		}

		/// <summary>
		/// Derives the drive root of the path, for example "C:\Photos\Trips" gives "C:\", and
		/// searches the tree for the path under that root.
		/// </summary>
		public bool IsPathInList(string path)
		{
			string rootPath = (new DirectoryInfo(path)).Root.FullName;
			ImagesFolderNode node = root.Search(path, rootPath, true);

			if (node != null)
				return true;
			return false;
		}

		public List<ImagesFolderNode> GetRoots()
		{
			return root.SubFolders;
		}

		private IEditableSelection SelectionItems
		{
			get
			{
				return selection;
			}
		}

		internal ImagesFolderNode SelectionAnchorNode
		{
			get
			{
				return selectionAnchorNode;
			}
		}

		[Browsable(false)]
		public ImagesFolderNode HoverNode
		{
			get
			{
				return hoverNode;
			}
		}

		/// <summary>
		/// Always returns null and ignores assignment; per-folder menus use ImagesFolderContextMenu
		/// instead.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override ContextMenuStrip ContextMenuStrip
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Same as ContextMenuStrip: always null, and setting it has no effect.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override ContextMenu ContextMenu
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// NodeHeight scaled and truncated, for example 128 × 1.25 = 160.
		/// </summary>
		[Browsable(false)]
		public int FolderHeight
		{
			get
			{
				return (int)(NodeHeight * ScaleFactor);
			}
		}

		/// <summary>
		/// The indent for each tree level, scaled and truncated, for example 100 × 0.333 = 33.3,
		/// which becomes 33.
		/// </summary>
		[Browsable(false)]
		public int LevelIndent
		{
			get
			{
				return (int)(nodeLevelIndent * ScaleFactor);
			}
		}

		[Browsable(false)]
		public int VerticalOffset
		{
			get
			{
				return verticalOffset;
			}
		}

		[Browsable(false)]
		public StylePreferencesStructure StylePreferences
		{
			get
			{
				return stylePreferences;
			}
		}

		/// <summary>
		/// ModifierKeys is compared exactly, so Shift+Control must be checked before Control alone.
		/// Any other combination, such as Control+Alt, gives Single. When selection is disabled the
		/// result is None.
		/// </summary>
		[Browsable(false)]
		public SelectionTypes SelectionType
		{
			get
			{
				if (SelectionEnabled == false)
					return SelectionTypes.None;

				if (ModifierKeys == (Keys.Shift | Keys.Control))
					return SelectionTypes.MultipleRange;
				if (ModifierKeys == Keys.Control)
					return SelectionTypes.Multiple;

				switch (ModifierKeys)
				{
					case Keys.Shift:
						return SelectionTypes.Range;
					default:
						return SelectionTypes.Single;
				}
			}
		}

		[Browsable(false)]
		public bool VScroll
		{
			get
			{
				return vScrollBar.Visible;
			}
		}

		[Browsable(false)]
		public bool HScroll
		{
			get
			{
				return hScrollBar.Visible;
			}
		}

		[Browsable(false)]
		public ImagesFolderNodeSelectionList Selection
		{
			get
			{
				return selection;
			}
		}

		[Browsable(false)]
		public ImagesFolderNode Root
		{
			get
			{
				return root;
			}
		}

		[DefaultValue(true)]
		public bool SelectionEnabled
		{
			get
			{
				return selectionEnabled;
			}
			set
			{
				selectionEnabled = value;
			}
		}

		[DefaultValue(100)]
		public int NodeHeight
		{
			get
			{
				return nodeHeight;
			}
			set
			{
				nodeHeight = value;
			}
		}

		[DefaultValue(100)]
		public int NodeLevelIndent
		{
			get
			{
				return nodeLevelIndent;
			}
			set
			{
				nodeLevelIndent = value;
			}
		}

		[DefaultValue(10)]
		public int VerticalSpacing
		{
			get
			{
				return verticalSpacing;
			}
			set
			{
				verticalSpacing = value;
			}
		}

		[DefaultValue(TweenType.EaseIn)]
		public TweenType TweenType
		{
			get
			{
				return tweenType;
			}
			set
			{
				tweenType = value;
			}
		}

		[DefaultValue(1000)]
		public int ScrollTime
		{
			get
			{
				return scrollTime;
			}
			set
			{
				scrollTime = value;
			}
		}

		[DefaultValue(4)]
		public int TweenForce
		{
			get
			{
				return tweenForce;
			}
			set
			{
				tweenForce = value;
			}
		}

		[DefaultValue(true)]
		public bool UseScrollEffect
		{
			get
			{
				return useScrollEffect;
			}
			set
			{
				useScrollEffect = value;
			}
		}

		[DefaultValue(1f)]
		public float ScaleFactor
		{
			get
			{
				return scaleFactor;
			}
			// Restyles, recomputes the layout and repaints, because heights and indents are
			// derived from this value.
			set
			{
				scaleFactor = value;
				StylePreferences.MatchStyles();
				RecalculateLayout();
				Invalidate();
			}
		}

		public ContextMenuStrip ImagesFolderContextMenu
		{
			get
			{
				return imagesFolderContextMenu;
			}
			set
			{
				imagesFolderContextMenu = value;
			}
		}

		/// <summary>
		/// Custom returns the custom colour. Inherit uses the hosting SkinnedForm's BasicBaseColor
		/// unless it is Empty. Every other case falls back to Gray.
		/// </summary>
		[DefaultValue(typeof(Color), "Gray")]
		public Color BaseColor
		{
			get
			{
				switch (BaseColorType)
				{
					case SkinType.Custom:
						return customBaseColor;
					case SkinType.Inherit:
						if (FindForm() is SkinnedForm)
						{
							SkinnedForm form = (SkinnedForm)FindForm();
							Color basicBaseColor = form.SkinDesign.BasicBaseColor;

							if (basicBaseColor != Color.Empty)
								return form.SkinDesign.BasicBaseColor;
						}
						break;
				}

				return defaultBaseColor;
			}
			// Only stores the custom colour; it shows up only while BaseColorType is Custom.
			set
			{
				customBaseColor = value;
				Invalidate();
			}
		}

		[DefaultValue(SkinType.Inherit)]
		public SkinType BaseColorType
		{
			get
			{
				return baseColorType;
			}
			set
			{
				baseColorType = value;
				Invalidate();
			}
		}

		[DefaultValue(1000)]
		public int LoadingSubfoldersSuspendTime
		{
			get
			{
				return loadingSubfoldersSuspendTime;
			}
			set
			{
				loadingSubfoldersSuspendTime = value;
			}
		}

		[DefaultValue(false)]
		public bool ShowAllFolders
		{
			get
			{
				return showAllFolders;
			}
			set
			{
				showAllFolders = value;
			}
		}

		public void RebuildTree()
		{
			RebuildTree(false);
		}

		/// <summary>
		/// The state is captured and the top-level paths are collected before Root.Dispose. Each
		/// path is then re-added through AddFolder, and the saved state is applied after the tree
		/// is rebuilt.
		/// </summary>
		public void RebuildTree(bool saveState)
		{
			string[] treeState = null;

			if (saveState)
				treeState = GetCurrentTreeState();

			List<string> paths = new List<string>();

			foreach (ImagesFolderNode folder in Root.SubFolders)
				paths.Add(folder.Info.FullName);

			Root.Dispose();

			foreach (string path in paths)
				AddFolder(path);

			if (saveState)
				SetCurrentTreeState(treeState);
		}

		public string[] SearchPatterns
		{
			get
			{
				return searchPatterns;
			}
			set
			{
				searchPatterns = value;
			}
		}

		[Browsable(false)]
		private CachedFolders FolderCache
		{
			get
			{
				return cachedFolders;
			}
		}
	}
}
