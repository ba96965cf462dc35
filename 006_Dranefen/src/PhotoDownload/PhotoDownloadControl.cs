/*
 * Displays the state of one photo download in a WinForms control with a thumbnail, a status label,
 * a progress bar and one button, and runs the download on a background thread. Connector callbacks
 * and the thread's reports move onto the UI thread through Invoke or BeginInvoke, update the child
 * controls, and are then raised again as this control's public events. StartDownload always stops
 * any earlier thread before it starts a new one. The loadException flag is set when a download
 * stops or fails, and from then on late progress callbacks are ignored. The button's Tag decides
 * whether a click cancels the download or disposes the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Dranefen;
using Dranefen.FlickrServices;
using ZalbeTia;
using Dranefen.Flickr;

namespace PhotoDownload
{
	/// <summary>
	/// Shows the progress of a single photo download.
	/// </summary>
	[ToolboxItem(false)]
	internal sealed partial class PhotoDownloadControl : UserControl
	{
		#region Delegates

		/// <summary>
		/// These delegates let the report methods post themselves back onto the UI thread with
		/// their arguments: none, the exception, or the cursor flag.
		/// </summary>
		private delegate void StoppedCallback();

		private delegate void ErrorCallback(Exception e);

		private delegate void CursorCallback(bool disable);

		#endregion

		#region Downloader events

		#region DownloadFinished event

		public event EventHandler<PhotoDownloadFinishedEventArgs> DownloadFinished;

		private void RaisePhotoDownloadFinished(object sender, PhotoDownloadFinishedEventArgs e)
		{
			// With no subscribers the event is null, so it is skipped rather than throwing
			// NullReferenceException.
			if (DownloadFinished != null) {
				DownloadFinished(sender, e);
			}
		}
		#endregion

		#region TransferProgress event

		public event EventHandler<TransferProgressEventArgs> TransferProgress;

		private void RaiseTransferProgress(object sender, TransferProgressEventArgs e)
		{
			if (TransferProgress != null) {
				TransferProgress(sender, e);
			}
		}
		#endregion

		#region DownloadStopped event

		public event EventHandler<PhotoDownloadEventArgs> DownloadStopped;

		private void RaiseDownloadStopped(object sender, PhotoDownloadEventArgs e)
		{
			if (DownloadStopped != null) {
				DownloadStopped(sender, e);
			}
		}
		#endregion

		#region DownloadFailed event

		public event EventHandler<PhotoDownloadFailedEventArgs> DownloadFailed;

		private void RaisePhotoDownloadFailed(object sender, PhotoDownloadFailedEventArgs e)
		{
			if (DownloadFailed != null) {
				DownloadFailed(sender, e);
			}
		}
		#endregion

		#endregion
		#region Private fields and properties

		/// <summary>
		/// This is null until StartDownload runs, and StopDownload does nothing while it stays
		/// null.
		/// </summary>
		private Thread downloaderThread;
		private FlickrConnector flickr;
		private string photoID;
		private string targetLocation;
		private string photoTitle;
		private Bitmap thumbnail;
		/// <summary>
		/// This is set to true by ReportDownloadStopped and ReportDownloadFailed, and
		/// Flickr_TransferProgress returns early while it is true.
		/// </summary>
		private bool loadException;
		/// <summary>
		/// This stays null when the control is built with the photo-ID constructor.
		/// </summary>
		private FullPhotoDetails photoDetails;
		private FlickrPhotoDownloader currentlyDownloadingPhoto;
		/// <summary>
		/// Holds 0 to 100 and mirrors the progress bar; both the failure and finish paths set it to
		/// 100.
		/// </summary>
		private int progress;

		#endregion
		#region Public fields and properties

		public string PhotoTitle
		{
			get { return photoTitle; }
		}

		public Bitmap Thumbnail
		{
			get { return thumbnail; }
		}

		public string PhotoId
		{
			get { return photoID; }
		}

		public int ProgressPercent
		{
			get { return progress; }
		}

		#endregion

		#region Constructors

		public PhotoDownloadControl(FlickrConnector connector, FullPhotoDetails photoDetails, string targetLocation)
		{
			this.flickr = connector;
			this.photoDetails = photoDetails;
			// photoDetails is dereferenced here, so this constructor requires a non-null value.
			this.photoID = photoDetails.ID;
			this.targetLocation = targetLocation;
			InitializeComponent();
		}

		public PhotoDownloadControl(FlickrConnector connector, string photoID, string targetLocation)
		{
			this.flickr = connector;
			this.photoID = photoID;
			this.targetLocation = targetLocation;
			InitializeComponent();
		}
		#endregion

		#region Thread abortion handling

		private void Flickr_TransferProgress(object sender, TransferProgressEventArgs e)
		{
			if (this.InvokeRequired)
			{
				// Invoke is synchronous, so the calling thread waits until the UI has applied this
				// update.
				this.Invoke(new EventHandler<TransferProgressEventArgs>(Flickr_TransferProgress), sender, e);
				return;
			}

			// if download has been aborted and forms closed, anyway the event can still go on until 
			// thread is actually killed. 
			// Check the download indicator - if it was disabled, thit event should be skipped.
			if (this.loadException)
				return;

			// Callbacks for other photo IDs are ignored.
			if (e.PhotoID == this.photoID)
			{
				// Uses an empty title when this control was built from a bare photo ID.
				string title = (this.photoDetails == null) ? string.Empty : this.photoDetails.Title;
				this.progress = (int)e.ProgressPercents;
				this.progressBar.Value = (int)e.ProgressPercents;
				this.lblStatus.Text = 
					string.Format("Ë³ºñ±× ´ë±Û·Î ´Þ¸¦ ÆÄÀÏÀ» ¸¸µé°í ÀÖ½À´Ï´Ù. {0}",
						title);
				
				// Raised again with this control as the sender, after the bar and the label
				// already show the new value.
				RaiseTransferProgress(this, e);
			}
		}

		private void Flickr_PhotoDownloadStarted(object sender, FlickrPhotoEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler<FlickrPhotoEventArgs>(Flickr_PhotoDownloadStarted), sender, e);
				return;
			}

			// A start for this photo resets the bar to zero and enables the button so the user can
			// cancel.
			if (e.PhotoID == photoID)
			{
				this.progressBar.Value = 0;
				this.lblStatus.Text = TextCodec.DecodeBase64Unicode("UwB0AGEAcgB0AGkAbgBnACAAZABvAHcAbgBsAG8AYQBkAC4ALgAuAA==");

				button.Enabled = true;
			}
		}

		public void StartDownload()
		{
			// Stopping first ensures each control drives at most one downloader thread at a time.
			StopDownload();
			this.downloaderThread = new Thread(new ThreadStart(DownloadPhoto));
			this.downloaderThread.Start();
		}

		public void StopDownload() {
			if (this.downloaderThread != null) {
				// stop photo downloading if available
				if (this.currentlyDownloadingPhoto != null) {
					// The transfer is aborted before the thread itself; Join(3000) waits at most
					// three seconds and returns even if the thread is still running.
					this.currentlyDownloadingPhoto.Abort();
				}
				this.downloaderThread.Abort();
				this.downloaderThread.Join(3000);
			}
		}

		#endregion
		#region ReportDownloadStopped, ReportDownloadFailed

		private void ReportDownloadStopped()
		{
			// This event usually raised from another thread, so process cross-thread calls

			if (this.InvokeRequired)
			{
				// BeginInvoke posts the call without blocking the reporting thread, unlike the
				// synchronous Invoke in the Flickr handlers.
				this.BeginInvoke(new StoppedCallback(ReportDownloadStopped));
				return;
			}

			// The flag is set before the UI changes so that progress callbacks queued afterwards
			// are dropped.
			this.loadException = true;
			
			this.lblStatus.Text = Resources.DownloadAborted;
			this.progressBar.Value = 0;
			this.button.Enabled = false;

			PhotoDownloadEventArgs args = new PhotoDownloadEventArgs(this.photoDetails);
			RaiseDownloadStopped(this, args);
		}

		private void ReportDownloadFailed(Exception e)
		{
			// This event usually raised from another thread, so process cross-thread calls
			if (this.InvokeRequired)
			{
				BeginInvoke(new ErrorCallback(ReportDownloadFailed), e);
				return;
			}

			this.loadException = true;

			this.lblStatus.Text = String.Format(TextCodec.DecodeBase64Unicode("RABvAHcAbgBsAG8AYQBkACAAbwBmACAAIgB7ADAAfQAiACAAZgBhAGkAbABlAGQAIAB3AGkAdABoACAAZQByAHIAbwByADoAIAAiAHsAMQB9ACIA"), this.photoDetails.Title, e.Message);
			// A failure shows full progress and then hides the bar, leaving only the error text
			// visible.
			this.progress = 100;
			this.progressBar.Value = 100;
			this.progressBar.Visible = false;
			// button_Click cancels only when Tag equals Resources.Cancel, so with this new tag the
			// next click goes to the Dispose branch.
			this.button.Tag = TextCodec.DecodeBase64Unicode("QwBsAG8AcwBlAA==");
			this.button.Text = TextCodec.DecodeBase64Unicode("JgBDAGwAbwBzAGUA");

			PhotoDownloadFailedEventArgs e2 = new PhotoDownloadFailedEventArgs(this.photoDetails, e);
			RaisePhotoDownloadFailed(this, e2);
		}

		#endregion
		#region ReportDownloadFinished

		private void ReportDownloadFinished(object sender, PhotoDownloadFinishedEventArgs e)
		{
			// This is usually raised from another thread, so process cross-thread calls
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new EventHandler<PhotoDownloadFinishedEventArgs>(ReportDownloadFinished), sender, e);
				return;
			}

			// A finish sets 100%, disables the button and forwards the original sender to
			// subscribers.
			this.progress = 100;
			this.lblStatus.Text = Resources.DownloadFinished;
			this.progressBar.Value = 100;
			this.button.Enabled = false;

			RaisePhotoDownloadFinished(sender, e);
		}

		#endregion

		#region SwitchCursor

		private void SwitchCursor(bool disable)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new CursorCallback(SwitchCursor), disable);
				return;
			}

			if (disable)
			{
				// AppStarting shows that work is running in the background while the control stays
				// usable.
				this.Cursor = Cursors.AppStarting;
			}
			else
			{
				this.Cursor = Cursors.Default;
			}
		}

		#endregion
		#region Event handlers

		private void button_Click(object sender, EventArgs e)
		{
			// This event usually raised from another thread, so process cross-thread calls
			if (this.InvokeRequired)
			{
				Invoke(new EventHandler(button_Click), sender, e);
				return;
			}

			// A Tag that is not a string gives null here, which never equals Resources.Cancel, so
			// the click disposes the control.
			var tag = button.Tag as string;

			// User abort loading
			if (tag == Resources.Cancel)
			{
				StopDownload();
			}
			else
			{
				Dispose();
			}
		}

		#endregion
		#region Dispose

		/// <summary>
		/// The designer container is disposed only on an explicit Dispose call, not during
		/// finalization.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
		#region Component Designer generated code

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblStatus;
		private ZalbeTia.ProgressBar progressBar;
		private ZalbeTia.PictureBox pictureBox;
		private ZalbeTia.Button button;

		/// <summary>
		/// Lays out a row fixed at 80 pixels high: the 80x80 thumbnail on the left, a label and a
		/// bar that stretch with the width, and the button anchored right. The button's Tag starts
		/// as Resources.Cancel, so the first click cancels the download.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblStatus = new System.Windows.Forms.Label();
			this.progressBar = new ZalbeTia.ProgressBar();
			this.pictureBox = new ZalbeTia.PictureBox();
			this.button = new ZalbeTia.Button();
			this.SuspendLayout();
			// 
			// lblStatus
			// 
			this.lblStatus.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblStatus.Location = new System.Drawing.Point(79, 4);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(254, 48);
			this.lblStatus.TabIndex = 0;
			this.lblStatus.Text = string.Empty;
			// 
			// progressBar
			// 
			this.progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.progressBar.Location = new System.Drawing.Point(79, 59);
			this.progressBar.Name = TextCodec.DecodeBase64Unicode("cAByAGIARABvAHcAbgBsAG8AYQBkAA==");
			this.progressBar.ProgressWrap = ZalbeTia.TextureWrapMode.Tile;
			this.progressBar.Pushed = false;
			this.progressBar.Size = new System.Drawing.Size(192, 14);
			this.progressBar.TabIndex = 2;
			this.progressBar.TabStop = false;
			this.progressBar.Text = TextCodec.DecodeBase64Unicode("MAAlAA==");
			this.progressBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.progressBar.TweenType = Dranefen.General.Tween.TweenType.EaseOut;
			this.progressBar.Value = 0;
			this.progressBar.ValueFormat = TextCodec.DecodeBase64Unicode("ewAwAH0AJQA=");
			// 
			// pictureBox
			// 
			this.pictureBox.Image = null;
			this.pictureBox.Location = new System.Drawing.Point(0, 0);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.PictureHorizontalAlignment = Dranefen.Thumbnails.HorizontalAlignmentTypes.Center;
			this.pictureBox.PictureVerticalAlignment = Dranefen.Thumbnails.VerticalAlignmentTypes.Center;
			this.pictureBox.PictureWrap = ZalbeTia.PictureBox.ImageFitTypes.Fit;
			this.pictureBox.Pushed = false;
			this.pictureBox.SeparatorHeight = 10;
			this.pictureBox.Size = new System.Drawing.Size(80, 80);
			this.pictureBox.TabIndex = 3;
			this.pictureBox.TabStop = false;
			this.pictureBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.pictureBox.TextBoxSize = new System.Drawing.Size(64, 13);
			// 
			// button
			// 
			this.button.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.button.Image = null;
			this.button.Location = new System.Drawing.Point(277, 55);
			this.button.Name = TextCodec.DecodeBase64Unicode("YgB0AG4AQwBhAG4AYwBlAGwA");
			this.button.Size = new System.Drawing.Size(56, 21);
			this.button.SkinPath = TextCodec.DecodeBase64Unicode("UwBrAGkAbgBEAGEAdABhAF8ARABlAGYAYQB1AGwAdABfAEIAdQB0AHQAbwBuAA==");
			this.button.TabIndex = 5;
			this.button.Tag = Resources.Cancel;
			this.button.Text = Resources.Cancel;
			this.button.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.button.Click += new System.EventHandler(this.button_Click);
			// 
			// PhotoDownloadControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.button);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.pictureBox);
			this.Font = new System.Drawing.Font(TextCodec.DecodeBase64Unicode("VABhAGgAbwBtAGEA"), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.MaximumSize = new System.Drawing.Size(2000, 80);
			this.MinimumSize = new System.Drawing.Size(200, 80);
			this.Name = TextCodec.DecodeBase64Unicode("UABoAG8AdABvAEQAbwB3AG4AbABvAGEAZABlAHIA");
			this.Size = new System.Drawing.Size(336, 80);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
