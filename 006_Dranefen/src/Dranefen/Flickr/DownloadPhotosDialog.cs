/*
 * Shows a dialog that downloads a set of photos through a Flickr connector into a target location,
 * with a limited number of transfers running at once. The constructor queues every photo detail,
 * clamps the concurrency, sizes the window and starts the first batch. The item handlers count
 * each outcome and pass the control to RemoveItem, which records successful photos, releases a
 * slot and then calls StartNextDownload. Progress changes and removals recompute the overall bar
 * through UpdateProgress, which runs on the UI thread. Finished photos are exposed through
 * DownloadedPhotos, keyed by photo id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Dranefen.FlickrServices;
using static Dranefen.General.Tween;
using PhotoDownload;

namespace Dranefen.Flickr
{
	/// <summary>
	/// Summary description for DownloadPhotosDialog.
	/// </summary>
	public sealed partial class DownloadPhotosDialog : ZalbeTia.SkinnedForm
	{
        #region Components

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing explicitly; the base form is
			// always disposed.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

        #region Design Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnCancel = new ZalbeTia.Button();
            this.clDownloads = new ZalbeTia.ControlsList();
            this.pbOverall = new ZalbeTia.ProgressBar();
            this.lblOverall = new System.Windows.Forms.Label();
            this.spnlDownloads = new ZalbeTia.SimplePanel();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.ContainerPanel.SuspendLayout();
            this.spnlDownloads.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            //
            // ContainerPanel
            //
            this.ContainerPanel.Controls.Add(this.spnlDownloads);
            this.ContainerPanel.Controls.Add(this.pnlTop);
            this.ContainerPanel.Controls.Add(this.pnlBottom);
            this.ContainerPanel.Size = new System.Drawing.Size(531, 202);
            //
            // lblStatus
            //
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(-1, 5);
            this.lblStatus.Name = "";
            this.lblStatus.Size = new System.Drawing.Size(47, 13);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = TextCodec.DecodeBase64Unicode("UgBlAGEAZAB5AC4ALgAuAA==");
            //
            // btnCancel
            //
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(438, 2);
            this.btnCancel.Name = "";
            this.btnCancel.Size = new System.Drawing.Size(90, 21);
            this.btnCancel.SkinPath = TextCodec.DecodeBase64Unicode("UwBrAGkAbgBEAGEAdABhAF8ARABlAGYAYQB1AGwAdABfAEIAdQB0AHQAbwBuAA==");
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = TextCodec.DecodeBase64Unicode("QwBhAG4AYwBlAGwAIABBAGwAbAA=");
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // clDownloads
            //
            this.clDownloads.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.clDownloads.AutoScroll = true;
            this.clDownloads.Location = new System.Drawing.Point(0, -1);
            this.clDownloads.MouseWheelOn = true;
            this.clDownloads.Name = "";
            this.clDownloads.Size = new System.Drawing.Size(531, 151);
            this.clDownloads.TabIndex = 2;
            this.clDownloads.VerticalSpacing = 0;
            //
            // pbOverall
            //
            this.pbOverall.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pbOverall.Location = new System.Drawing.Point(87, 6);
            this.pbOverall.Name = "";
            this.pbOverall.ProgressWrap = ZalbeTia.TextureWrapMode.None;
            this.pbOverall.Pushed = false;
            this.pbOverall.Size = new System.Drawing.Size(344, 14);
            this.pbOverall.TabIndex = 3;
            this.pbOverall.TabStop = false;
            this.pbOverall.Text = "0%";
            this.pbOverall.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pbOverall.TweenType = Dranefen.General.Tween.TweenType.Quadratic;
            this.pbOverall.Value = 0;
            this.pbOverall.ValueFormat = "{0}%";
            //
            // lblOverall
            //
            this.lblOverall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblOverall.Location = new System.Drawing.Point(-1, 5);
            this.lblOverall.Name = TextCodec.DecodeBase64Unicode("bABiAGwATwB2AGUAcgBhAGwAbAA=");
            this.lblOverall.Size = new System.Drawing.Size(91, 13);
            this.lblOverall.TabIndex = 4;
            this.lblOverall.Text = "";
            this.lblOverall.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // spnlDownloads
            //
            this.spnlDownloads.BottomBorderColor = System.Drawing.Color.Silver;
            this.spnlDownloads.Controls.Add(this.clDownloads);
            this.spnlDownloads.DefaultBorderColor = System.Drawing.Color.Silver;
            this.spnlDownloads.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spnlDownloads.LeftBorderColor = System.Drawing.Color.Silver;
            this.spnlDownloads.Location = new System.Drawing.Point(0, 25);
            this.spnlDownloads.Name = "spnlDownloads";
            this.spnlDownloads.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.spnlDownloads.RightBorderColor = System.Drawing.Color.Silver;
            this.spnlDownloads.Size = new System.Drawing.Size(531, 152);
            this.spnlDownloads.TabIndex = 0;
            this.spnlDownloads.TopBorderColor = System.Drawing.Color.Silver;
            //
            // pnlBottom
            //
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Controls.Add(this.pbOverall);
            this.pnlBottom.Controls.Add(this.lblOverall);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 177);
            this.pnlBottom.Name = "";
            this.pnlBottom.Size = new System.Drawing.Size(531, 25);
            this.pnlBottom.TabIndex = 5;
            //
            // pnlTop
            //
            this.pnlTop.Controls.Add(this.lblStatus);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "";
            this.pnlTop.Size = new System.Drawing.Size(531, 25);
            this.pnlTop.TabIndex = 6;
            //
            // DownloadPhotosDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.CanSize = false;
            this.ClientSize = new System.Drawing.Size(550, 250);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadPhotosDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Downloading Selection...";
            this.ContainerPanel.ResumeLayout(false);
            this.spnlDownloads.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblStatus;
        private ZalbeTia.Button btnCancel;
        private ZalbeTia.ControlsList clDownloads;
        private ZalbeTia.ProgressBar pbOverall;
        private System.Windows.Forms.Label lblOverall;
        private ZalbeTia.SimplePanel spnlDownloads;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Panel pnlTop;
        #endregion

        /// <summary>
        /// Decremented once per removed item so that a slot is freed for the next pending photo.
        /// </summary>
        private int activeDownloads;
        private FlickrServices.FlickrConnector connector;
        private string targetLocation;
        private int failedCount;
        private int downloadedCount;
        /// <summary>
        /// Fixed at construction from the queue length and used as the divisor for every progress
        /// share.
        /// </summary>
        private int totalCount;
        private bool cancelling;

        public DownloadPhotosDialog(FlickrServices.FullPhotoDetails[] photoDetailsCollection, string targetLocation) : this(FlickrPanel.Configuration.GenerateConnector(), photoDetailsCollection, targetLocation, 3)
        {
        }

        public DownloadPhotosDialog(FlickrServices.FullPhotoDetails[] photoDetailsCollection, string targetLocation, int simultanousDownloads) : this(FlickrPanel.Configuration.GenerateConnector(), photoDetailsCollection, targetLocation, simultanousDownloads)
        {
        }

        public DownloadPhotosDialog(FlickrServices.FlickrConnector connector, FlickrServices.FullPhotoDetails[] photoDetailsCollection, string targetLocation) : this(connector, photoDetailsCollection, targetLocation, 3)
        {
        }

        private int simultaneousDownloads = 3;

        private Queue<FullPhotoDetails> pendingPhotos = new Queue<FullPhotoDetails>();

        /// <summary>
        /// Controls whose partial progress counts toward the overall bar until RemoveItem takes
        /// them out.
        /// </summary>
        private ArrayList activeItems = new ArrayList();

        /// <summary>
        /// Only successful downloads are added. A repeated photo id would make Dictionary.Add
        /// throw.
        /// </summary>
        private Dictionary<string, DownloadedPhoto> downloadedPhotos = new Dictionary<string, DownloadedPhoto>();

        public DownloadPhotosDialog(FlickrServices.FlickrConnector connector, FlickrServices.FullPhotoDetails[] photoDetailsCollection, string targetLocation, int simultanousDownloads)
        {
            InitializeComponent();
            for (int i = 0; i < photoDetailsCollection.Length; i++)
            {
                pendingPhotos.Enqueue(photoDetailsCollection[i]);
            }
            this.connector = connector;
            this.targetLocation = targetLocation;
            // Clamps the requested concurrency to 1..16, so 0 becomes 1 and 20 becomes 16.
            simultaneousDownloads = Math.Max(Math.Min(simultanousDownloads, 16), 1);
            totalCount = this.pendingPhotos.Count;
            int fileItemsCount = 89;
            int maxDownloadItemsCount = 3;
            int itemsCount = Math.Min(simultaneousDownloads, maxDownloadItemsCount);
            // Only up to three item rows are given room: with 5 simultaneous downloads the height
            // is 89 + 3 * 60 = 269.
            this.Height = fileItemsCount + itemsCount * 60;
            StartDownloads();
        }

		#region Members

        public Dictionary<string, DownloadedPhoto> DownloadedPhotos
        {
            get
            {
                return downloadedPhotos;
            }
        }

		#endregion

		private void Item_ProgressChanged(object sender, Dranefen.FlickrServices.TransferProgressEventArgs e)
		{
			UpdateProgress();
		}

		/// <summary>
		/// A stopped download counts as failed, but its control is still disposed, unlike the
		/// failure path.
		/// </summary>
		private void Item_DownloadStopped(object sender, PhotoDownloadEventArgs e)
		{
            failedCount++;
            CompleteItem(sender as PhotoDownloadControl, false);
		}

		private void Item_DownloadFailed(object sender, PhotoDownloadFailedEventArgs e)
		{
            // Failed items are removed without being disposed.
            failedCount++;
            RemoveItem(sender as PhotoDownloadControl, false, false);
		}

		private void Item_DownloadFinished(object sender, PhotoDownloadFinishedEventArgs e)
		{
            downloadedCount++;
            CompleteItem(sender as PhotoDownloadControl, true);
		}

        private void CompleteItem(PhotoDownloadControl item, bool downloaded)
        {
            RemoveItem(item, downloaded, true);
        }

        /// <summary>
        /// Records the photo before its control can be disposed, because the record reads PhotoId,
        /// SavedPath and Thumbnail from the control. Removing the item from activeItems first keeps
        /// its partial progress from being counted twice once the completed counters already
        /// include it.
        /// </summary>
        private void RemoveItem(PhotoDownloadControl item, bool downloaded, bool dispose)
        {
            if (downloaded)
            {
                DownloadedPhoto downloadedPhoto = new DownloadedPhoto(item.PhotoId, item.SavedPath, item.Thumbnail);
                downloadedPhotos.Add(item.PhotoId, downloadedPhoto);
            }
            activeItems.Remove(item);
            if (dispose)
            {
                item.Dispose();
            }
            activeDownloads--;
            StartNextDownload();
            // While cancelling, the bar and status text are left untouched.
            if (!cancelling)
            {
                UpdateProgress();
            }
        }

        private void StartDownloads()
        {
            // An empty queue leaves the dialog showing its initial "ready" state.
            if (this.pendingPhotos.Count <= 0)
            {
                return;
            }
            this.cancelling = false;
            this.failedCount = 0;
            this.downloadedCount = 0;
            this.pbOverall.Value = 0;
            this.lblStatus.Text = string.Format(TextCodec.DecodeBase64Unicode("RABvAHcAbgBsAG8AYQBkAGkAbgBnACAAewAwAH0AIABwAGgAbwB0AG8AcwA6ACAAMAAgAEQAbwB3AG4AbABvAGEAZABlAGQALAAgADAAIABGAGEAaQBsAGUAZAA="), this.totalCount.ToString());
            this.btnCancel.Text = (TextCodec.DecodeBase64Unicode("JgBDAGEAbgBjAGUAbAAgAEEAbABsAA=="));
            this.btnCancel.Tag = (TextCodec.DecodeBase64Unicode(""));
            // Starts no more downloads than there are photos: with 3 allowed and 2 pending,
            // StartNextDownload runs twice.
            int count = System.Math.Min(this.simultaneousDownloads, this.pendingPhotos.Count);
            for (int i = 0; i < count; i++)
            {
                StartNextDownload();
            }
        }

        private void UpdateProgress()
        {
            // Progress events may arrive on a worker thread, so the update is re-posted to the
            // label's UI thread and the current call returns.
            if (this.lblStatus.InvokeRequired)
            {
                this.lblStatus.BeginInvoke(new ProgressUpdateCallback(UpdateProgress));
                return;
            }
            float progress = 0.0f;
            // Each photo is worth 100 / totalCount percent. With 4 photos, one finished and one
            // active at 50%, the active part is 50 * 0.25 = 12.5, which truncates to 12. The
            // completed part is 1 / 4 * 100 = 25, so the bar shows 37.
            float share = 1f / this.totalCount;
            foreach (PhotoDownloadControl item in this.activeItems)
            {
                progress += item.ProgressPercent * share;
            }
            int activeProgress = ((int)progress);
            float completed = this.downloadedCount + this.failedCount;
            this.pbOverall.Value = activeProgress + ((int)((completed / this.totalCount) * 100f));
            this.lblStatus.Text = string.Format(TextCodec.DecodeBase64Unicode("RABvAHcAbgBsAG8AYQBkAGkAbgBnACAAewAwAH0AIABwAGgAbwB0AG8AcwA6ACAAewAxAH0AIABEAG8AdwBuAGwAbwBhAGQAZQBkACwAIAB7ADIAfQAgAEYAYQBpAGwAZQBkAA=="), new string[] { this.totalCount.ToString(), this.downloadedCount.ToString(), this.failedCount.ToString() });
        }
    }
}
