namespace Dranefen.FlickrServices {
	using System;
	using System.Collections;
	using System.Web;
	using System.Xml.Serialization;
	using System.Security.Cryptography;

	using ArrayList = System.Collections.ArrayList;
	using ApiMethod = eiNJI4eV0NBPVyn2Fh.c;

	#region FlickrConnector Class
	/// <summary>
	/// Wrapper class for accessing the Flickr.NET API.
	/// </summary>
	public sealed partial class FlickrConnector 
	{
		#region flickr.photos

		/// <summary>
		/// Returns the list of people who have favorited a given photo.
		/// </summary>
		/// <param name="photo_id">The id of the photo to fetch information for.</param>
		/// <param name="page">(Optional) The page of results to return. If this argument is omitted, it defaults to 1.</param>
		/// <param name="per_page">(Optional) Number of photos to buffer per page. If this argument is omitted, it defaults to 20. The maximum allowed value is 50.</param>
		/// <returns>A <see cref="PhotoFavorites"/> obect containing all the favorites of the specified photo.</returns>
		public PhotoFavorites Photos_GetFavorites(string photo_id, long page, long per_page) 
		{
			if ((photo_id == null) || (photo_id == string.Empty)) 
			{
				throw new ArgumentException(
					"Photo id must be provided.",
					NLogzp4DP43.Id5iOoUcLP(classBA.sPa1SoEDpN)
					);
			}

			Hashtable ht = new Hashtable();
			ht.Add(NLogzp4DP43.Id5iOoUcLP(method8DB.sPa1SoEDpN) , 
				b.l("ZgBsAGkAYwBrAHIALgBwAGgAbwB0AG8AcwAuAGcAZQB0AEYAYQB2AG8AcgBpAHQAZQBzAA==")
				);
			ht.Add(NLogzp4DP43.Id5iOoUcLP(string266.sPa1SoEDpN), photo_id);
			if (per_page > 0) ht.Add(NLogzp4DP43.Id5iOoUcLP(string2DD.sPa1SoEDpN), per_page.ToString());
			if (page > 0) ht.Add(NLogzp4DP43.Id5iOoUcLP(string321.sPa1SoEDpN), page.ToString());

			PhotoFavoritesResponse res = (PhotoFavoritesResponse) tQS0fpPIq(ht, typeof (PhotoFavoritesResponse), ApiMethod.oAqxekYTg, photo_id);
			if (res.Status == ResponseStatus.OK) 
			{
				return res.Favorites;
			}
			else 
			{
				throw new FlickrException(res.Error);
			}
		}

		/// <summary>
		/// Fetch extra information for a given photo.
		/// </summary>
		/// <param name="photo_id">The id of the photo you want to retrieve information for.</param>
		/// <returns>A <see cref="FullPhotoDetails"/> object containing all the photo information.</returns>
		public FullPhotoDetails Photos_GetInfo(string photo_id) 
		{
			return this.Photos_GetInfo(photo_id ,null);
		}

