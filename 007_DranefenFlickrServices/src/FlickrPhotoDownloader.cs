/*
 * Downloads one image over HTTP with the connector's user agent, proxy and timeout, buffering it
 * in memory. Download raises PhotoDownloadStarted, then TransferProgress after each chunk, then
 * PhotoDownloadFinished once the Bitmap is built. Abort can run on another thread: it sets a
 * shared flag and aborts the current request, and Download then returns without the finished
 * event.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// Downloads one photo image from the photo address, reporting start, progress and end.
	/// </summary>
	public sealed class FlickrPhotoDownloader
	{
		private FlickrConnector connector;
		private string photoId;
		private string url;
		private volatile bool aborted;
		private HttpWebRequest request;
		private Bitmap downloadedPhoto;

		public FlickrPhotoDownloader(FlickrConnector connector, string photoId, string url)
		{
			this.connector = connector;
			this.photoId = photoId;
			this.url = url;
		}

		public event EventHandler<FlickrPhotoEventArgs> PhotoDownloadStarted;
		public event EventHandler<TransferProgressEventArgs> TransferProgress;
		public event EventHandler<PhotoDownloadFinishedEventArgs> PhotoDownloadFinished;

		/// <summary>
		/// The image once the download has finished; null before or after an abort.
		/// </summary>
		public Bitmap DownloadedPhoto
		{
			get { return downloadedPhoto; }
		}

		public string PhotoID
		{
			get { return photoId; }
		}

		/// <summary>
		/// Downloads the image, then raises PhotoDownloadFinished; returns early when aborted.
		/// </summary>
		public void Download()
		{
			// Cleared at the start so a downloader stopped earlier can download again.
			aborted = false;
			if (PhotoDownloadStarted != null)
				PhotoDownloadStarted(this, new FlickrPhotoEventArgs(photoId));

			request = (HttpWebRequest)WebRequest.Create(url);
			request.UserAgent = connector.UserAgent;
			if (connector.Proxy != null)
				request.Proxy = connector.Proxy;
			request.Timeout = connector.HttpTimeout;

			MemoryStream data = new MemoryStream();
			try
			{
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				using (Stream stream = response.GetResponseStream())
				{
					long total = response.ContentLength;
					byte[] buffer = new byte[8192];
					int read;
					while (!aborted && (read = stream.Read(buffer, 0, buffer.Length)) > 0)
					{
						data.Write(buffer, 0, read);
						// When ContentLength is unknown (-1), the total falls back to the bytes
						// read so far, so after 8192 bytes the progress reads 8192 of 8192.
						if (TransferProgress != null)
							TransferProgress(this, new TransferProgressEventArgs(photoId, data.Length, total > 0 ? total : data.Length));
					}
				}
			}
			catch (WebException ex)
			{
				// Aborting the request makes GetResponse or Read throw, so an abort ends here
				// quietly instead of failing.
				if (aborted)
					return;
				HttpWebResponse httpResponse = ex.Response as HttpWebResponse;
				// An HTTP error status becomes a FlickrException carrying that status code; any
				// other failure is rethrown as it is.
				if (httpResponse != null)
					throw new FlickrException((int)httpResponse.StatusCode, httpResponse.StatusDescription);
				throw;
			}

			if (aborted)
				return;

			data.Position = 0;
			// The image is copied into a new Bitmap so it no longer needs the memory stream, which
			// Image.FromStream otherwise keeps using.
			using (Image image = Image.FromStream(data))
				downloadedPhoto = new Bitmap(image);

			if (PhotoDownloadFinished != null)
				PhotoDownloadFinished(this, new PhotoDownloadFinishedEventArgs(photoId));
		}

		/// <summary>
		/// Stops a running download.
		/// </summary>
		public void Abort()
		{
			aborted = true;
			// The request is read once into a local, so the null check and the Abort call act on
			// the same request.
			HttpWebRequest running = request;
			if (running != null)
				running.Abort();
		}

		/// <summary>
		/// Downloads a photo image and returns it.
		/// </summary>
		public static Bitmap DownloadPhoto(FlickrConnector connector, string photoId, string url)
		{
			FlickrPhotoDownloader downloader = new FlickrPhotoDownloader(connector, photoId, url);
			downloader.Download();
			return downloader.DownloadedPhoto;
		}
	}
}
