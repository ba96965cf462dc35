using System;
using System.Windows.Forms;
using Dranefen.FlickrServices;
using ZalbeTia;

namespace PhotoBrowser3
{
	/// <summary>
	/// Arguments carrying photo details together with mouse button state
	/// </summary>
	internal sealed class PhotoMouseArgs : System.EventArgs
	{
		#region Construction

		/// <summary>
		/// Default constructor
		/// </summary>
		public PhotoMouseArgs(FullPhotoDetails photoDetails, MouseEventArgs mouseArgs)
		{
			this.photoDetails = photoDetails;
			this.photoID = photoDetails.ID;
			this.mouseArgs = mouseArgs;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// ID of the photo
		/// </summary>
		public string GetPhotoId()
		{
			return photoID;
		}

		/// <summary>
		/// Detailed information about the photo
		/// </summary>
		public FullPhotoDetails GetPhotoDetails()
		{
			return photoDetails;
		}

		/// <summary>
		/// Mouse button state information
		/// </summary>
		public MouseEventArgs GetMouseArgs()
		{
			return mouseArgs;
		}

		#endregion

		#region Fields
		#region Private fields

		private string photoID;
		private FullPhotoDetails photoDetails;
		private MouseEventArgs mouseArgs;

		#endregion
		#endregion
	}
}