		/// <summary>
		/// Fetch extra information for a given photo.
		/// </summary>
		/// <param name="photo_id">The id of the photo you want to retrieve information for.</param>
		/// <param name="secret">The secret for the photo. If the correct secret is passed then permissions checking is skipped (added with "flickr.photos.setInfo").</param>
		/// <returns>A <see cref="FullPhotoDetails"/> object containing all the photo information.</returns>
		public FullPhotoDetails Photos_GetInfo(string photo_id, string secret) {
			if ((photo_id == null) || (photo_id == string.Empty)) 
			{
				throw new ArgumentException(
					"Photo id must be provided.",
					NLogzp4DP43.Id5iOoUcLP(stringD41.sPa1SoEDpN)
					);
			}

			Hashtable ht = new Hashtable();
			ht.Add(NLogzp4DP43.Id5iOoUcLP(methodAEF.sPa1SoEDpN) , 
				b.l("ZgBsAGkAYwBrAHIALgBwAGgAbwB0AG8AcwAuAGcAZQB0AEkAbgBmAG8A")
				);
			ht.Add(NLogzp4DP43.Id5iOoUcLP(string266.sPa1SoEDpN), photo_id);
			if ((secret != null) && (secret != string.Empty)) ht.Add(NLogzp4DP43.Id5iOoUcLP(string45A.sPa1SoEDpN), secret);

			PhotosFullDetailsResponse res = null;

			string key = null;
			if (this.WfLitrWVo)
			{
				key = this.hHoLGLsWP(ht, CachingModes.None, ApiMethod.xLNl8ZfkP, photo_id);
				object cachedValue = this.gFZFaAp2k(key, typeof(PhotosFullDetailsResponse));
				res = (PhotosFullDetailsResponse)cachedValue;
				if (res.Status != ResponseStatus.OK)
				{
					throw new FlickrException(res.Error);
				}
			}
			else
			{
				object response = this.tQS0fpPIq(ht, typeof(PhotosFullDetailsResponse), ApiMethod.xLNl8ZfkP, photo_id);
				res = (PhotosFullDetailsResponse) response;
				if (res.Status != ResponseStatus.OK) 
				{
					throw new FlickrException(res.Error);
				}
			}

			CallDetails cd = yn2NFht8P.tQS0fpPIq(ApiMethod.xLNl8ZfkP, photo_id);
			if (cd != null) 
			{
				// Only recache the response if it actually needs refreshing, rather than just being accessed again
				if (res.PhotoDetails.Dates.LastUpdate > cd.DateCalled) 
				{
					yn2NFht8P.oAqxekYTg(ApiMethod.xLNl8ZfkP, photo_id);
					yn2NFht8P.oAqxekYTg(ApiMethod.Lk1FxG74T, photo_id);
					yn2NFht8P.oAqxekYTg(ApiMethod.yn2NFht8P, photo_id);
					yn2NFht8P.oAqxekYTg(ApiMethod.EY5oQLjdS, photo_id);
					yn2NFht8P.oAqxekYTg(ApiMethod.qHaEuR6ag, photo_id);
					yn2NFht8P.oAqxekYTg(ApiMethod.bLQ0PIeH2, photo_id);
					yn2NFht8P.oAqxekYTg(ApiMethod.u6UJJALSQ, photo_id);
					yn2NFht8P.oAqxekYTg(ApiMethod.oAqxekYTg, photo_id);
					yn2NFht8P.oAqxekYTg(ApiMethod.PhotoContext, photo_id);
					yn2NFht8P.oAqxekYTg(ApiMethod.tQS0fpPIq, photo_id);
					yn2NFht8P.oAqxekYTg(ApiMethod.u5wIqb7gr, Caller.ID);
					yn2NFht8P.oAqxekYTg(ApiMethod.WUB29D7Gt, Caller.ID);
					yn2NFht8P.oAqxekYTg(ApiMethod.SPa1SoEDp, Caller.ID);
					yn2NFht8P.oAqxekYTg(ApiMethod.ContactsPhotos, Caller.ID);
					
					if (this.WfLitrWVo) 
					{
						yn2NFht8P.qHaEuR6ag(bd(k1F1xG74T(ht, this.Y0wghlA5y), key, CachingModes.Custom), emL7Ejgoj, yn2NFht8P.EY5oQLjdS(ApiMethod.xLNl8ZfkP,photo_id));
					}
				}
			}

			return res.PhotoDetails;
		}

		/// <summary>
		/// Returns a list of your photos which haven't been tagged.
		/// </summary>
		/// <param name="per_page">(Optional) Number of photos to buffer per page. If this argument is omitted, it defaults to 20. The maximum allowed value is 50.</param>
		/// <param name="page">(Optional) The page of results to return. If this argument is omitted, it defaults to 1.</param>
		/// <returns>Returns a <see cref="PageOfSimplePhotos"/> object representing a single page of photos.</returns>
		public PageOfSimplePhotos Photos_GetUntagged(long per_page, long page) {
			return this.Photos_GetUntagged( DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, PrivacyFilters.None, null, per_page, page );
		}

		/// <summary>
		/// Returns a list of your photos which haven't been tagged.
		/// </summary>
		/// <returns>Returns a <see cref="PageOfSimplePhotos"/> object representing a single page of photos.</returns>
		public PageOfSimplePhotos Photos_GetUntagged() {
			return this.Photos_GetUntagged( DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, PrivacyFilters.None, null, 100, 1 );
		}

