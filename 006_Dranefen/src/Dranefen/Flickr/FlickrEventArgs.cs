/*
 * Holds small carrier types for the Flickr panel: event arguments for account selection, photo
 * ids, photo editing, downloads and uploads, where each failure variant adds the exception to its
 * success base. It also holds the panel's fixed caption strings and four small drawn icons.
 * PhotoRequest records one call of a page-fetching delegate, so that fetch can be repeated. The
 * remaining delegates name parameterless, boolean, exception and edit-photo callback signatures.
 * Values are set in constructors and read through getters, and only PhotoIdEventArgs.Cancel can be
 * changed afterwards.
 */
using System;
using Dranefen.FlickrServices;

namespace Dranefen.Flickr
{
	public sealed class FlickrUserEventArgs : EventArgs
	{
		public FlickrUserEventArgs(int index, UserTokenDetails userDetails)
		{
			this.Index = index;
			this.UserDetails = userDetails;
		}

		public int Index { get; private set; }

		public UserTokenDetails UserDetails { get; private set; }
	}

	public sealed class PhotoIdEventArgs : EventArgs
	{
		public PhotoIdEventArgs(string id)
		{
			this.ID = id;
		}

		public string ID { get; private set; }

		/// <summary>
		/// Starts false and is the only member here a handler can change, so it is how a handler
		/// answers back to the code that raised the event.
		/// </summary>
		public bool Cancel { get; set; }
	}

	public sealed class EditSelectedPhotoEventArgs : EventArgs
	{
		public EditSelectedPhotoEventArgs(FullPhotoDetails photoDetails)
		{
			this.PhotoDetails = photoDetails;
		}

		public FullPhotoDetails PhotoDetails { get; private set; }
	}

	public class PhotoDownloadEventArgs : EventArgs
	{
		public PhotoDownloadEventArgs(FullPhotoDetails photoDetails)
		{
			this.PhotoDetails = photoDetails;
		}

		public FullPhotoDetails PhotoDetails { get; private set; }

		public string PhotoID
		{
			// Arguments built without details give a null id here instead of throwing.
			get { return this.PhotoDetails == null ? null : this.PhotoDetails.ID; }
		}
	}

	/// <summary>
	/// Inherits PhotoDetails and PhotoID, so a handler written for PhotoDownloadEventArgs can also
	/// receive a failure.
	/// </summary>
	public sealed class PhotoDownloadFailedEventArgs : PhotoDownloadEventArgs
	{
		public PhotoDownloadFailedEventArgs(FullPhotoDetails photoDetails, Exception error)
			: base(photoDetails)
		{
			this.Error = error;
		}

		public Exception Error { get; private set; }
	}

	public class PhotoUploadEventArgs : EventArgs
	{
		public PhotoUploadEventArgs(string path)
		{
			this.Path = path;
		}

		public string Path { get; private set; }
	}

	public sealed class PhotoUploadFailedEventArgs : PhotoUploadEventArgs
	{
		/// <summary>
		/// Passes the path to the base, so failed and successful uploads expose it through the same
		/// Path property.
		/// </summary>
		public PhotoUploadFailedEventArgs(string path, Exception error)
			: base(path)
		{
			this.Error = error;
		}

		public Exception Error { get; private set; }
	}

	/// <summary>
	/// A file to upload with its title and description.
	/// </summary>
	public sealed class PhotoUploadDetails
	{
		public PhotoUploadDetails(string path, string title, string description)
		{
			this.Path = path;
			this.Title = title;
			this.Description = description;
		}

		public string Path { get; private set; }

		public string Title { get; private set; }

		public string Description { get; private set; }
	}

	public sealed partial class FlickrPanel
	{
		public delegate void EditSelectedPhotoHandler(object sender, EditSelectedPhotoEventArgs e);
	}
}

