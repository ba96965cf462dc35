using System;
using System.Drawing;
using System.Windows.Forms;
using Dranefen.General.Threading;

namespace ZalbeTia
{
	/// <summary>
	/// The scroll animation's, the keyboard range's and the mouse press's state, the mouse up and
	/// mouse move handlers, and the setup of the scroll bars and the search panel.
	/// </summary>
	public sealed partial class ImageFoldersTreeView
	{
		#region Fields

		/// <summary>Start time (TickCount) of a scroll animation.</summary>
		private int scrollStartTime;
		/// <summary>The node a keyboard range starts from.</summary>
		private ImagesFolderNode keyboardRangeStartNode;
		/// <summary>False while the pressed node took the press itself (its guide); no selection then.</summary>
		private bool pressSelects = true;
		/// <summary>The press point in tree coordinates.</summary>
		private Point mouseDownTreePoint;
		/// <summary>The press point in control coordinates.</summary>
		private Point mouseDownPoint;
		private ImagesFolderNodeHandler folderMouseUpHandler;
		private ImagesFolderNodeHandler folderMouseMoveHandler;

		#endregion

		#region Setup

		/// <summary>
		/// Sets up the scroll bars and the scroll animation timer.
		/// </summary>
		private void InitializeScrollBars()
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
		private void InitializeSearchPanel()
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
		private void CollapseSubFolders(ImagesFolderNode node)
		{
			foreach (ImagesFolderNode child in node.SubFolders.ToArray())
			{
				child.Collapsed = true;
				CollapseSubFolders(child);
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
