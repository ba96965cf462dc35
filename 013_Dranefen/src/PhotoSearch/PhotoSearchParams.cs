/*
 * Groups the photo criteria as ProviderParameters: a camera model, an artist and a date range. The
 * constructor takes them in camera, artist, date order, not the order the fields are declared, and
 * stores each reference unchecked.
 */
using Dranefen.PluginsInterface.Searching;

// Parameters for the searching

namespace PhotoSearch
{
	sealed class PhotoSearchParams : ProviderParameters
	{
		private DateRanges.DateRange date;
		private CameraInfo.CameraModel camera;
		private ArtistInfo.ArtistParams artist;

		public PhotoSearchParams(CameraInfo.CameraModel cameraParams, ArtistInfo.ArtistParams artistParams, DateRanges.DateRange dateParams)
		{
			this.camera = cameraParams;
			this.artist = artistParams;
			this.date = dateParams;
		}

		public CameraInfo.CameraModel Camera()
		{
			return this.camera;
		}

		public ArtistInfo.ArtistParams Artist()
		{
			return this.artist;
		}

		public DateRanges.DateRange Date()
		{
			return this.date;
		}
	}
}
