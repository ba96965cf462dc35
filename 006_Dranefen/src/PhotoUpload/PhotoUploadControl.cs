/*
 * A Windows Forms control that shows one photo upload as a thumbnail, a status label, a progress
 * bar and a button. One constructor prepares the replacement of an existing photo and the other
 * prepares a new upload with a title and description. StartUpload runs RunUpload on its own
 * thread. The uploader callbacks and the completion and error handlers re-post themselves to the
 * UI thread with BeginInvoke, update the widgets there and then raise this control's matching
 * public events. The finished flag, set on completion or error, makes any later progress callbacks
 * do nothing.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Dranefen.General;
using Dranefen.Flickr;
using Dranefen.FlickrServices;
using ZalbeTia;
using Dranefen.Thumbnails;
using System.Drawing;

namespace PhotoUpload
{
	[ToolboxItem(false)]
	internal sealed partial class PhotoUploadControl : UserControl
	{
		public PhotoUploadControl(FlickrConnector connector, string sourceImage, string replacePhotoID)
		{
			InitializeComponent();
			this.connector = connector;
			// In replacement mode the existing photo ID serves as the upload ID, as the photo to
			// replace and, below, as the displayed name.
			this.uploadId = (this.replacePhotoId = replacePhotoID);
			this.isReplacement = true;
			this.sourcePath = sourceImage;
			// The thumbnail is made at 64x64 without stretching, and the 60x60 picture box then
			// center-crops it.
			this.thumbnailPictureBox.Image = ThumbnailCreator.FromFile(sourceImage, new ThumbnailAttributes(new Size(64, 64), ThumbnailFitTypes.FitWithoutStretch));
			this.displayName = this.replacePhotoId;
		}
		public PhotoUploadControl(FlickrConnector connector, string sourceImage, string title, string description)
		{
			InitializeComponent();
			this.connector = connector;
			// A new upload has no photo ID yet, so a random 10-character ID identifies it and the
			// title is what is displayed.
			this.uploadId = ValueGenerator.GenerateRandomString(10);
			this.isReplacement = false;
			this.title = title;
			this.description = description;
			this.sourcePath = sourceImage;
			this.thumbnailPictureBox.Image = ThumbnailCreator.FromFile(sourceImage, new ThumbnailAttributes(new Size(64, 64), ThumbnailFitTypes.FitWithoutStretch));
			this.displayName = this.title;
		}
		public event EventHandler<PhotoUploadFinishedEventArgs> PhotoUploadFinished;
		void OnPhotoUploadFinished(Object sender, PhotoUploadFinishedEventArgs e) { if (this.PhotoUploadFinished != null) this.PhotoUploadFinished(sender, e); }
		public event EventHandler<PhotoUploadEventArgs> PhotoUploaded;
		void OnPhotoUploaded(Object sender, PhotoUploadEventArgs e) { if (this.PhotoUploaded != null) this.PhotoUploaded(sender, e); }
		public event EventHandler<TransferProgressEventArgs> TransferProgressed;
		void OnTransferProgressed(Object sender, TransferProgressEventArgs e) { if (this.TransferProgressed != null) this.TransferProgressed(sender, e); }
		public event EventHandler<PhotoUploadFailedEventArgs> PhotoUploadFailed;
		void OnPhotoUploadFailed(Object sender, PhotoUploadFailedEventArgs e) { if (this.PhotoUploadFailed != null) this.PhotoUploadFailed(sender, e); }
		void Uploader_TransferProgress(Object sender, TransferProgressEventArgs e)
		{
			// Called from a worker thread, the handler posts itself with the same arguments to the
			// UI thread and does nothing more on the current one.
			if (this.InvokeRequired) this.BeginInvoke(new EventHandler<TransferProgressEventArgs>(Uploader_TransferProgress), sender, e);
			else
			{
				// Progress that arrives after completion or failure would overwrite the final
				// status and bar value, so it is dropped.
				if (this.finished) return;
				// The cast truncates the fraction, so 42.9 percent shows as 42.
				this.progressPercent = (int)e.ProgressPercents;
				uploadProgressBar.Value = this.progressPercent;
				this.statusLabel.Text = string.Format(TextCodec.DecodeBase64Unicode("VQBwAGwAbwBhAGQAaQBuAGcAIAAiAHsAMAB9ACIALgAuAC4A"), displayName);
				OnTransferProgressed(this, e);
			}
		}
		void Uploader_UploadStarted(Object sender, FlickrPhotoEventArgs e)
		{
			if (this.InvokeRequired) this.BeginInvoke(new EventHandler<FlickrPhotoEventArgs>(Uploader_UploadStarted), sender, e);
			else
			{
				uploadProgressBar.Value = 0;
				this.statusLabel.Text = TextCodec.DecodeBase64Unicode("UwB0AGEAcgB0AGkAbgBnACAAdQBwAGwAbwBhAGQALgAuAC4A");
				this.cancelButton.Enabled = true;
			}
		}
		public void StartUpload()
		{
			// Stops any earlier run first, so starting again does not leave two upload threads
			// working on one control.
			CancelUpload();
			uploadThread = new Thread(RunUpload);
			uploadThread.Start();
		}
		public void CancelUpload()
		{
			if (uploadThread != null)
			{
				// The uploader is aborted before the thread so the transfer itself stops. Join
				// then waits at most 3 seconds and returns even if the thread is still running.
				if (uploader != null) uploader.Abort();
				uploadThread.Abort();
				uploadThread.Join(3000);
			}
		}
		void HandleUploadCompleted()
		{
			if (this.InvokeRequired) { this.BeginInvoke(new UploadCompletedInvoker(HandleUploadCompleted)); return; }
			finished = true;
			statusLabel.Text = TextCodec.DecodeBase64Unicode("VQBwAGwAbwBhAGQAIABjAG8AbQBwAGwAZQB0AGUA");
			uploadProgressBar.Value = 0;
			cancelButton.Enabled = false;
			OnPhotoUploaded(this, new PhotoUploadEventArgs(sourcePath));
		}
		void HandleUploadError(System.Exception e)
		{
			if (this.InvokeRequired) { this.BeginInvoke(new ErrorInvoker(HandleUploadError), e); return; }
			// Setting finished here and in HandleUploadCompleted is what makes
			// Uploader_TransferProgress ignore late updates.
			finished = true;
			this.statusLabel.Text = string.Format(TextCodec.DecodeBase64Unicode("VQBwAGwAbwBhAGQAIABvAGYAIAAiAHsAMAB9ACIAIABmAGEAaQBsAGUAZAAgAHcAaQB0AGgAIABlAHIAcgBvAHIAOgAgACIAewAxAH0AIgA="), displayName, e.Message);
			progressPercent = 100;
			uploadProgressBar.Value = 100;
			// On failure the bar is filled and hidden. The button's Tag and Text change, so its
			// next click disposes the control instead of cancelling.
			uploadProgressBar.Visible = false;
			cancelButton.Tag = TextCodec.DecodeBase64Unicode("");
			cancelButton.Text = TextCodec.DecodeBase64Unicode("QwBsAG8AcwBlAA==");
			OnPhotoUploadFailed(this, new PhotoUploadFailedEventArgs(sourcePath, e));
		}
		void Uploader_PhotoUploadFinished(object sender, PhotoUploadFinishedEventArgs e)
		{
			if (this.InvokeRequired) this.BeginInvoke(new EventHandler<PhotoUploadFinishedEventArgs>(Uploader_PhotoUploadFinished), sender, e);
			else
			{
				// Unlike HandleUploadCompleted, this handler leaves finished unset, so progress
				// callbacks still update the bar afterwards.
				progressPercent = 100;
				statusLabel.Text = TextCodec.DecodeBase64Unicode("VQBwAGwAbwBhAGQAIABmAGkAbgBpAHMAaABlAGQA");
				uploadProgressBar.Value = 100;
				cancelButton.Enabled = false;
				OnPhotoUploadFinished(sender, e);
			}
		}
		void SetBusyState(bool busy)
		{
			if (this.InvokeRequired) { this.BeginInvoke(new BusyStateInvoker(SetBusyState), busy); return; }
			if (busy) this.Cursor = Cursors.AppStarting;
			else this.Cursor = Cursors.Default;
		}
		public string GetSourcePath() { return this.sourcePath; }
		public string GetTitle() { return this.title; }
		public string GetDescription() { return this.description; }
		public string GetResultUrl() { return this.resultUrl; }
		public bool GetIsReplacement() { return this.isReplacement; }
		public int GetProgressPercent() { return this.progressPercent; }
		void CancelButton_Click(object sender, EventArgs e)
		{
			if (this.InvokeRequired) { this.BeginInvoke(new EventHandler(CancelButton_Click), sender, e); return; }
			// The button cancels only while its Tag still holds the value set in
			// InitializeComponent. After an error has changed the Tag, a click disposes the
			// control.
			if (cancelButton.Tag as string == TextCodec.DecodeBase64Unicode("QwBhAG4AYwBlAGwA"))
				CancelUpload();
			else
				base.Dispose();
		}
		protected override void Dispose(bool e)
		{
			// The components container is released only on an explicit dispose, not during
			// finalization.
			if (e) { if (components != null) components.Dispose(); }
			base.Dispose(e);
		}
		/// <summary>
		/// The cancel button's Tag gets the same value that CancelButton_Click compares against, so
		/// a fresh control starts out in cancel mode.
		/// </summary>
		void InitializeComponent()
		{
			thumbnailPictureBox = new ZalbeTia.PictureBox();
			uploadProgressBar = new ZalbeTia.ProgressBar();
			statusLabel = new System.Windows.Forms.Label();
			cancelButton = new ZalbeTia.Button();
			this.SuspendLayout();
			this.thumbnailPictureBox.Image = null;
			this.thumbnailPictureBox.Location = new Point(2, 0);
			this.thumbnailPictureBox.Name = TextCodec.DecodeBase64Unicode("");
			thumbnailPictureBox.PictureHorizontalAlignment = HorizontalAlignmentTypes.Center;
			thumbnailPictureBox.PictureVerticalAlignment = VerticalAlignmentTypes.Center;
			thumbnailPictureBox.PictureWrap = ZalbeTia.PictureBox.ImageFitTypes.centerCrop;
			thumbnailPictureBox.Pushed = false;
			thumbnailPictureBox.SeparatorHeight = 10;
			thumbnailPictureBox.Size = new Size(60, 60);
			thumbnailPictureBox.TabIndex = 7;
			thumbnailPictureBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			thumbnailPictureBox.TextBoxSize = new Size(44, 13);
			this.uploadProgressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.uploadProgressBar.Location = new Point(61, 39);
			this.uploadProgressBar.Name = TextCodec.DecodeBase64Unicode("cABiAEQAbwB3AG4AbABvAGEAZAA=");
			uploadProgressBar.ProgressWrap = TextureWrapMode.Stretch;
			uploadProgressBar.Pushed = false;
			uploadProgressBar.Size = new Size(274, 14);
			uploadProgressBar.TabIndex = 6;
			uploadProgressBar.TabStop = false;
			uploadProgressBar.Text = TextCodec.DecodeBase64Unicode("MAAlAA==");
			uploadProgressBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			uploadProgressBar.TweenType = Dranefen.General.Tween.TweenType.Linear;
			uploadProgressBar.Value = 0;
			uploadProgressBar.ValueFormat = TextCodec.DecodeBase64Unicode("ewAwAH0AJQA=");
			this.statusLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.statusLabel.Location = new Point(61, 5);
			this.statusLabel.Name = TextCodec.DecodeBase64Unicode("");
			this.statusLabel.Size = new Size(338, 34);
			this.statusLabel.TabIndex = 5;
			this.statusLabel.Text = TextCodec.DecodeBase64Unicode("SQBuAGkAdABpAGEAbABpAHoAaQBuAGcAIAB1AHAAbABvAGEAZAAuAC4ALgA=");
			this.cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.cancelButton.Image = null;
			this.cancelButton.Location = new Point(341, 36);
			this.cancelButton.Name = TextCodec.DecodeBase64Unicode("");
			this.cancelButton.Size = new Size(56, 21);
			cancelButton.SkinPath = TextCodec.DecodeBase64Unicode("UwBrAGkAbgBEAGEAdABhAF8ARABlAGYAYQB1AGwAdABfAEIAdQB0AHQAbwBuAA==");
			this.cancelButton.TabIndex = 8;
			this.cancelButton.Tag = TextCodec.DecodeBase64Unicode("QwBhAG4AYwBlAGwA");
			this.cancelButton.Text = TextCodec.DecodeBase64Unicode("QwBhAG4AYwBlAGwA");
			this.cancelButton.TextAlign = ContentAlignment.MiddleCenter;
			this.cancelButton.Click += new EventHandler(CancelButton_Click);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.thumbnailPictureBox);
			this.Controls.Add(this.uploadProgressBar);
			this.Controls.Add(this.statusLabel);
			this.Name = TextCodec.DecodeBase64Unicode("UABoAG8AdABvAFUAcABsAG8AYQBkAGUAcgA=");
			this.Size = new Size(400, 60);
			this.ResumeLayout(false);
		}
		private Thread uploadThread = null;
		FlickrConnector connector;
		bool isReplacement;
		string title = null;
		string description = null;
		string sourcePath = null;
		/// <summary>
		/// False until the upload completes or fails, and never reset, so a control whose upload
		/// has finished stays finished even after StartUpload.
		/// </summary>
		bool finished = false;
		string uploadId;
		string resultUrl;
		FlickrPhotoUploader uploader = null;
		/// <summary>
		/// Mirrors the bar value and is 100 after a finish or a failure. GetProgressPercent reads
		/// it.
		/// </summary>
		int progressPercent;
		string displayName;
		string replacePhotoId = null;
		IContainer components = null;
		ZalbeTia.PictureBox thumbnailPictureBox;
		ZalbeTia.ProgressBar uploadProgressBar;
		System.Windows.Forms.Label statusLabel;
		ZalbeTia.Button cancelButton;
	}
}
