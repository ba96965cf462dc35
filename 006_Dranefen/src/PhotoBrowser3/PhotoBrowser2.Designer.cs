using System;
using System.Drawing;
using System.Windows.Forms;
using ZalbeTia;
using Dranefen.FlickrServices;
using Dranefen.General.Threading;

namespace PhotoBrowser3
{
	internal sealed partial class PhotoBrowser2
	{
		/// <summary>
		/// Loads the current page of the current request: the page's ids first, then each photo's
		/// details and thumbnail, on the queue.
		/// </summary>
		public void StartLoading()
		{
			if (_delegate == null)
				return;

			_requestTime = DateTime.Now;
			this._queueManager.Abort(AbortMethods.AbortWaitingThreads, false);
			this.BeginLoading();

			if (_statusTimer != null)
				_statusTimer.Dispose();
			_statusTimer = new System.Threading.Timer(new System.Threading.TimerCallback(this.RequestPage), null, 100, System.Threading.Timeout.Infinite);
		}

		private delegate void AddImageCallback(Bitmap bitmap, FullPhotoDetails details, DateTime requestTime);

		/// <summary>
		/// Shows a fetched thumbnail, unless a newer request has started since.
		/// </summary>
		private void AddImage(Bitmap bitmap, FullPhotoDetails details, DateTime requestTime)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new AddImageCallback(this.AddImage), bitmap, details, requestTime);
				return;
			}

			if (requestTime != _requestTime || bitmap == null || this.IsDisposed)
				return;

			GraphicImage image = new GraphicImage(_photoPhotosPanel, bitmap);
			image.Caption = details.Title;
			image.Tag = details;
			_photoPhotosPanel.Images.Add(image, true);
			panelsHost.SelectedPanel = imagesPanel;

			_photoIndex++;
			if (_totalPhotoCount > 0)
				progressBar1.Value = (int)Math.Min(100, _photoIndex * 100 / _totalPhotoCount);
		}

		/// <summary>
		/// Deletes the selected photos from the account, once the user agrees.
		/// </summary>
		public void DeleteSelected()
		{
			if (_photoPhotosPanel.Selection.Count == 0 || !_canEdit)
				return;

			if (MsgBox.Show(String.Format("Delete {0} selected photo(s) from Flickr?", _photoPhotosPanel.Selection.Count),
				"Delete Photos", MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) != DialogResultType.Yes)
				return;

			foreach (GraphicImage image in new System.Collections.Generic.List<GraphicImage>(_photoPhotosPanel.Selection))
			{
				FullPhotoDetails details = image.Tag as FullPhotoDetails;
				_connector.Photos_Delete(details.ID);
				_photoPhotosPanel.Images.Remove(image);
			}
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.photosHeader = new Header();
			this.panelsHost = new PanelsHost();
			this.imagesPanel = new HostedPanel();
			this._photoPhotosPanel = new ImagesFlowPanel();
			this.emptyPanel = new HostedPanel();
			this.emptyLabel = new System.Windows.Forms.Label();
			this.pagePhotosPanel = new System.Windows.Forms.Panel();
			this._firstPage = new IconButton();
			this._previousPage = new IconButton();
			this._pageDetails = new System.Windows.Forms.Label();
			this._pageSetter = new NumericUpDown();
			this._nextPage = new IconButton();
			this._lastPage = new IconButton();
			this._cancelSearch = new IconButton();
			this.travelBackButton = new IconButton();
			this.travelForwardButton = new IconButton();
			this.progressBar1 = new ZalbeTia.ProgressBar();
			this.toolTip = new ZalbeTia.Components.ToolTip();
			this.imageContextMenu = new ContextMenuStrip(this.components);
			this.viewToolStripMenuItem = new ToolStripMenuItem();
			this.downloadToolStripMenuItem = new ToolStripMenuItem();
			this.downloadOriginalToolStripMenuItem = new ToolStripMenuItem();
			this.editDetailsToolStripMenuItem = new ToolStripMenuItem();
			this.reloadToolStripMenuItem = new ToolStripMenuItem();
			this.actionsContextMenu = new ContextMenuStrip(this.components);
			this.selectAllToolStripMenuItem = new ToolStripMenuItem();
			this.selectNoneToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.saveToolStripMenuItem = new ToolStripMenuItem();
			this.saveAsToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.groupToolStripMenuItem = new ToolStripMenuItem();
			this.backToolStripMenuItem = new ToolStripMenuItem();
			this.forwardsToolStripMenuItem = new ToolStripMenuItem();
			this.SuspendLayout();
			// 
			// photosHeader
			// 
			this.photosHeader.Dock = DockStyle.Top;
			this.photosHeader.Height = 24;
			this.photosHeader.Name = "photosHeader";
			// 
			// _photoPhotosPanel
			// 
			this._photoPhotosPanel.Dock = DockStyle.Fill;
			this._photoPhotosPanel.ImageSize = new Size(75, 75);
			this._photoPhotosPanel.ShowImageCaption = true;
			this._photoPhotosPanel.SelectionEnabled = true;
			this._photoPhotosPanel.ImageContextMenu = this.imageContextMenu;
			this._photoPhotosPanel.GeneralContextMenu = this.actionsContextMenu;
			this._photoPhotosPanel.Name = "_photoPhotosPanel";
			this._photoPhotosPanel.ImageMouseClick += new ImagesFlowPanel.ImageMouseHandler(this.photoPhotosPanel_LeftClick);
			this._photoPhotosPanel.ImageMouseDoubleClick += new ImagesFlowPanel.ImageMouseHandler(this.photoPhotosPanel_DoubleClick);
			this._photoPhotosPanel.ImageContextShowing += new ImagesFlowPanel.ImageContextMenuShowHandler(this.imageContextMenu_Opening);
			this._photoPhotosPanel.GeneralContextShowing += new ImagesFlowPanel.GeneralContextMenuShowingHandler(this.FlickrPanel_ContextMenuOpening);
			this._photoPhotosPanel.SelectionChanged += new EventHandler(this.OnSelectionChanged);
			this._photoPhotosPanel.KeyDown += new KeyEventHandler(this.photoPhotosPanel_KeyDown);
			this._photoPhotosPanel.Paint += new PaintEventHandler(this.PaintReplacementText);
			// 
			// imagesPanel / emptyPanel
			// 
			this.imagesPanel.Controls.Add(this._photoPhotosPanel);
			this.imagesPanel.Name = "imagesPanel";
			this.imagesPanel.Text = "Photos";
			this.emptyLabel.Dock = DockStyle.Fill;
			this.emptyLabel.TextAlign = ContentAlignment.MiddleCenter;
			this.emptyLabel.Text = "No photos found.";
			this.emptyPanel.Controls.Add(this.emptyLabel);
			this.emptyPanel.Name = "emptyPanel";
			// 
			// panelsHost
			// 
			this.panelsHost.Dock = DockStyle.Fill;
			this.panelsHost.HostedPanels.Add(this.imagesPanel);
			this.panelsHost.HostedPanels.Add(this.emptyPanel);
			this.panelsHost.SelectedPanel = this.imagesPanel;
			this.panelsHost.Name = "panelsHost";
			// 
			// page buttons
			// 
			this._firstPage.Text = "|<";
			this._firstPage.SetBounds(2, 2, 28, 22);
			this._firstPage.Click += new EventHandler(this.ShowFirstPage);
			this._previousPage.Text = "<";
			this._previousPage.SetBounds(32, 2, 28, 22);
			this._previousPage.Click += new EventHandler(this.ShowPreviousPage);
			this._pageDetails.SetBounds(62, 2, 110, 22);
			this._pageDetails.TextAlign = ContentAlignment.MiddleCenter;
			this._pageDetails.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._pageDetails.Click += new EventHandler(this.EnableManualEntry);
			this._pageSetter.SetBounds(62, 2, 70, 22);
			this._pageSetter.Minimum = 0;
			this._pageSetter.Visible = false;
			this._pageSetter.ValueChanged += new EventHandler(this.ChangePage);
			this._pageSetter.Leave += new EventHandler(this.HideManualEntry);
			this._pageSetter.KeyDown += new KeyEventHandler(this.PageSetter_KeyDown);
			this._nextPage.Text = ">";
			this._nextPage.SetBounds(174, 2, 28, 22);
			this._nextPage.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._nextPage.Click += new EventHandler(this.ShowNextPage);
			this._lastPage.Text = ">|";
			this._lastPage.SetBounds(204, 2, 28, 22);
			this._lastPage.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._lastPage.Click += new EventHandler(this.ShowLastPage);
			this.pagePhotosPanel.Dock = DockStyle.Bottom;
			this.pagePhotosPanel.Height = 26;
			this.pagePhotosPanel.Width = 234;
			this.pagePhotosPanel.Visible = false;
			this.pagePhotosPanel.Controls.AddRange(new Control[] { this._firstPage, this._previousPage, this._pageSetter, this._pageDetails, this._nextPage, this._lastPage });
			this.pagePhotosPanel.Layout += new LayoutEventHandler(this.PagePhotosPanel_Layout);
			// 
			// _cancelSearch, history and progress (in the header)
			// 
			this._cancelSearch.Dock = DockStyle.Right;
			this._cancelSearch.Width = 70;
			this._cancelSearch.Click += new EventHandler(this.RefreshButtonHandler);
			this.travelForwardButton.Dock = DockStyle.Right;
			this.travelForwardButton.Width = 24;
			this.travelForwardButton.Text = ">";
			this.travelForwardButton.Click += new EventHandler(this.TravelForwardButton_Click);
			this.travelBackButton.Dock = DockStyle.Right;
			this.travelBackButton.Width = 24;
			this.travelBackButton.Text = "<";
			this.travelBackButton.Click += new EventHandler(this.TravelBackButton_Click);
			this.progressBar1.Dock = DockStyle.Right;
			this.progressBar1.Width = 80;
			this.progressBar1.Visible = false;
			this.progressBar1.ValueFormat = "{0}%";
			this.photosHeader.Controls.AddRange(new Control[] { this.progressBar1, this.travelBackButton, this.travelForwardButton, this._cancelSearch });
			// 
			// imageContextMenu
			// 
			this.viewToolStripMenuItem.Text = "&View";
			this.viewToolStripMenuItem.Click += delegate { this.DownloadSelectedImage(); };
			this.downloadToolStripMenuItem.Text = "&Download";
			this.downloadToolStripMenuItem.Click += new EventHandler(this.downloadToolStripMenuItem_Click);
			this.downloadOriginalToolStripMenuItem.Text = "Download &Original";
			this.downloadOriginalToolStripMenuItem.Click += new EventHandler(this.downloadOriginalToolStripMenuItem_Click);
			this.editDetailsToolStripMenuItem.Text = "De&lete";
			this.editDetailsToolStripMenuItem.Click += new EventHandler(this.deleteToolStripMenuItem_Click);
			this.reloadToolStripMenuItem.Text = "&Reload";
			this.reloadToolStripMenuItem.Click += new EventHandler(this.reloadToolStripMenuItem_Click);
			this.imageContextMenu.Items.AddRange(new ToolStripItem[] { this.viewToolStripMenuItem, this.downloadToolStripMenuItem, this.downloadOriginalToolStripMenuItem, this.editDetailsToolStripMenuItem, this.reloadToolStripMenuItem });
			// 
			// actionsContextMenu
			// 
			this.selectAllToolStripMenuItem.Text = "Select &All";
			this.selectAllToolStripMenuItem.Click += new EventHandler(this.tsmAll_Click);
			this.selectNoneToolStripMenuItem.Text = "Select &None";
			this.selectNoneToolStripMenuItem.Click += new EventHandler(this.tsmSelectNone_Click);
			this.saveToolStripMenuItem.Text = "&Save Selected";
			this.saveToolStripMenuItem.Click += new EventHandler(this.QuickSaveHandler);
			this.saveAsToolStripMenuItem.Text = "Save Selected &To...";
			this.saveAsToolStripMenuItem.Click += new EventHandler(this.SelectTargetLocationHandler);
			this.groupToolStripMenuItem.Text = "&Group";
			this.groupToolStripMenuItem.Enabled = false;
			this.backToolStripMenuItem.Text = "&Back";
			this.backToolStripMenuItem.Click += new EventHandler(this.tsmCmdTravelBack_Click);
			this.forwardsToolStripMenuItem.Text = "&Forward";
			this.forwardsToolStripMenuItem.Click += new EventHandler(this.tsmCmdTravelForward_Click);
			this.actionsContextMenu.Items.AddRange(new ToolStripItem[] { this.selectAllToolStripMenuItem, this.selectNoneToolStripMenuItem, this.toolStripSeparator1, this.saveToolStripMenuItem, this.saveAsToolStripMenuItem, this.toolStripSeparator2, this.groupToolStripMenuItem, this.backToolStripMenuItem, this.forwardsToolStripMenuItem });
			// 
			// PhotoBrowser2
			// 
			this.Controls.Add(this.panelsHost);
			this.Controls.Add(this.pagePhotosPanel);
			this.Controls.Add(this.photosHeader);
			this.Name = "PhotoBrowser2";
			this.Size = new Size(400, 300);
			this.SetCancelButton(true);
			this.ResumeLayout(false);
		}
	}
}
