/*
 * Runs a batch of uploads with a cap on how many are in flight at once. The constructor queues
 * every item and OnShown starts up to the cap. Each control's success or failure event then lowers
 * the active count, refreshes the tally line and starts the next queued item. Once nothing is
 * active or pending, the button reads "Close". Clicking it drops the queue, cancels the running
 * controls and closes with OK if any photo went up.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dranefen.FlickrServices;
using PhotoUpload;

namespace Dranefen.Flickr
{
	/// <summary>
	/// Uploads files to the current account, a few at a time, each in its own upload control.
	/// </summary>
	public sealed class UploadPhotosDialog : ZalbeTia.SkinnedForm
	{
		private ZalbeTia.ControlsList uploadsList;
		private System.Windows.Forms.Label statusLabel;
		private ZalbeTia.Button closeButton;
		private System.Windows.Forms.Panel bottomPanel;
		private Queue<PhotoUploadDetails> pendingUploads = new Queue<PhotoUploadDetails>();
		private FlickrConnector connector;
		private int simultaneousUploads;
		private int activeUploads;
		private int uploadedCount;
		private int failedCount;
		private int cancelledCount;
		private int totalCount;

		public UploadPhotosDialog(PhotoUploadDetails[] uploadDetails, int simultaneousUploads)
		{
			this.InitializeComponent();
			this.connector = FlickrPanel.Configuration.GenerateConnector();
			// A cap of zero or less becomes 1, so at least one upload always runs.
			this.simultaneousUploads = Math.Max(1, simultaneousUploads);
			foreach (PhotoUploadDetails details in uploadDetails)
				this.pendingUploads.Enqueue(details);
			this.totalCount = this.pendingUploads.Count;
			this.UpdateStatus();
		}

		public int UploadedCount
		{
			get { return this.uploadedCount; }
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// With a cap of 2 and 5 files, 2 start here and each of the other 3 starts as an
			// earlier one ends; with a cap of 3 and 2 files, only 2 start.
			int count = Math.Min(this.simultaneousUploads, this.pendingUploads.Count);
			for (int i = 0; i < count; i++)
				this.StartNextUpload();
		}

		private void StartNextUpload()
		{
			if (this.pendingUploads.Count == 0)
				return;

			PhotoUploadDetails details = this.pendingUploads.Dequeue();
			PhotoUploadControl control = new PhotoUploadControl(this.connector, details.Path, details.Title, details.Description);
			control.Dock = DockStyle.Top;
			control.PhotoUploaded += new EventHandler<PhotoUploadEventArgs>(this.OnPhotoUploaded);
			control.PhotoUploadFailed += new EventHandler<PhotoUploadFailedEventArgs>(this.OnPhotoUploadFailed);
			this.uploadsList.Controls.Add(control);
			this.activeUploads++;
			control.StartUpload();
		}

		private void OnPhotoUploaded(object sender, PhotoUploadEventArgs e)
		{
			this.uploadedCount++;
			this.OnUploadEnded();
		}

		private void OnPhotoUploadFailed(object sender, PhotoUploadFailedEventArgs e)
		{
			// The upload control reports a cancel as an OperationCanceledException, so the
			// exception type is what separates cancels from real failures.
			if (e.Error is OperationCanceledException)
				this.cancelledCount++;
			else
				this.failedCount++;
			this.OnUploadEnded();
		}

		private void OnUploadEnded()
		{
			this.activeUploads--;
			this.UpdateStatus();
			// StartNextUpload does nothing on an empty queue, so the check below sees whether this
			// was the last upload.
			this.StartNextUpload();
			if (this.activeUploads == 0 && this.pendingUploads.Count == 0)
				this.closeButton.Text = "Close";
		}

		private void UpdateStatus()
		{
			this.statusLabel.Text = string.Format("Uploading {0} photos: {1} uploaded, {2} failed, {3} cancelled", this.totalCount, this.uploadedCount, this.failedCount, this.cancelledCount);
		}

		private void OnCloseClicked(object sender, EventArgs e)
		{
			// The queue is cleared first so that end events raised by the cancels cannot start new
			// uploads.
			this.pendingUploads.Clear();
			foreach (Control control in this.uploadsList.Controls)
			{
				PhotoUploadControl upload = control as PhotoUploadControl;
				if (upload != null)
					upload.CancelUpload();
			}
			// The result is OK as soon as one photo uploaded, even if others failed or were
			// cancelled.
			this.DialogResult = this.uploadedCount > 0 ? DialogResult.OK : DialogResult.Cancel;
		}

		private void InitializeComponent()
		{
			this.uploadsList = new ZalbeTia.ControlsList();
			this.statusLabel = new System.Windows.Forms.Label();
			this.closeButton = new ZalbeTia.Button();
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.ContainerPanel.SuspendLayout();
			this.SuspendLayout();
			this.uploadsList.Dock = DockStyle.Fill;
			this.uploadsList.AutoScroll = true;
			this.uploadsList.Name = "uploadsList";
			this.statusLabel.Dock = DockStyle.Fill;
			this.statusLabel.TextAlign = ContentAlignment.MiddleLeft;
			this.closeButton.Dock = DockStyle.Right;
			this.closeButton.Width = 90;
			this.closeButton.Text = "Cancel";
			this.closeButton.Click += new EventHandler(this.OnCloseClicked);
			this.bottomPanel.Dock = DockStyle.Bottom;
			this.bottomPanel.Height = 25;
			this.bottomPanel.Controls.Add(this.statusLabel);
			this.bottomPanel.Controls.Add(this.closeButton);
			this.ContainerPanel.Controls.Add(this.uploadsList);
			this.ContainerPanel.Controls.Add(this.bottomPanel);
			this.CanSize = false;
			this.ClientSize = new Size(420, 280);
			this.Name = "UploadPhotosDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Uploading Photos...";
			this.ContainerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
