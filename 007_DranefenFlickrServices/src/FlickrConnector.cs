namespace Dranefen.FlickrServices {
	using System;
	using System.Collections;
	using System.Web;
	using System.Xml.Serialization;
	using System.Security.Cryptography;

	using ArrayList = System.Collections.ArrayList;
	using ApiMethod = Dranefen.FlickrServices.ServiceCall;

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
					RequestNames.Decode(PhotoIdKey.Encoded)
					);
			}

			Hashtable ht = new Hashtable();
			ht.Add(RequestNames.Decode(MethodKey.Encoded) , 
				EncodedLiterals.Decode("ZgBsAGkAYwBrAHIALgBwAGgAbwB0AG8AcwAuAGcAZQB0AEYAYQB2AG8AcgBpAHQAZQBzAA==")
				);
			ht.Add(RequestNames.Decode(PhotoIdKey.Encoded), photo_id);
			if (per_page > 0) ht.Add(RequestNames.Decode(PerPageKey.Encoded), per_page.ToString());
			if (page > 0) ht.Add(RequestNames.Decode(PageKey.Encoded), page.ToString());

			PhotoFavoritesResponse res = (PhotoFavoritesResponse) GetResponse(ht, typeof (PhotoFavoritesResponse), ApiMethod.oAqxekYTg, photo_id);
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
					RequestNames.Decode(PhotoIdKey.Encoded)
					);
			}

			Hashtable ht = new Hashtable();
			ht.Add(RequestNames.Decode(MethodKey.Encoded) , 
				EncodedLiterals.Decode("ZgBsAGkAYwBrAHIALgBwAGgAbwB0AG8AcwAuAGcAZQB0AEkAbgBmAG8A")
				);
			ht.Add(RequestNames.Decode(PhotoIdKey.Encoded), photo_id);
			if ((secret != null) && (secret != string.Empty)) ht.Add(RequestNames.Decode(SecretKey.Encoded), secret);

			PhotosFullDetailsResponse res = null;

			string rawResponse = null;
			if (this.alwaysFetchPhotoInfo)
			{
				rawResponse = this.GetRawResponse(ht, CachingModes.None, ApiMethod.xLNl8ZfkP, photo_id);
				res = (PhotosFullDetailsResponse)Deserialize(rawResponse, typeof(PhotosFullDetailsResponse));
				if (res.Status != ResponseStatus.OK)
				{
					throw new FlickrException(res.Error);
				}
			}
			else
			{
				res = (PhotosFullDetailsResponse) this.GetResponse(ht, typeof(PhotosFullDetailsResponse), ApiMethod.xLNl8ZfkP, photo_id);
				if (res.Status != ResponseStatus.OK) 
				{
					throw new FlickrException(res.Error);
				}
			}

			CallDetails cd = cachingManager.GetCallDetails(ApiMethod.xLNl8ZfkP, photo_id);
			if (cd != null) 
			{
				// Only recache the response if it actually needs refreshing, rather than just being accessed again
				if (res.PhotoDetails.Dates.LastUpdate > cd.DateCalled) 
				{
					cachingManager.RemoveCallDetails(ApiMethod.xLNl8ZfkP, photo_id);
					cachingManager.RemoveCallDetails(ApiMethod.Lk1FxG74T, photo_id);
					cachingManager.RemoveCallDetails(ApiMethod.yn2NFht8P, photo_id);
					cachingManager.RemoveCallDetails(ApiMethod.EY5oQLjdS, photo_id);
					cachingManager.RemoveCallDetails(ApiMethod.qHaEuR6ag, photo_id);
					cachingManager.RemoveCallDetails(ApiMethod.bLQ0PIeH2, photo_id);
					cachingManager.RemoveCallDetails(ApiMethod.u6UJJALSQ, photo_id);
					cachingManager.RemoveCallDetails(ApiMethod.oAqxekYTg, photo_id);
					cachingManager.RemoveCallDetails(ApiMethod.PhotoContext, photo_id);
					cachingManager.RemoveCallDetails(ApiMethod.tQS0fpPIq, photo_id);
					cachingManager.RemoveCallDetails(ApiMethod.u5wIqb7gr, Caller.ID);
					cachingManager.RemoveCallDetails(ApiMethod.WUB29D7Gt, Caller.ID);
					cachingManager.RemoveCallDetails(ApiMethod.SPa1SoEDp, Caller.ID);
					cachingManager.RemoveCallDetails(ApiMethod.ContactsPhotos, Caller.ID);
					
					if (this.alwaysFetchPhotoInfo) 
					{
						cachingManager.Add(CreateCacheItem(BuildUrl(ht, this.apiToken), rawResponse, CachingModes.Custom), bypassCache, cachingManager.CreateCallKey(ApiMethod.xLNl8ZfkP,photo_id));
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
			ht.Add(RequestNames.Decode(MethodKey.Encoded) , 
				RequestNames.Decode(GetUntaggedMethod.Encoded)
				);

			if( min_upload_date != DateTime.MinValue ) 
				ht.Add( RequestNames.Decode(MinUploadDateKey.Encoded), RequestHelpers.ToUnixTime( min_upload_date ) );
			if( max_upload_date != DateTime.MinValue ) 
				ht.Add( EncodedLiterals.Decode("bQBhAHgAXwB1AHAAbABvAGEAZABfAGQAYQB0AGUA"), RequestHelpers.ToUnixTime( max_upload_date ) );
			if( min_taken_date != DateTime.MinValue ) 
				ht.Add( RequestNames.Decode(MinTakenDateKey.Encoded), RequestHelpers.ToDateTaken( min_taken_date ) );
			if( max_taken_date != DateTime.MinValue ) 
				ht.Add( RequestNames.Decode(MaxTakenDateKey.Encoded), RequestHelpers.ToDateTaken( max_taken_date ) );
			if( privacy_filter != PrivacyFilters.None ) 
				ht.Add( RequestNames.Decode(PrivacyFilterKey.Encoded), ((int)privacy_filter).ToString() );
			if( (extras != null) && (extras != string.Empty)) ht.Add(RequestNames.Decode(ExtrasKey.Encoded), extras);
			if (per_page > 0) ht.Add(RequestNames.Decode(PerPageKey.Encoded), per_page.ToString());
			if (page > 0) ht.Add(RequestNames.Decode(PageKey.Encoded), page.ToString());

			PageOfSimplePhotosResponse res = (PageOfSimplePhotosResponse) GetResponse(ht, typeof (PageOfSimplePhotosResponse), ApiMethod.u5wIqb7gr, Caller.ID);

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
			ht.Add(RequestNames.Decode(MethodKey.Encoded) , 
				RequestNames.Decode(GetNotInSetMethod.Encoded)
				);

			if( min_upload_date != DateTime.MinValue ) 
				ht.Add( RequestNames.Decode(MinUploadDateKey.Encoded), RequestHelpers.ToUnixTime( min_upload_date ) );
			if( max_upload_date != DateTime.MinValue ) 
				ht.Add( EncodedLiterals.Decode("bQBhAHgAXwB1AHAAbABvAGEAZABfAGQAYQB0AGUA"), RequestHelpers.ToUnixTime( max_upload_date ) );
			if( min_taken_date != DateTime.MinValue ) 
				ht.Add( RequestNames.Decode(MinTakenDateKey.Encoded), RequestHelpers.ToDateTaken( min_taken_date ) );
			if( max_taken_date != DateTime.MinValue ) 
				ht.Add( RequestNames.Decode(MaxTakenDateKey.Encoded), RequestHelpers.ToDateTaken( max_taken_date ) );
			if( privacy_filter != PrivacyFilters.None ) 
				ht.Add( RequestNames.Decode(PrivacyFilterKey.Encoded), ((int)privacy_filter).ToString() );
			if( (extras != null) && (extras != string.Empty)) ht.Add(RequestNames.Decode(ExtrasKey.Encoded), extras);
			if (per_page > 0) ht.Add(RequestNames.Decode(PerPageKey.Encoded), per_page.ToString());
			if (page > 0) ht.Add(RequestNames.Decode(PageKey.Encoded), page.ToString());

			PageOfSimplePhotosResponse res = (PageOfSimplePhotosResponse) GetResponse(ht, typeof (PageOfSimplePhotosResponse), ApiMethod.WUB29D7Gt, Caller.ID);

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
					RequestNames.Decode(PhotoIdKey.Encoded)
					);
			}

			Hashtable ht = new Hashtable();
			ht.Add(RequestNames.Decode(MethodKey.Encoded) , 
				EncodedLiterals.Decode("ZgBsAGkAYwBrAHIALgBwAGgAbwB0AG8AcwAuAGcAZQB0AFAAZQByAG0AcwA=")
				);
			ht.Add(RequestNames.Decode(PhotoIdKey.Encoded), photo_id);

			PermissionsResponse res = (PermissionsResponse) GetResponse(ht, typeof (PermissionsResponse), ApiMethod.qHaEuR6ag, photo_id);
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
			ht.Add(RequestNames.Decode(MethodKey.Encoded) , 
				RequestNames.Decode(GetRecentMethod.Encoded)
				);
			if( (extras != null) && (extras != string.Empty)) ht.Add(RequestNames.Decode(ExtrasKey.Encoded), extras);
			if (per_page > 0) ht.Add(RequestNames.Decode(PerPageKey.Encoded), per_page.ToString());
			if (page > 0) ht.Add(RequestNames.Decode(PageKey.Encoded), page.ToString());

			PageOfSimplePhotosResponse res = (PageOfSimplePhotosResponse) GetResponse(ht, typeof (PageOfSimplePhotosResponse), ApiMethod.SPa1SoEDp, Caller.ID);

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