		/// <summary>
		/// Returns a list of your photos which haven't been tagged.
		/// </summary>
		/// <param name="min_upload_date">Minimum upload date. Photos with an upload date greater than or equal to this value will be returned.</param>
		/// <param name="max_upload_date">Maximum upload date. Photos with an upload date less than or equal to this value will be returned. </param>
		/// <param name="min_taken_date">Minimum taken date. Photos with an taken date greater than or equal to this value will be returned.</param>
		/// <param name="max_taken_date">Maximum taken date. Photos with an taken date less than or equal to this value will be returned. </param>
		/// <param name="privacy_filter">Return photos only matching a certain privacy filter.	PrivacyFilter.None is considered ignore. </param>
		/// <param name="extras">A comma-delimited list of extra information to fetch for each returned record. Currently supported fields are: license, date_upload, date_taken, owner_name, icon_server, original_format, last_update. </param>
		/// <returns>Returns a <see cref="PageOfSimplePhotos"/> object representing a single page of photos.</returns>
		public PageOfSimplePhotos Photos_GetUntagged(
			DateTime min_upload_date, DateTime max_upload_date, DateTime min_taken_date, DateTime max_taken_date, 
			PrivacyFilters privacy_filter, string extras) {
			return this.Photos_GetUntagged( min_upload_date, max_upload_date, min_taken_date, max_taken_date, privacy_filter, extras, 100, 1 );
		}

		/// <summary>
		/// Returns a list of your photos which haven't been tagged.
		/// </summary>
		/// <param name="min_upload_date">Minimum upload date. Photos with an upload date greater than or equal to this value will be returned.</param>
		/// <param name="max_upload_date">Maximum upload date. Photos with an upload date less than or equal to this value will be returned. </param>
		/// <param name="min_taken_date">Minimum taken date. Photos with an taken date greater than or equal to this value will be returned.</param>
		/// <param name="max_taken_date">Maximum taken date. Photos with an taken date less than or equal to this value will be returned. </param>
		/// <param name="privacy_filter">Return photos only matching a certain privacy filter.	PrivacyFilter.None is considered ignore. </param>
		/// <param name="extras">A comma-delimited list of extra information to fetch for each returned record. Currently supported fields are: license, date_upload, date_taken, owner_name, icon_server, original_format, last_update. </param>
		/// <param name="per_page">(Optional) Number of photos to buffer per page. If this argument is omitted, it defaults to 20. The maximum allowed value is 50.</param>
		/// <param name="page">(Optional) The page of results to return. If this argument is omitted, it defaults to 1.</param>
		/// <returns>Returns a <see cref="PageOfSimplePhotos"/> object representing a single page of photos.</returns>
		public PageOfSimplePhotos Photos_GetUntagged(
			DateTime min_upload_date, DateTime max_upload_date, DateTime min_taken_date, DateTime max_taken_date, 
			PrivacyFilters privacy_filter, string extras, long per_page, long page) {

			Hashtable ht = new Hashtable();
			ht.Add(NLogzp4DP43.Id5iOoUcLP(method508.sPa1SoEDpN) , 
				NLogzp4DP43.Id5iOoUcLP(method47F.sPa1SoEDpN)
				);

			if( min_upload_date != DateTime.MinValue ) 
				ht.Add( NLogzp4DP43.Id5iOoUcLP(string3E7.sPa1SoEDpN), LxL8dMFMMGt8b9BY0w.p73a5NmvsfVruJw0EH.tQS0fpPIq( min_upload_date ) );
			if( max_upload_date != DateTime.MinValue ) 
				ht.Add( b.l("bQBhAHgAXwB1AHAAbABvAGEAZABfAGQAYQB0AGUA"), LxL8dMFMMGt8b9BY0w.p73a5NmvsfVruJw0EH.tQS0fpPIq( max_upload_date ) );
			if( min_taken_date != DateTime.MinValue ) 
				ht.Add( NLogzp4DP43.Id5iOoUcLP(string501.sPa1SoEDpN), LxL8dMFMMGt8b9BY0w.p73a5NmvsfVruJw0EH.tVj5xKTOD( min_taken_date ) );
			if( max_taken_date != DateTime.MinValue ) 
				ht.Add( NLogzp4DP43.Id5iOoUcLP(method6BB.sPa1SoEDpN), LxL8dMFMMGt8b9BY0w.p73a5NmvsfVruJw0EH.tVj5xKTOD( max_taken_date ) );
			if( privacy_filter != PrivacyFilters.None ) 
				ht.Add( NLogzp4DP43.Id5iOoUcLP(string35D.sPa1SoEDpN), ((int)privacy_filter).ToString() );
			if( (extras != null) && (extras != string.Empty)) ht.Add(NLogzp4DP43.Id5iOoUcLP(string5F3.sPa1SoEDpN), extras);
			if (per_page > 0) ht.Add(NLogzp4DP43.Id5iOoUcLP(string2DD.sPa1SoEDpN), per_page.ToString());
			if (page > 0) ht.Add(NLogzp4DP43.Id5iOoUcLP(string321.sPa1SoEDpN), page.ToString());

			PageOfSimplePhotosResponse res = (PageOfSimplePhotosResponse) tQS0fpPIq(ht, typeof (PageOfSimplePhotosResponse), ApiMethod.u5wIqb7gr, Caller.ID);

			if (res.Status == ResponseStatus.OK) 
			{
				return res.Photos;
			}
			else 
			{
				throw new FlickrException(res.Error);
			}
		}

