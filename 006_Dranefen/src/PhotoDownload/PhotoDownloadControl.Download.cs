using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using Dranefen.FlickrServices;

namespace PhotoDownload
{
	internal sealed partial class PhotoDownloadControl
	{
		private string savedPath;

		/// <summary>
		/// The file the photo was saved to, once downloaded.
		/// </summary>
		public string SavedPath
		{
			get { return savedPath; }
		}

		/// <summary>
		/// Downloader thread: fetches the photo's details when only its id is known, downloads the
		/// image, saves it as JPEG in the target folder and reports the end.
		/// </summary>
		private void DownloadPhoto()
		{
			SwitchCursor(true);
			try
			{
				Bitmap photo;
				try
				{
					if (this.photoDetails == null)
						this.photoDetails = this.flickr.Photos_GetInfo(this.photoID);
					this.photoTitle = this.photoDetails.Title;

					string url = FlickrConnector.GetPhotoSourceUrl(this.photoDetails.Farm, this.photoDetails.Server, this.photoID,
						this.photoDetails.OriginalSecret, this.photoDetails.OriginalFormat, "o");
					FlickrPhotoDownloader downloader = new FlickrPhotoDownloader(this.flickr, this.photoID, url);
					downloader.PhotoDownloadStarted += new EventHandler<FlickrPhotoEventArgs>(Flickr_PhotoDownloadStarted);
					downloader.TransferProgress += new EventHandler<TransferProgressEventArgs>(Flickr_TransferProgress);
					this.currentlyDownloadingPhoto = downloader;
					downloader.Download();

					photo = downloader.DownloadedPhoto;
					if (photo != null)
					{
						Directory.CreateDirectory(this.targetLocation);
						string name = string.IsNullOrEmpty(this.photoTitle) ? this.photoID : this.photoTitle;
						foreach (char c in Path.GetInvalidFileNameChars())
							name = name.Replace(c, '_');
						string path = Path.Combine(this.targetLocation, name + ".jpg");
						if (File.Exists(path))
							path = Path.Combine(this.targetLocation, name + " (" + this.photoID + ").jpg");
						photo.Save(path, ImageFormat.Jpeg);
						this.savedPath = path;
						this.thumbnail = photo;
					}
				}
				finally
				{
					// Before the end is reported: the dialog disposes the item once it hears of it.
					this.currentlyDownloadingPhoto = null;
					SwitchCursor(false);
				}

				if (photo == null)
					ReportDownloadStopped();
				else
					ReportDownloadFinished(this, new PhotoDownloadFinishedEventArgs(this.photoID));
			}
			catch (ThreadAbortException)
			{
				ReportDownloadStopped();
			}
			catch (Exception e)
			{
				ReportDownloadFailed(e);
			}
		}
	}
}
