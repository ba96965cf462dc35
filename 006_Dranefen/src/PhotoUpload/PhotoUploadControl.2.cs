using System;
using System.Threading;
using Dranefen.FlickrServices;

namespace PhotoUpload
{
	internal sealed partial class PhotoUploadControl
	{
		/// <summary>
		/// Upload thread: sends the file as a new photo or as the new image of a photo, then
		/// reports the end (or the error).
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
				resultUrl = FlickrConnector.BaseWebUrl + "photos/" + connector.Caller.ID + "/" + photoId + "/";
				HandleUploadCompleted();
			}
			catch (ThreadAbortException)
			{
			}
			catch (Exception e)
			{
				HandleUploadError(e);
			}
			finally
			{
				SetBusyState(false);
			}
		}
	}
}
