/*
 * A Windows Forms control that pages through photo results from a caller-supplied GetPhotosHandler
 * and shows them as thumbnails. LoadPhotos and ShowPhotos store the handler and its parameters,
 * push a PhotoRequest onto a history list used by back and forward, and then start loading.
 * RequestPage queues FetchPage on the ThreadQueueManager. FetchPage calls the handler for the
 * current page, updates the pager fields and queues one FetchThumbnail job per photo ID, and each
 * job fetches details and a bitmap before calling AddImage. Queue completion and abort events are
 * marshalled back to the UI thread, where they restore the cancel button, the cursor and the
 * progress bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZalbeTia;

using Dranefen.FlickrServices;

using Dranefen.General.Threading;

using Dranefen.Flickr;

using PhotoRequests;

namespace PhotoBrowser3
{
	[ToolboxItem(false)]
	internal sealed partial class PhotoBrowser2 : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// One-based position of the shown history entry, which is
		/// _backTracker[_currentTrackerPosition - 1]; 0 means the history is empty, as after
		/// ResetPhotos.
		/// </summary>
		private int _currentTrackerPosition;

		private FlickrConnector _connector;

		/// <summary>
		/// Handler and parameters of the current request, reused by RequestPage and
		/// ReloadCurrentPage.
		/// </summary>
		private GetPhotosHandler _delegate;
		private Object[] _setParameters;

		/// <summary>
		/// Set from the fetched page's ID count; FetchPage and ResetPhotos reset _photoIndex to 0.
		/// </summary>
		private long _totalPhotoCount;
		private long _photoIndex;

		private bool _hasPhotos;
		/// <summary>
		/// While true, ChangePage returns at once, so values written into _pageSetter by code do
		/// not trigger a reload.
		/// </summary>
		private bool _settingPage;

		/// <summary>
		/// ResetPhotos disposes this timer when it is non-null.
		/// </summary>
		private System.Threading.Timer _statusTimer;

		/// <summary>
		/// Drives the visibility of the back and forward controls through ConfigureMenu.
		/// </summary>
		private bool _customFeatureVisible;
		/// <summary>
		/// Set in imageContextMenu_Opening and checked by DownloadOriginal, so permissions are
		/// judged against the selection at the time the menu opened.
		/// </summary>
		private bool _canDownloadOriginal;
		private bool _canEdit;

		private System.ComponentModel.IContainer components;
		private ZalbeTia.ProgressBar progressBar1;
		private System.Windows.Forms.Label _pageDetails;
		private System.Windows.Forms.Panel pagePhotosPanel;
		private ImagesFlowPanel _photoPhotosPanel;
		private NumericUpDown _pageSetter;
		private PanelsHost panelsHost;
		private HostedPanel imagesPanel;
		private HostedPanel emptyPanel;
		private System.Windows.Forms.Label emptyLabel;
		private Header photosHeader;
		private ContextMenuStrip imageContextMenu;
		private ToolStripMenuItem viewToolStripMenuItem;
		private ToolStripMenuItem downloadOriginalToolStripMenuItem;
		private ToolStripMenuItem downloadToolStripMenuItem;
		private ToolStripMenuItem editDetailsToolStripMenuItem;
		private ContextMenuStrip actionsContextMenu;
		private ToolStripMenuItem selectAllToolStripMenuItem;
		private ToolStripMenuItem selectNoneToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem saveToolStripMenuItem;
		private ToolStripMenuItem saveAsToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem groupToolStripMenuItem;
		private ToolStripMenuItem backToolStripMenuItem;
		private ToolStripMenuItem forwardsToolStripMenuItem;
		private IconButton _nextPage;
		private IconButton _lastPage;
		private IconButton _firstPage;
		private IconButton _previousPage;
		private IconButton _cancelSearch;
		private ZalbeTia.Components.ToolTip toolTip;
		private IconButton travelBackButton;
		private IconButton travelForwardButton;
		private ToolStripMenuItem reloadToolStripMenuItem;

		/// <summary>
		/// History of requests; LoadPhotos drops entries past the current position before
		/// appending, so a new load after stepping back discards the forward entries.
		/// </summary>
		private List<PhotoRequest> _backTracker = new List<PhotoRequest>();

		/// <summary>
		/// Runs page and thumbnail fetches off the UI thread.
		/// </summary>
		private ThreadQueueManager _queueManager = new ThreadQueueManager(3, 250);

		/// <summary>
		/// Request stamp: RequestPage captures it and FetchPage drops results whose captured value
		/// no longer matches, for example after ResetPhotos sets a new time.
		/// </summary>
		private DateTime _requestTime = DateTime.MinValue;

		/// <summary>
		/// Starts from configuration; SetPhotosPerPage clamps later values to 1..100.
		/// </summary>
		private long _photosPerPage = FlickrPanel.Configuration.PhotosPerPage;
		/// <summary>
		/// Page number and page count, one-based; FetchPage overwrites both from the returned page,
		/// or sets both to 0 when no photos come back.
		/// </summary>
		private long _photoPage = 1;
		private long _pageCount = 1;

		private string _emptyMessage = String.Empty;
		private string _targetLocation = String.Empty;

		/// <summary>
		/// InitializeComponent must run first, because ConfigureMenu touches designer-created menu
		/// items and buttons.
		/// </summary>
		public PhotoBrowser2(FlickrConnector connector)
		{
			this.InitializeComponent();

			_connector = connector;
			this.AttachQueueEvents();
			ConfigureMenu();
		}

		/// <summary>
		/// Same sequence as the other constructor, except that the connector is built from
		/// configuration.
		/// </summary>
		public PhotoBrowser2()
		{
			this.InitializeComponent();

			_connector = FlickrPanel.Configuration.GenerateConnector();
			this.AttachQueueEvents();
			ConfigureMenu();
		}

		protected override void Dispose(bool e)
		{
			// Aborts queued work in Aggresive mode before the designer components are disposed, so
			// fetch jobs stop before the controls they update go away.
			if (e)
			{
				// abort any threads
				if (_queueManager != null)
					_queueManager.Abort(AbortMethods.Aggresive, false);
			}
			if (e)
			{
				// dispose of the components collection
				if (components != null)
					components.Dispose();
			}
			base.Dispose(e);
		}

		public event EventHandler<PhotoMouseArgs> PhotoClicked;

		public event EventHandler<PhotoMouseArgs> PhotoDoubleClicked;

		public event EventHandler<PhotoDownloadEventArgs> DownloadRequested;

		public event EventHandler<PhotoDownloadEventArgs> SelectedDownloadRequested;

		public event EventHandler<PhotoDownloadEventArgs> DownloadBatchRequested;

		public event EventHandler SelectionChanged;

		public event EventHandler PageChanged;

		public event EventHandler LoadingStarted;

		public event EventHandler LoadingFinished;

		/// <summary>
		/// Each event raiser fires only when there are subscribers and passes the original sender
		/// through, so click events report the inner images panel as the sender.
		/// </summary>
		private void OnPhotoClicked(object sender, PhotoMouseArgs e)
		{
			if (PhotoClicked != null)
				PhotoClicked(sender, e);
		}

		private void OnPhotoDoubleClicked(object sender, PhotoMouseArgs e)
		{
			if (PhotoDoubleClicked != null)
				PhotoDoubleClicked(sender, e);
		}

		private void OnSelectedDownloadRequested(object sender, PhotoDownloadEventArgs e)
		{
			if (SelectedDownloadRequested != null)
				SelectedDownloadRequested(sender, e);
		}

		private void OnDownloadRequested(object sender, PhotoDownloadEventArgs e)
		{
			if (DownloadRequested != null)
				DownloadRequested(sender, e);
		}

		private void OnDownloadBatchRequested(object sender, PhotoDownloadEventArgs e)
		{
			if (DownloadBatchRequested != null)
				DownloadBatchRequested(sender, e);
		}

		private void ConfigureMenu()
		{
			// The chained assignment gives all four back and forward controls the same visibility.
			forwardsToolStripMenuItem.Visible =
			backToolStripMenuItem.Visible =
			travelForwardButton.Visible =
			travelBackButton.Visible = _customFeatureVisible;
		}

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			if (SelectionChanged != null)
				SelectionChanged(sender, e);
		}

		private void OnPageChanged(object sender, EventArgs e)
		{
			if (PageChanged != null)
				PageChanged(sender, e);
		}

		private void OnLoadingFinished(object sender, EventArgs e)
		{
			if (LoadingFinished != null)
				LoadingFinished(sender, e);
		}

		/// <summary>
		/// Subscribed in AttachQueueEvents so exceptions from queued jobs arrive here; the handler
		/// takes no action.
		/// </summary>
		private void ThreadManager_ThreadThrewException(object sender, QueuedThreadExceptionEventArgs e)
		{
		}

		private void ThreadManager_AllThreadsAborted(object sender, EventArgs e)
		{
			// Raised on a queue thread, so the handler re-posts itself asynchronously to the UI
			// thread with the same sender and args.
			if (this.InvokeRequired)
			{
				// pass through the thread back to the form that contains this object
				EventHandler handler = new EventHandler(ThreadManager_AllThreadsAborted);
				object[] parameters = new object[2];
				parameters[0] = sender;
				parameters[1] = e;

				this.BeginInvoke(handler, parameters);
				return;
			}

			this.SetToolTip(_cancelSearch, TextCodec.DecodeBase64Unicode("UgBlAGYAcgBlAHMAaAAgAEMAdQByAHIAZQBuAHQAIABSAGUAcwB1AGwAdABzACAAUABhAGcAZQA="));

			// The loading state is reset only when no queue threads are still running, but
			// LoadingFinished is raised either way.
			if (!this.IsDisposed && !_queueManager.IsThreadsRunning)
			{
				this.ResetLoadingState();
			}

			this.OnLoadingFinished(this, EventArgs.Empty);
		}

		private void ThreadManager_AllThreadsCompleted(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				// pass through the thread back to the form that contains this object
				EventHandler handler = new EventHandler(ThreadManager_AllThreadsCompleted);
				object[] parameters = new object[2];
				parameters[0] = sender;
				parameters[1] = e;

				this.BeginInvoke(handler, parameters);
				return;
			}

			// Acts only once the control is alive and the queue is idle, so thumbnail jobs still
			// running keep the loading state on.
			if (this.IsDisposed || _queueManager.IsThreadsRunning)
				return;

			this.ResetLoadingState();

			this.SetToolTip(_cancelSearch, TextCodec.DecodeBase64Unicode("UgBlAGYAcgBlAHMAaAAgAEMAdQByAHIAZQBuAHQAIABSAGUAcwB1AGwAdABzACAAUABhAGcAZQA="));

			// Shows the images panel if any thumbnail arrived, otherwise the empty panel.
			if (_photoPhotosPanel.Images.Count > 0)
				panelsHost.SelectedPanel = imagesPanel;
			else
				panelsHost.SelectedPanel = emptyPanel;

			this.OnLoadingFinished(this, EventArgs.Empty);
		}

		private void SetToolTip(Control control, string text)
		{
			// Any exception from the tooltip component is swallowed, so a tooltip failure cannot
			// break the queue event handlers.
			try
			{
				toolTip.SetToolTipText(control, text);
			}
			catch
			{
			}
		}

		public void LoadPhotos(GetPhotosHandler handler, Boolean clearTracker, params Object[] parameters)
		{
			// With clearTracker false, the current _photoPage is kept, which is how page changes
			// through ReloadCurrentPage load the new page.
			if (clearTracker)
			{
				_photoPage = 1;
			}

			_delegate = handler;
			_setParameters = parameters;

			// Truncates history to the current position, then appends. Example: with Count 3 and
			// position 1 after two back steps, the entries at index 2 and 1 are removed, the new
			// entry is added (Count 2), and position becomes 2, so back is enabled and forward is
			// disabled.
			if (_backTracker.Count > 0)
			{
				while (_backTracker.Count > _currentTrackerPosition)
				{
					_backTracker.RemoveAt(_backTracker.Count - 1);
				}
			}

			// Captures the current header text, page and page size so StepPrevious and StepNext
			// can restore them later.
			_backTracker.Add(new PhotoRequest(handler, this.GetHeaderText(),
				_photoPage, this._photosPerPage, parameters));

			_currentTrackerPosition++;

			this.PopulateNavigationState();
			this.StartLoading();
		}

		public void ShowPhotos(GetPhotosHandler handler, params object[] parameters)
		{
			this.LoadPhotos(handler, false, parameters);
		}

		/// <summary>
		/// Like LoadPhotos but leaves the history untouched; used when stepping through existing
		/// entries.
		/// </summary>
		private void RefreshPanel(GetPhotosHandler handler, object[] parameters)
		{
			_delegate = handler;
			_setParameters = parameters;

			this.PopulateNavigationState();

			this.StartLoading();
		}

		private void PopulateNavigationState()
		{
			// Back needs an earlier entry (position > 1); forward needs a later one (position <
			// Count).
			this.travelBackButton.Enabled = _currentTrackerPosition > 1;
			this.backToolStripMenuItem.Enabled = _currentTrackerPosition > 1;

			this.forwardsToolStripMenuItem.Enabled =
				(this.travelForwardButton.Enabled =
				_currentTrackerPosition < _backTracker.Count);
		}

		private void RequestPage(object state)
		{
			// The array order [0] handler, [1] request stamp, [2] handler parameters is what
			// FetchPage reads. Capturing _requestTime now lets FetchPage spot a reset that happens
			// in the meantime.
			object[] parameters = new object[3];
			parameters[0] = _delegate;
			parameters[1] = _requestTime;
			parameters[2] = _setParameters;

			_queueManager.EnqueueThread(new QueuedThreadStart(this.FetchPage),
				System.Threading.ThreadPriority.Normal, parameters);
		}

		private void FetchPage(QueuedThreadState state)
		{
			GetPhotosHandler handler = (GetPhotosHandler)state.Parameters[0];
			DateTime requestTime = (DateTime)state.Parameters[1];

			// Reads _photoPage and _photosPerPage when the job runs, not when it was queued.
			IPhotosPage page = handler(_photoPage, _photosPerPage, (object[])state.Parameters[2]);

			// Results are discarded if the stamp changed or the job was aborted, so the fields and
			// the pager stay untouched.
			if (requestTime != _requestTime || state.Abort)
			{
				return;
			}

			if (page != null && page.PhotoIDCollection != null)
			{
				_hasPhotos = true;

				// The pager takes its page and page count from the returned page, viewed as
				// IPageDetails, rather than from the requested values.
				_photoPage = ((IPageDetails)page).Page;
				_pageCount = ((IPageDetails)page).Pages;

				_totalPhotoCount = page.PhotoIDCollection.Length;
				_photoIndex = 0;

				// Queues one thumbnail job per ID, each carrying the same stamp; once an abort is
				// seen, no further jobs are queued.
				for (int index = 0; index < page.PhotoIDCollection.Length; index++)
				{
					if (state.Abort)
						break;

					this._queueManager.EnqueueThread(
						new QueuedThreadStart(this.FetchThumbnail),
						page.PhotoIDCollection[index].ID, requestTime);
				}
			}
			else
			{
				// With page and count both 0, SetStatus disables all four pager buttons and
				// ShowControls hides the pager panel.
				_photoPage = _pageCount = 0;
			}

			this.ShowControls();
		}

		/// <summary>
		/// Abort is checked before each step, so an abort stops the job before the next network
		/// call or before AddImage. Parameters are [0] photo ID and [1] request stamp.
		/// </summary>
		private void FetchThumbnail(QueuedThreadState state)
		{
			FullPhotoDetails photoDetails = null;
			Bitmap bitmap = null;

			if (state.Abort == false)
				photoDetails = _connector.Photos_GetInfo((string)state.Parameters[0]);

			if (state.Abort == false)
			{
				// Builds the source URL from the photo's farm, server, ID and secret, then
				// downloads the bitmap through the connector.
				bitmap = FlickrPhotoDownloader.DownloadPhoto(_connector,
					photoDetails.ID, FlickrConnector.GetPhotoSourceUrl(photoDetails.Farm,
					photoDetails.Server, photoDetails.ID, photoDetails.Secret,
					String.Empty, TextCodec.DecodeBase64Unicode("cwA=")));
			}

			if (state.Abort == false)
				this.AddImage(bitmap, photoDetails, (DateTime)state.Parameters[1]);
		}

		private void BeginLoading()
		{
			if (this.InvokeRequired)
			{
				// Uses a synchronous Invoke, so the calling thread waits until the UI is in
				// loading state.
				this.Invoke(new MethodInvoker(BeginLoading), null);
				return;
			}

			if (LoadingStarted != null)
				LoadingStarted(this, EventArgs.Empty);
			this.Cursor = Cursors.AppStarting;
			this.SetCancelButton(false);
			_cancelSearch.Enabled = true;

			panelsHost.SelectedPanel = imagesPanel;

			_photoPhotosPanel.Images.Clear();

			// Stays false until FetchPage finds a photo ID list.
			_hasPhotos = false;

			_pageDetails.Text = String.Format(TextCodec.DecodeBase64Unicode("TABvAGEAZABpAG4AZwAgAHAAYQBnAGUAIAB7ADAAfQAuAC4ALgA="), _photoPage);

			this.progressBar1.Value = 0;
			progressBar1.Visible = false;
		}

		private void ShowControls()
		{
			// Runs on the UI thread. The pager panel is shown only for more than one page, and the
			// progress bar becomes visible.
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(ShowControls), null);
				return;
			}

			this.SetStatus();
			pagePhotosPanel.Visible = _pageCount > 1;
			progressBar1.Visible = true;
		}

		private void ResetLoadingState()
		{
			// Puts the button back into reload mode; called from the queue event handlers once
			// they are on the UI thread.
			this.SetCancelButton(true);
			_cancelSearch.Enabled = true;

			progressBar1.Value = 0;
			progressBar1.Visible = false;

			this.Cursor = Cursors.Default;
		}

		private void AbortLoading()
		{
			// Uses the AbortWaitingThreads mode, unlike the Aggresive mode used in Dispose.
			this._queueManager.Abort(AbortMethods.AbortWaitingThreads, false);
		}

		private void ReloadCurrentPage()
		{
			// Goes through ShowPhotos, so every page change also adds a history entry holding the
			// new page number.
			this.ShowPhotos(_delegate, _setParameters);
		}

		private void AttachQueueEvents()
		{
			_queueManager.AllThreadsCompleted += new EventHandler(ThreadManager_AllThreadsCompleted);
			_queueManager.AllThreadsAborted += new EventHandler(ThreadManager_AllThreadsAborted);
			_queueManager.ThreadThrewException += new QueuedThreadExceptionHandler(ThreadManager_ThreadThrewException);
		}

		private void RefreshButtonHandler(object sender, EventArgs e)
		{
			// A tag of "Restart" means the button is in reload mode: it switches to stop mode,
			// disables the button and starts loading. Any other tag means stop mode, so
			// RestartLoading aborts the current load.
			if ((string)_cancelSearch.Tag == "Restart")
			{
				this.SetCancelButton(false);
				_cancelSearch.Enabled = false;
				this.StartLoading();
			}
			else
			{
				this.RestartLoading();
			}
		}

		public void RestartLoading()
		{
			// Switches the button to reload mode and keeps it disabled while the abort call runs.
			this.SetCancelButton(true);
			_cancelSearch.Enabled = false;
			this.AbortLoading();
			_cancelSearch.Enabled = true;
		}

		private void SetCancelButton(bool restart)
		{
			if (restart)
			{
				// The "Restart" tag set here is the value RefreshButtonHandler tests; the other
				// branch sets stop mode.
				_cancelSearch.Text = TextCodec.DecodeBase64Unicode("JgBSAGUAbABvAGEAZAA=");
				_cancelSearch.Image = Dranefen.Flickr.Properties.Resources.ResourceBitmap31();
				_cancelSearch.Tag = "Restart";
			}
			else
			{
				_cancelSearch.Text = TextCodec.DecodeBase64Unicode("JgBTAHQAbwBwAA==");
				_cancelSearch.Image = Dranefen.Flickr.Properties.Resources.ResourceBitmap38();
				_cancelSearch.Tag = TextCodec.DecodeBase64Unicode("UwB0AG8AcAA=");
			}
		}

		public String GetHeaderText()
		{
			return photosHeader.Text;
		}

		public void SetHeaderText(String value)
		{
			photosHeader.Text = value;
		}

		public Boolean GetHasPhotos()
		{
			return _hasPhotos;
		}

		public Boolean GetAllowDragDrop()
		{
			return _photoPhotosPanel.AllowDragDrop;
		}

		public void SetAllowDragDrop(Boolean value)
		{
			_photoPhotosPanel.AllowDragDrop = value;
		}

		public Boolean GetSelectionEnabled()
		{
			return _photoPhotosPanel.SelectionEnabled;
		}

		public void SetSelectionEnabled(Boolean value)
		{
			_photoPhotosPanel.SelectionEnabled = value;
		}

		public Size GetImageSize()
		{
			return this._photoPhotosPanel.ImageSize;
		}

		public void SetImageSize(Size value)
		{
			this._photoPhotosPanel.ImageSize = value;
		}

		public Boolean GetShowImageCaption()
		{
			return this._photoPhotosPanel.ShowImageCaption;
		}

		public void SetShowImageCaption(Boolean value)
		{
			this._photoPhotosPanel.ShowImageCaption = value;
		}

		public int GetHorizontalSpacing()
		{
			return this._photoPhotosPanel.HorizontalSpacing;
		}

		public void SetHorizontalSpacing(int value)
		{
			this._photoPhotosPanel.HorizontalSpacing = value;
		}

		public int GetVerticalSpacing()
		{
			return this._photoPhotosPanel.VerticalSpacing;
		}

		public void SetVerticalSpacing(int value)
		{
			this._photoPhotosPanel.VerticalSpacing = value;
		}

		public long GetPhotosPerPage()
		{
			return _photosPerPage;
		}

		public void SetPhotosPerPage(long value)
		{
			// Clamps to 1..100: 0 becomes 1, 250 becomes 100, and 50 stays 50.
			_photosPerPage = Math.Min(Math.Max(1L, value), 100L);
		}

		public ToolStripDropDown GetDropDown()
		{
			return this.groupToolStripMenuItem.DropDown;
		}

		public void SetDropDown(ToolStripDropDown value)
		{
			this.groupToolStripMenuItem.DropDown = value;
			// A null drop-down disables the group menu item.
			this.groupToolStripMenuItem.Enabled = value != null;
		}

		public FullPhotoDetails[] GetSelectedPhotos()
		{
			// Returns photos in selection order; an entry is null where an image's Tag is not a
			// FullPhotoDetails.
			FullPhotoDetails[] theValues = new FullPhotoDetails[
				this._photoPhotosPanel.Selection.Count];

			for (int index = 0; index < this._photoPhotosPanel.Selection.Count; index++)
			{
				theValues[index]
					= this._photoPhotosPanel.Selection[index].Tag as FullPhotoDetails;
			}

			return theValues;
		}

		[DefaultValue(false)]
		public bool ShowActions
		{
			get { return _customFeatureVisible; }
			set
			{
				_customFeatureVisible = value;
				this.ConfigureMenu();
			}
		}

		[DefaultValue("")]
		public string Caption
		{
			get { return _emptyMessage; }
			set
			{
				_emptyMessage = value;
				_photoPhotosPanel.Invalidate();
			}
		}

		[Browsable(false)]
		public Int32 ImageCount
		{
			get { return _photoPhotosPanel.Images.Count; }
		}

		public long GetTotalPages()
		{
			return _pageCount;
		}

		public void SetTotalPages(long value)
		{
			_pageCount = value;
			this.SetStatus();
		}

		public long GetPageNumber()
		{
			return _photoPage;
		}

		public void SetPageNumber(long value)
		{
			_photoPage = value;
			this.SetStatus();
		}

		#region form events

		private void ShowFirstPage(object sender, EventArgs e)
		{
			// The first, previous, next and last handlers all set _photoPage, refresh the pager
			// and reload. SetStatus enables previous only for page > 1 and next only for page <
			// count, so clicks keep the page within 1.._pageCount.
			_photoPage = 1;
			this.SetStatus();
			this.ReloadCurrentPage();
		}

		private void ShowPreviousPage(object sender, EventArgs e)
		{
			_photoPage--;
			this.SetStatus();
			this.ReloadCurrentPage();
		}

		private void ShowNextPage(object sender, EventArgs e)
		{
			_photoPage++;
			this.SetStatus();
			this.ReloadCurrentPage();
		}

		private void ShowLastPage(object sender, EventArgs e)
		{
			_photoPage = _pageCount;
			this.SetStatus();
			this.ReloadCurrentPage();
		}

		private void ChangePage(object sender, EventArgs e)
		{
			// The guard also blocks re-entry while ChangePage itself reloads. The decimal Value is
			// cast to int.
			if (_settingPage)
				return;

			_settingPage = true;
			_photoPage = (int)_pageSetter.Value;
			this.ReloadCurrentPage();
			_settingPage = false;
		}

		private void HideManualEntry(object sender, EventArgs e)
		{
			_pageSetter.Visible = false;
			_pageDetails.Visible = true;
		}

		private void EnableManualEntry(object sender, EventArgs e)
		{
			_pageSetter.Visible = true;
			_pageDetails.Visible = false;
		}

		private void PagePhotosPanel_Layout(object sender, LayoutEventArgs e)
		{
			// Centers the page editor; for example, a panel width of 200 and an editor width of 60
			// give Left = 70.
			_pageSetter.Left = (pagePhotosPanel.Width - _pageSetter.Width) / 2;
		}

		private void PageSetter_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape or Return only closes the editor; the page change itself is handled by
			// ChangePage.
			if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return)
			{
				_pageSetter.Visible = false;
				_pageDetails.Visible = true;
			}
		}

		public void SetStatus()
		{
			// Off the UI thread, the update is posted asynchronously and the caller does not wait.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(SetStatus), null);
				return;
			}

			// Example: page 2 of 5 enables all four buttons, page 5 of 5 enables only first and
			// previous, and page 1 of 1 enables none.
			_firstPage.Enabled = _pageCount > 1 && _photoPage > 1;
			_previousPage.Enabled = _photoPage > 1;
			_lastPage.Enabled = _photoPage < _pageCount;
			_nextPage.Enabled = _pageCount > 1 && _photoPage < _pageCount;

			_pageDetails.Text = String.Format(TextCodec.DecodeBase64Unicode("UABhAGcAZQAgAHsAMAB9ACAAbwBmACAAewAxAH0A"), _photoPage, _pageCount);

			// Maximum is set before Value because NumericUpDown throws when Value lies outside its
			// range; the _settingPage flag stops these writes from reloading.
			_settingPage = true;
			_pageSetter.Visible = false;
			_pageDetails.Visible = true;

			_pageSetter.Maximum = _pageCount;
			_pageSetter.Value = _photoPage;
			_settingPage = false;
		}

		#endregion

		#region standard events

		private void photoPhotosPanel_LeftClick(object sender, ImageMouseEventArgs e)
		{
			this.OnPhotoClicked(sender, new PhotoMouseArgs(
				e.Image.Tag as FullPhotoDetails, e.MouseEventArgs));
		}

		private void photoPhotosPanel_DoubleClick(object sender, ImageMouseEventArgs e)
		{
			this.OnPhotoDoubleClicked(sender, new PhotoMouseArgs(
				e.Image.Tag as FullPhotoDetails, e.MouseEventArgs));
		}

		private void photoPhotosPanel_KeyDown(object sender, KeyEventArgs e)
		{
			// Only unmodified keys and Ctrl alone are handled. F5 calls StopLoading, which starts
			// a new load. Ctrl+E goes through DownloadOriginal, so it only takes effect when the
			// context menu allowed it. Ctrl+B and Ctrl+C do nothing.
			System.Windows.Forms.Keys keys = e.Modifiers;
			switch (keys)
			{
				case Keys.None:
					switch (e.KeyCode)
					{
						case Keys.Return:
							this.DownloadSelectedImage();
							break;
						case Keys.Delete:
							this.DeleteSelected();
							break;
						case Keys.F5:
							this.StopLoading();
							break;
					}
					break;
				case Keys.Control:
					switch (e.KeyCode)
					{
						case Keys.A:
							this._photoPhotosPanel.SelectAll();
							break;
						case Keys.E:
							this.DownloadOriginal();
							break;
						case Keys.D:
							this._photoPhotosPanel.Selection.Clear();
							break;
						case Keys.B:
						case Keys.C:
							break;
					}
					break;
			}
		}

		private void PaintReplacementText(object sender, PaintEventArgs e)
		{
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Center;
			stringFormat.LineAlignment = StringAlignment.Center;

			// Draws the Caption text centered in the panel only while it holds no images.
			if (_photoPhotosPanel.Images.Count == 0)
			{
				String value = _emptyMessage;
				System.Drawing.Brush brush = new SolidBrush(_photoPhotosPanel.ForeColor);
				e.Graphics.DrawString(value, _photoPhotosPanel.Font, brush, _photoPhotosPanel.ClientRectangle, stringFormat);
			}

			stringFormat.Dispose();
		}

		private void tsmAll_Click(object sender, EventArgs e)
		{
			this._photoPhotosPanel.SelectAll();
		}

		private void tsmSelectNone_Click(object sender, EventArgs e)
		{
			this._photoPhotosPanel.Selection.Clear();
		}

		private void reloadToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.StopLoading();
		}

		public void StopLoading()
		{
			// Puts the button in stop mode, disables it and starts a new load.
			this.SetCancelButton(false);
			_cancelSearch.Enabled = false;
			this.StartLoading();
		}

		public void ResetPhotos()
		{
			// A new stamp is set first, so any FetchPage still in flight with the old stamp
			// discards its results.
			_requestTime = DateTime.Now;

			if (_statusTimer != null)
				_statusTimer.Dispose();

			this.AbortLoading();

			_photoPhotosPanel.Images.Clear();
			_pageDetails.Text = TextCodec.DecodeBase64Unicode("UABhAGcAZQAgADAAIABvAGYAIAAwAA==");

			this.SetCancelButton(true);

			// Returns the pager to 1 of 1, clears the request and the history, and hides the back
			// and forward controls.
			_pageCount = 1;
			_photoPage = 1;
			this.SetStatus();

			_photoIndex = 0;
			_setParameters = null;
			_delegate = null;
			this.ShowActions = false;

			_backTracker.Clear();
			_currentTrackerPosition = 0;
		}

		private void downloadOriginalToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.DownloadOriginal();
		}

		private void DownloadOriginal()
		{
			// Acts on the first selected image only. _canDownloadOriginal is true only after the
			// menu last opened with exactly one eligible photo selected.
			if (_canDownloadOriginal && _photoPhotosPanel.Selection.Count > 0)
			{
				var fullPhotoDetail = _photoPhotosPanel.Selection[0].Tag as FullPhotoDetails;
				this.OnDownloadRequested(this, new PhotoDownloadEventArgs(fullPhotoDetail));
			}
		}

		private void downloadToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.DownloadSelectedImage();
		}

		private void DownloadSelectedImage()
		{
			// Raises one SelectedDownloadRequested event per selected photo.
			foreach (var item in _photoPhotosPanel.Selection)
			{
				var fullPhotoDetail = item.Tag as FullPhotoDetails;

				var e = new PhotoDownloadEventArgs(fullPhotoDetail);
				this.OnSelectedDownloadRequested(this, e);
			}
		}

		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.DeleteSelected();
		}

		private void QuickSaveHandler(object sender, EventArgs e)
		{
			FlickrConfiguration config = FlickrPanel.Configuration;

			this.DownloadAll(config.TargetStorageLocation);
		}

		private void DownloadAll(String pathName)
		{
			// Collects the current selection, not every loaded image, and shows the download
			// dialog modally; the dialog is disposed after it closes.
			FullPhotoDetails[] fullPhotoDetails
				= new FullPhotoDetails[this._photoPhotosPanel.Selection.Count];

			for (int index = 0; index < this._photoPhotosPanel.Selection.Count; index++)
			{
				fullPhotoDetails[index]
					= this._photoPhotosPanel.Selection[index].Tag as FullPhotoDetails;
			}

			DownloadPhotosDialog dialog = new DownloadPhotosDialog(_connector, fullPhotoDetails, pathName);
			dialog.StartPosition = FormStartPosition.CenterParent;
			dialog.ShowDialog(this);

			dialog.Dispose();
			dialog = null;
		}

		private void TravelBackButton_Click(object sender, EventArgs e)
		{
			this.StepPrevious();
		}

		private void TravelForwardButton_Click(object sender, EventArgs e)
		{
			this.StepNext();
		}

		private void tsmCmdTravelBack_Click(object sender, EventArgs e)
		{
			this.StepPrevious();
		}

		private void tsmCmdTravelForward_Click(object sender, EventArgs e)
		{
			this.StepNext();
		}

		private void StepPrevious()
		{
			// Moves back one entry: position 3 becomes 2, which reads index 1. It then restores
			// that entry's page, page size and caption and reloads without changing the history.
			// It relies on position > 1, which the back controls enforce.
			this._currentTrackerPosition--;

			PhotoRequest photoParameters = _backTracker[_currentTrackerPosition - 1];

			this._photoPage = photoParameters.GetPage();
			this._photosPerPage = photoParameters.GetPerPage();

			this.SetHeaderText(photoParameters.GetCaption());

			this.RefreshPanel(photoParameters.GetHandler(), photoParameters.GetParameters());
		}

		private void StepNext()
		{
			// Moves forward one entry; it relies on position < Count, which the forward controls
			// enforce.
			this._currentTrackerPosition++;

			PhotoRequest photoParameters = _backTracker[_currentTrackerPosition - 1];

			this._photoPage = photoParameters.GetPage();
			this._photosPerPage = photoParameters.GetPerPage();

			this.SetHeaderText(photoParameters.GetCaption());

			this.RefreshPanel(photoParameters.GetHandler(), photoParameters.GetParameters());
		}

		private void imageContextMenu_Opening(object sender, ImageContextEventArgs e)
		{
			this.OnSelectionChanged(this, EventArgs.Empty);

			// With one photo selected, editing needs the photo to belong to the caller and Write
			// permission or higher. Original download also needs editing allowed and an IsPro
			// value of 1.
			if (this._photoPhotosPanel.Selection.Count == 1)
			{
				FullPhotoDetails fullPhotoDetails = this._photoPhotosPanel.Selection[0].Tag as FullPhotoDetails;
				PhotoOwner owner = fullPhotoDetails.Owner;

				editDetailsToolStripMenuItem.Enabled = _canEdit =
					owner.NSID == this._connector.Caller.ID ?
					this._connector.ApplicationPermissoions >= PermissionLevels.Write : false;

				downloadOriginalToolStripMenuItem.Enabled = _canDownloadOriginal =
					editDetailsToolStripMenuItem.Enabled ? this._connector.AccountDetails.IsPro == 1 : false;

				downloadToolStripMenuItem.Enabled = true;
				return;
			}

			// With several photos selected, editing starts from exact Write permission and is
			// cleared if any photo belongs to someone else. With nothing selected the loop does
			// not run, so the permission check alone decides. Original download is always disabled
			// here.
			_canEdit = this._connector.ApplicationPermissoions == PermissionLevels.Write;
			if (_canEdit)
			{
				foreach (var image in this._photoPhotosPanel.Selection)
				{
					var photoOwner = (image.Tag as FullPhotoDetails).Owner;

					if (photoOwner.NSID != this._connector.Caller.ID
						|| this._connector.ApplicationPermissoions < PermissionLevels.Write)
					{
						_canEdit = false;
						break;
					}
				}
			}

			editDetailsToolStripMenuItem.Enabled = _canEdit;
			downloadOriginalToolStripMenuItem.Enabled = _canDownloadOriginal = false;
			downloadToolStripMenuItem.Enabled = true;
		}

		private void FlickrPanel_ContextMenuOpening(object sender, ContextEventArgs e)
		{
		}

		private void SelectTargetLocationHandler(object sender, EventArgs e)
		{
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			dialog.Description = TextCodec.DecodeBase64Unicode("UwBlAGwAZQBjAHQAIAB0AGgAZQAgAGwAbwBjAGEAdABpAG8AbgAgAHcAaABlAHIAZQAgAHkAbwB1ACAAdwBhAG4AdAAgAHQAbwAgAHMAYQB2AGUAIAB0AGgAZQAgAGQAbwB3AG4AbABvAGEAZABlAGQAIABmAGkAbABlAHMALgA=");
			// The last chosen folder is kept in _targetLocation and preselected the next time; the
			// selection is downloaded only when the dialog returns OK.
			if (!String.IsNullOrEmpty(_targetLocation))
				dialog.SelectedPath = _targetLocation;

			DialogResult result = dialog.ShowDialog(this);
			if (result == DialogResult.OK)
			{
				_targetLocation = dialog.SelectedPath;
				this.DownloadAll(dialog.SelectedPath);
			}
		}

		#endregion
	}
}