namespace Dranefen.Flickr.Properties
{
	/// <summary>
	/// The panel's images (favourite off/on, reload, stop); the art is absent, so plain drawn
	/// placeholders stand in.
	/// </summary>
	internal static class Resources
	{
		/// <summary>
		/// Each call makes a new 16x16 bitmap that the caller owns and should dispose; the
		/// graphics, brush and pen are released before it returns. Filled draws a solid 11-pixel
		/// circle at (2,2), otherwise only its outline is drawn.
		/// </summary>
		private static System.Drawing.Bitmap Draw(System.Drawing.Color color, bool filled)
		{
			System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(16, 16);
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
			using (System.Drawing.Brush brush = new System.Drawing.SolidBrush(color))
			using (System.Drawing.Pen pen = new System.Drawing.Pen(color))
			{
				if (filled)
					g.FillEllipse(brush, 2, 2, 11, 11);
				else
					g.DrawEllipse(pen, 2, 2, 11, 11);
			}
			return bitmap;
		}

		/// <summary>
		/// This and the next method differ only in fill, giving an outline and a solid version of
		/// the same pink circle.
		/// </summary>
		public static System.Drawing.Bitmap ResourceBitmap14() { return Draw(System.Drawing.Color.HotPink, false); }

		public static System.Drawing.Bitmap ResourceBitmap15() { return Draw(System.Drawing.Color.HotPink, true); }

		public static System.Drawing.Bitmap ResourceBitmap31() { return Draw(System.Drawing.Color.SeaGreen, true); }

		public static System.Drawing.Bitmap ResourceBitmap38() { return Draw(System.Drawing.Color.Firebrick, true); }
	}
}

namespace PhotoDownload
{
	internal static class Resources
	{
		public const string DownloadAborted = "Download aborted.";
		public const string DownloadFinished = "Download finished.";
		public const string Cancel = "Cancel";
	}
}

namespace Photos
{
	internal static class Res
	{
		public const string not_available = "n/a";
	}
}

namespace PhotoBrowser3
{
	/// <summary>
	/// Fetches one page of photos (page numbers start at 1).
	/// </summary>
	internal delegate Dranefen.FlickrServices.IPhotosPage GetPhotosHandler(long page, long perPage, params object[] parameters);
}

namespace PhotoRequests
{
	/// <summary>
	/// One step of a photo browser's history: what was asked and which page.
	/// </summary>
	internal sealed class PhotoRequest
	{
		/// <summary>
		/// Every field is set only by the constructor, so a request repeats exactly what it
		/// recorded. GetParameters returns the stored array itself, so changing its items changes
		/// the recorded request.
		/// </summary>
		private PhotoBrowser3.GetPhotosHandler handler;
		private string caption;
		private long page;
		private long perPage;
		private object[] parameters;

		public PhotoRequest(PhotoBrowser3.GetPhotosHandler handler, string caption, long page, long perPage, object[] parameters)
		{
			this.handler = handler;
			this.caption = caption;
			this.page = page;
			this.perPage = perPage;
			this.parameters = parameters;
		}

		public PhotoBrowser3.GetPhotosHandler GetHandler() { return this.handler; }

		public string GetCaption() { return this.caption; }

		public long GetPage() { return this.page; }

		public long GetPerPage() { return this.perPage; }

		public object[] GetParameters() { return this.parameters; }
	}
}

/// <summary>
/// Declared outside any namespace, so these names resolve from every file without a using
/// directive.
/// </summary>
internal delegate void SavedHandler(object sender, EventArgs e);
internal delegate void FinishedHandler(object sender, EventArgs e);
internal delegate void RefreshedHandler(object sender, EventArgs e);
internal delegate void DeletedHandler(object sender, EventArgs e);
internal delegate void CancelledHandler(object sender, EventArgs e);
internal delegate void EditPhotoHandler(object sender, Dranefen.Flickr.EditSelectedPhotoEventArgs e);
internal delegate void RefreshDelegate();
internal delegate void ProgressUpdateCallback();
internal delegate void UploadCompletedInvoker();
internal delegate void ErrorInvoker(Exception e);
internal delegate void BusyStateInvoker(bool busy);
