using System;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// An event about one photo (download or upload started, progress, finished).
	/// </summary>
	public class FlickrPhotoEventArgs : EventArgs
	{
		private string photoID;

		public FlickrPhotoEventArgs(string photoID)
		{
			this.photoID = photoID;
		}

		public string PhotoID
		{
			get { return photoID; }
		}
	}

	/// <summary>
	/// A photo has been downloaded.
	/// </summary>
	public sealed class PhotoDownloadFinishedEventArgs : FlickrPhotoEventArgs
	{
		public PhotoDownloadFinishedEventArgs(string photoID) : base(photoID)
		{
		}
	}

	/// <summary>
	/// A photo has been uploaded or replaced; PhotoID is the id the service gave it.
	/// </summary>
	public sealed class PhotoUploadFinishedEventArgs : FlickrPhotoEventArgs
	{
		public PhotoUploadFinishedEventArgs(string photoID) : base(photoID)
		{
		}
	}
}
