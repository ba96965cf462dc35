using System;
using System.Threading;
using Dranefen.Flickr;
using Dranefen.FlickrServices;

namespace PhotoUpload
{
	internal sealed partial class PhotoUploadControl
	{
		/// <summary>
		/// Upload thread: sends the file as a new photo or as the new image of a photo, then
		/// reports the end (or the error, or the cancel).
		/// </summary>
		void RunUpload()
		{
			SetBusyState(true);
			try
			{
				uploader = new FlickrPhotoUploader(connector);
				uploader.UploadStarted += new EventHandler<FlickrPhotoEventArgs>(Uploader_UploadStarted);
				uploader.TransferProgress += new EventHandler<TransferProgressEventArgs>(Uploader_TransferProgress);
				uploader.PhotoUploadFinished += new EventHandler<PhotoUploadFinishedEventArgs>(Uploader_PhotoUploadFinished);

				string photoId = isReplacement
					? uploader.ReplacePicture(sourcePath, replacePhotoId)
					: uploader.UploadPicture(uploadId, sourcePath, title, description);
				if (photoId == null)
				{
					HandleUploadCancelled();
					return;
				}
				resultUrl = FlickrConnector.BaseWebUrl + "photos/" + connector.Caller.ID + "/" + photoId + "/";
				HandleUploadCompleted();
			}
			catch (Exception e)
			{
				// A cancel aborts the thread; Mono may report that wrapped in another exception.
				if ((Thread.CurrentThread.ThreadState & ThreadState.AbortRequested) != 0)
					HandleUploadCancelled();
				else
					HandleUploadError(e);
			}
			finally
			{
				SetBusyState(false);
			}
		}

		/// <summary>
		/// A cancelled upload shows so in its row and is reported as a failure with an
		/// OperationCanceledException (the uploader's abort and the thread's may both report it).
		/// </summary>
		void HandleUploadCancelled()
		{
			if (this.InvokeRequired) { this.BeginInvoke(new UploadCompletedInvoker(HandleUploadCancelled)); return; }
			if (finished) return;
			finished = true;
			statusLabel.Text = string.Format("Upload of \"{0}\" cancelled", displayName);
			uploadProgressBar.Visible = false;
			cancelButton.Enabled = false;
			OnPhotoUploadFailed(this, new PhotoUploadFailedEventArgs(sourcePath, new OperationCanceledException()));
		}
	}
}