		/// <summary>
		/// Returns a list of your photos which aren't part of any photoset.
		/// </summary>
		/// <param name="per_page">(Optional) Number of photos to buffer per page. If this argument is omitted, it defaults to 20. The maximum allowed value is 50.</param>
		/// <param name="page">(Optional) The page of results to return. If this argument is omitted, it defaults to 1.</param>
		/// <returns>Returns a <see cref="PageOfSimplePhotos"/> object representing a single page of photos.</returns>
		public PageOfSimplePhotos Photos_GetNotInSet(long per_page, long page) {
			return this.Photos_GetNotInSet( DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, PrivacyFilters.None, null, per_page, page );
		}

		/// <summary>
		/// Returns a list of your photos which aren't part of any photoset.
		/// </summary>
		/// <returns>Returns a <see cref="PageOfSimplePhotos"/> object representing a single page of photos.</returns>
		public PageOfSimplePhotos Photos_GetNotInSet() {
			return this.Photos_GetNotInSet( DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, PrivacyFilters.None, null, 100, 1 );
		}

		/// <summary>
		/// Returns a list of your photos which aren't part of any photoset.
		/// </summary>
		/// <param name="min_upload_date">Minimum upload date. Photos with an upload date greater than or equal to this value will be returned.</param>
		/// <param name="max_upload_date">Maximum upload date. Photos with an upload date less than or equal to this value will be returned. </param>
		/// <param name="min_taken_date">Minimum taken date. Photos with an taken date greater than or equal to this value will be returned.</param>
		/// <param name="max_taken_date">Maximum taken date. Photos with an taken date less than or equal to this value will be returned. </param>
		/// <param name="privacy_filter">Return photos only matching a certain privacy filter.	PrivacyFilter.None is considered ignore. </param>
		/// <param name="extras">A comma-delimited list of extra information to fetch for each returned record. Currently supported fields are: license, date_upload, date_taken, owner_name, icon_server, original_format, last_update. </param>
		/// <returns>Returns a <see cref="PageOfSimplePhotos"/> object representing a single page of photos.</returns>
		public PageOfSimplePhotos Photos_GetNotInSet(
			DateTime min_upload_date, DateTime max_upload_date, DateTime min_taken_date, DateTime max_taken_date, 
			PrivacyFilters privacy_filter, string extras) {
			return this.Photos_GetNotInSet( min_upload_date, max_upload_date, min_taken_date, max_taken_date, privacy_filter, extras, 100, 1 );
		}

