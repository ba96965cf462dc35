using System.Drawing;
using Dranefen.FlickrServices;

namespace Dranefen.Flickr
{
	/// <summary>
	/// Downloaded photo structure
	/// </summary>
	public class DownloadedPhoto
	{
		#region Construction

		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="photoID">ID of the photo represented by this structure</param>
		/// <param name="photoLocation">Location of the photo</param>
		/// <param name="photo">Photo image</param>
		public DownloadedPhoto(string photoID, string photoLocation, Bitmap photo)
		{
			this.photoID = photoID;
			this.photoLocation = photoLocation;
			this.photo = photo;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// ID of the photo
		/// </summary>
		public string PhotoID
		{
			get
			{
				return this.photoID;
			}
		}

		/// <summary>
		/// Location of the photo
		/// </summary>
		public string PhotoLocation
		{
			get
			{
				return this.photoLocation;
			}
		}

		/// <summary>
		/// Photo image
		/// </summary>
		public Bitmap Photo
		{
			get
			{
				return this.photo;
			}
		}

		#endregion

		#region Fields

		private string photoID;
		private string photoLocation;
		private Bitmap photo;

		#endregion
	}
}
