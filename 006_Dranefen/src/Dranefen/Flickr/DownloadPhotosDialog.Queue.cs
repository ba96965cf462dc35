/*
 * Runs the download dialog's queue: each StartNextDownload call takes one photo from
 * pendingPhotos, adds a control for it, counts it active and starts it, and closes the dialog once
 * nothing remains. Cancel sets a flag that halts further starts and stops running items.
 */
using System;
using System.Windows.Forms;
using Dranefen.FlickrServices;
using PhotoDownload;

namespace Dranefen.Flickr
{
	public sealed partial class DownloadPhotosDialog
	{
		/// <summary>
		/// Starts the next waiting photo; once none waits, none runs and none failed, the dialog
		/// closes (at once when it got none): with OK when a photo was downloaded.
		/// </summary>
		private void StartNextDownload()
		{
			if (this.cancelling)
				return;

			if (this.pendingPhotos.Count == 0)
			{
				// BeginInvoke needs a window handle, so nothing is scheduled before the dialog's
				// handle exists; any failed download leaves the dialog open.
				if (this.activeDownloads <= 0 && this.IsHandleCreated)
				{
					this.BeginInvoke(new MethodInvoker(delegate
					{
						if (this.failedCount == 0)
							this.DialogResult = this.downloadedCount > 0 ? DialogResult.OK : DialogResult.Cancel;
					}));
				}
				return;
			}

			FullPhotoDetails details = this.pendingPhotos.Dequeue();
			PhotoDownloadControl item = new PhotoDownloadControl(this.connector, details, this.targetLocation);
			item.Dock = DockStyle.Top;
			item.TransferProgress += new EventHandler<TransferProgressEventArgs>(this.Item_ProgressChanged);
			item.DownloadStopped += new EventHandler<PhotoDownloadEventArgs>(this.Item_DownloadStopped);
			item.DownloadFailed += new EventHandler<PhotoDownloadFailedEventArgs>(this.Item_DownloadFailed);
			item.DownloadFinished += new EventHandler<PhotoDownloadFinishedEventArgs>(this.Item_DownloadFinished);
			this.clDownloads.Controls.Add(item);
			// Reading Handle creates the item's window handle before the download starts.
			IntPtr handle = item.Handle;
			this.activeItems.Add(item);
			this.activeDownloads++;
			item.StartDownload();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.cancelling = true;
			this.pendingPhotos.Clear();
			// Iterates a snapshot, so changes to activeItems during StopDownload do not disturb
			// the loop.
			foreach (PhotoDownloadControl item in this.activeItems.ToArray())
				item.StopDownload();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// With nothing to download, this lets the dialog close at once.
			if (this.pendingPhotos.Count == 0 && this.activeDownloads <= 0)
				this.StartNextDownload();
		}
	}
}