		/// <summary>
		/// Returns a list of your photos which aren't part of any photoset.
		/// </summary>
		/// <param name="min_upload_date">Minimum upload date. Photos with an upload date greater than or equal to this value will be returned.</param>
		/// <param name="max_upload_date">Maximum upload date. Photos with an upload date less than or equal to this value will be returned. </param>
		/// <param name="min_taken_date">Minimum taken date. Photos with an taken date greater than or equal to this value will be returned.</param>
		/// <param name="max_taken_date">Maximum taken date. Photos with an taken date less than or equal to this value will be returned. </param>
		/// <param name="privacy_filter">Return photos only matching a certain privacy filter.	PrivacyFilter.None is considered ignore. </param>
		/// <param name="extras">A comma-delimited list of extra information to fetch for each returned record. Currently supported fields are: license, date_upload, date_taken, owner_name, icon_server, original_format, last_update. </param>
		/// <param name="per_page">(Optional) Number of photos to buffer per page. If this argument is omitted, it defaults to 20. The maximum allowed value is 50.</param>
		/// <param name="page">(Optional) The page of results to return. If this argument is omitted, it defaults to 1.</param>
		/// <returns>Returns a <see cref="PageOfSimplePhotos"/> object representing a single page of photos.</returns>
		public PageOfSimplePhotos Photos_GetNotInSet(
			DateTime min_upload_date, DateTime max_upload_date, DateTime min_taken_date, DateTime max_taken_date, 
			PrivacyFilters privacy_filter, string extras, long per_page, long page) {

			Hashtable ht = new Hashtable();
			ht.Add(NLogzp4DP43.Id5iOoUcLP(methodF5C.sPa1SoEDpN) , 
				NLogzp4DP43.Id5iOoUcLP(methodFAB.sPa1SoEDpN)
				);

			if( min_upload_date != DateTime.MinValue ) 
				ht.Add( NLogzp4DP43.Id5iOoUcLP(string3E7.sPa1SoEDpN), LxL8dMFMMGt8b9BY0w.p73a5NmvsfVruJw0EH.tQS0fpPIq( min_upload_date ) );
			if( max_upload_date != DateTime.MinValue ) 
				ht.Add( b.l("bQBhAHgAXwB1AHAAbABvAGEAZABfAGQAYQB0AGUA"), LxL8dMFMMGt8b9BY0w.p73a5NmvsfVruJw0EH.tQS0fpPIq( max_upload_date ) );
			if( min_taken_date != DateTime.MinValue ) 
				ht.Add( NLogzp4DP43.Id5iOoUcLP(string501.sPa1SoEDpN), LxL8dMFMMGt8b9BY0w.p73a5NmvsfVruJw0EH.tVj5xKTOD( min_taken_date ) );
			if( max_taken_date != DateTime.MinValue ) 
				ht.Add( NLogzp4DP43.Id5iOoUcLP(method6BB.sPa1SoEDpN), LxL8dMFMMGt8b9BY0w.p73a5NmvsfVruJw0EH.tVj5xKTOD( max_taken_date ) );
			if( privacy_filter != PrivacyFilters.None ) 
				ht.Add( NLogzp4DP43.Id5iOoUcLP(string35D.sPa1SoEDpN), ((int)privacy_filter).ToString() );
			if( (extras != null) && (extras != string.Empty)) ht.Add(NLogzp4DP43.Id5iOoUcLP(string5F3.sPa1SoEDpN), extras);
			if (per_page > 0) ht.Add(NLogzp4DP43.Id5iOoUcLP(string2DD.sPa1SoEDpN), per_page.ToString());
			if (page > 0) ht.Add(NLogzp4DP43.Id5iOoUcLP(string321.sPa1SoEDpN), page.ToString());

			PageOfSimplePhotosResponse res = (PageOfSimplePhotosResponse) tQS0fpPIq(ht, typeof (PageOfSimplePhotosResponse), ApiMethod.WUB29D7Gt, Caller.ID);

			if (res.Status == ResponseStatus.OK) {
				return res.Photos;
			}
			else {
				throw new FlickrException(res.Error);
			}
		}
		
		/// <summary>
		/// Get permissions for a photo.
		/// </summary>
		/// <param name="photo_id">The id of the photo to get permissions for.</param>
		/// <returns>A <see cref="Permissions"/> object.</returns>
		public Permissions Photos_GetPerms(string photo_id) 
		{
			if ((photo_id == null) || (photo_id == string.Empty)) 
			{
				throw new ArgumentException(
					"Photo id must be provided.",
					NLogzp4DP43.Id5iOoUcLP(string4DD.sPa1SoEDpN)
					);
			}

			Hashtable ht = new Hashtable();
			ht.Add(NLogzp4DP43.Id5iOoUcLP(method42D.sPa1SoEDpN) , 
				b.l("ZgBsAGkAYwBrAHIALgBwAGgAbwB0AG8AcwAuAGcAZQB0AFAAZQByAG0AcwA=")
				);
			ht.Add(NLogzp4DP43.Id5iOoUcLP(string266.sPa1SoEDpN), photo_id);

			PermissionsResponse res = (PermissionsResponse) tQS0fpPIq(ht, typeof (PermissionsResponse), ApiMethod.qHaEuR6ag, photo_id);
			if (res.Status == ResponseStatus.OK) 
			{
				return res.Permissions;
			}
			else 
			{
				throw new FlickrException(res.Error);
			}
		}

		/// <summary>
		/// Returns a list of the latest public photos uploaded to flickr.
		/// </summary>
		/// <param name="page">(Optional) The page of results to return. If this argument is omitted, it defaults to 1.</param>
		/// <param name="per_page">(Optional) Number of photos to buffer per page. If this argument is omitted, it defaults to 20. The maximum allowed value is 50.</param>
		/// <returns>A <see cref="PageOfSimplePhotos"/> object representing a page of photos.</returns>
		public PageOfSimplePhotos Photos_GetRecent(long per_page, long page) {
			return this.Photos_GetRecent( null, per_page, page );
		}

		/// <summary>
		/// Returns a list of the latest public photos uploaded to flickr.
		/// </summary>
		/// <param name="extras">A comma-delimited list of extra information to fetch for each returned record. Currently supported fields are: license, date_upload, date_taken, owner_name, icon_server, original_format, last_update.</param>
		/// <returns>A <see cref="PageOfSimplePhotos"/> object representing a page of photos.</returns>
		public PageOfSimplePhotos Photos_GetRecent(string extras) {
			return this.Photos_GetRecent( extras, 0, 0 );
		}

		/// <summary>
		/// Returns a list of the latest public photos uploaded to flickr.
		/// </summary>
		/// <param name="extras">A comma-delimited list of extra information to fetch for each returned record. Currently supported fields are: license, date_upload, date_taken, owner_name, icon_server, original_format, last_update.</param>
		/// <param name="page">(Optional) The page of results to return. If this argument is omitted, it defaults to 1.</param>
		/// <param name="per_page">(Optional) Number of photos to buffer per page. If this argument is omitted, it defaults to 20. The maximum allowed value is 50.</param>
		/// <returns>A <see cref="PageOfSimplePhotos"/> object representing a page of photos.</returns>
		public PageOfSimplePhotos Photos_GetRecent(string extras, long per_page, long page) {
			Hashtable ht = new Hashtable();
			ht.Add(NLogzp4DP43.Id5iOoUcLP(method415.sPa1SoEDpN) , 
				NLogzp4DP43.Id5iOoUcLP(method46D.sPa1SoEDpN)
				);
			if( (extras != null) && (extras != string.Empty)) ht.Add(NLogzp4DP43.Id5iOoUcLP(string5F3.sPa1SoEDpN), extras);
			if (per_page > 0) ht.Add(NLogzp4DP43.Id5iOoUcLP(string2DD.sPa1SoEDpN), per_page.ToString());
			if (page > 0) ht.Add(NLogzp4DP43.Id5iOoUcLP(string321.sPa1SoEDpN), page.ToString());

			PageOfSimplePhotosResponse res = (PageOfSimplePhotosResponse) tQS0fpPIq(ht, typeof (PageOfSimplePhotosResponse), ApiMethod.SPa1SoEDp, Caller.ID);

			if (res.Status == ResponseStatus.OK) {
				return res.Photos;
			}
			else {
				throw new FlickrException(res.Error);
			}
		}
		#endregion
	}
	#endregion
}
