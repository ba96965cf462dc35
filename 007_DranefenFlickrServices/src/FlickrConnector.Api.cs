using System;
using System.Collections;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// The service calls the Flickr screens make (account, profiles, pages of photos, a photo's
	/// context, EXIF, comments, notes, tags, favourites and permissions).
	/// </summary>
	public sealed partial class FlickrConnector
	{
		// Cached per-photo calls that the calls changing them invalidate.
		private const ServiceCall CommentsCacheKey = ServiceCall.u6UJJALSQ;
		private const ServiceCall ExifCacheKey = ServiceCall.EY5oQLjdS;

		#region account

		/// <summary>
		/// The member the current token belongs to (asked once, then kept until the token changes).
		/// </summary>
		public LoginTest Caller
		{
			get
			{
				lock (this.accountLock)
				{
					if (this.callerLoaded)
						return this.caller;

					if (this.callerTries >= MaxTries)
						throw new Exception(EncodedLiterals.Decode("VQBuAGEAYgBsAGUAIAB0AG8AIABnAGUAdAAgAGkAbgBmAG8AcgBtAGEAdABpAG8AbgAuACAAVABvAG8AIABtAGEAbgB5ACAAcgBlAHQAcgBpAGUAcwAhAA=="));

					try
					{
						this.caller = this.Test_Login();
						this.callerLoaded = true;
						return this.caller;
					}
					finally
					{
						this.callerTries++;
					}
				}
			}
		}

		/// <summary>
		/// flickr.test.login: who the token belongs to.
		/// </summary>
		public LoginTest Test_Login()
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.test.login");
			LoginTestResponse res = (LoginTestResponse)this.GetResponse(ht, typeof(LoginTestResponse), CachingModes.None);
			if (res.Status != ResponseStatus.OK)
				throw new FlickrException(res.Error);
			return res.User;
		}

		/// <summary>
		/// flickr.auth.checkToken: what a token allows and whose it is.
		/// </summary>
		public Auth Auth_CheckToken(string token)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.auth.checkToken");
			ht.Add("auth_token", token);
			AuthResponse res = (AuthResponse)this.GetResponse(ht, typeof(AuthResponse), CachingModes.None);
			if (res.Status != ResponseStatus.OK)
				throw new FlickrException(res.Error);
			return res.Auth;
		}

		/// <summary>
		/// flickr.auth.getFrob: the frob the member authorizes in the browser (see Auth_CalcUrl).
		/// </summary>
		public string Auth_GetFrob()
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.auth.getFrob");
			FrobResponse res = (FrobResponse)this.GetResponse(ht, typeof(FrobResponse), CachingModes.None);
			if (res.Status != ResponseStatus.OK)
				throw new FlickrException(res.Error);
			return res.Frob.Value;
		}

		/// <summary>
		/// The page where the member grants the permissions to the frob.
		/// </summary>
		public string Auth_CalcUrl(string frob, PermissionLevels perms)
		{
			string level = perms.ToString().ToLowerInvariant();
			string signature = RequestHelpers.Md5Hash(sharedSecret + "api_key" + apiKey + "frob" + frob + "perms" + level);
			return AuthUrl + "?api_key=" + apiKey + "&perms=" + level + "&frob=" + frob + "&api_sig=" + signature;
		}

		/// <summary>
		/// flickr.auth.getToken: the token of an authorized frob.
		/// </summary>
		public Auth Auth_GetToken(string frob)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.auth.getToken");
			ht.Add("frob", frob);
			AuthResponse res = (AuthResponse)this.GetResponse(ht, typeof(AuthResponse), CachingModes.None);
			if (res.Status != ResponseStatus.OK)
				throw new FlickrException(res.Error);
			return res.Auth;
		}

		#endregion

		#region people and urls

		/// <summary>
		/// flickr.people.getInfo: a member's profile.
		/// </summary>
		public Person People_GetInfo(string user_id)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.people.getInfo");
			ht.Add("user_id", user_id);
			PersonResponse res = (PersonResponse)this.GetResponse(ht, typeof(PersonResponse));
			if (res.Status != ResponseStatus.OK)
				throw new FlickrException(res.Error);
			return res.Person;
		}

		/// <summary>
		/// flickr.urls.getUserProfile: address of a member's profile page.
		/// </summary>
		public FlickrUrl Urls_GetUserProfile(string user_id)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.urls.getUserProfile");
			ht.Add("user_id", user_id);
			UserUrlResponse res = (UserUrlResponse)this.GetResponse(ht, typeof(UserUrlResponse));
			if (res.Status != ResponseStatus.OK)
				throw new FlickrException(res.Error);
			return res.FlickrUrl;
		}

		#endregion

		#region pages of photos

		/// <summary>
		/// flickr.people.getPublicPhotos: one page of a member's public photos.
		/// </summary>
		public Photos People_GetPublicPhotos(string user_id, string extras, long per_page, long page)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.people.getPublicPhotos");
			ht.Add("user_id", user_id);
			return this.GetPhotosPage(ht, extras, per_page, page);
		}

		/// <summary>
		/// flickr.favorites.getList: one page of a member's favourite photos.
		/// </summary>
		public Photos Favorites_GetList(string user_id, string extras, long per_page, long page)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.favorites.getList");
			if (!string.IsNullOrEmpty(user_id)) ht.Add("user_id", user_id);
			return this.GetPhotosPage(ht, extras, per_page, page);
		}

		/// <summary>
		/// flickr.photos.recentlyUpdated: one page of the caller's photos changed since a date.
		/// </summary>
		public Photos Photos_RecentlyUpdated(DateTime min_date, string extras, long per_page, long page)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.photos.recentlyUpdated");
			ht.Add("min_date", RequestHelpers.ToUnixTime(min_date));
			return this.GetPhotosPage(ht, extras, per_page, page);
		}

		/// <summary>
		/// flickr.photos.search: one page of the photos matching the given criteria; empty
		/// strings, DateTime.MinValue and the Undefined values are left out.
		/// </summary>
		public Photos Photos_Search(string user_id, string tags, TagModes tag_mode, string text,
			DateTime min_upload_date, DateTime max_upload_date, DateTime min_taken_date, DateTime max_taken_date,
			string license, SortingOrder sort, PrivacyFilters privacy_filter, BoundingBox bbox, AccuracyLevel accuracy,
			string media, string extras, long per_page, long page)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.photos.search");
			if (!string.IsNullOrEmpty(user_id)) ht.Add("user_id", user_id);
			if (!string.IsNullOrEmpty(tags))
			{
				ht.Add("tags", tags);
				ht.Add("tag_mode", tag_mode == TagModes.All ? "all" : "any");
			}
			if (!string.IsNullOrEmpty(text)) ht.Add("text", text);
			if (min_upload_date != DateTime.MinValue) ht.Add("min_upload_date", RequestHelpers.ToUnixTime(min_upload_date));
			if (max_upload_date != DateTime.MinValue) ht.Add("max_upload_date", RequestHelpers.ToUnixTime(max_upload_date));
			if (min_taken_date != DateTime.MinValue) ht.Add("min_taken_date", RequestHelpers.ToDateTaken(min_taken_date));
			if (max_taken_date != DateTime.MinValue) ht.Add("max_taken_date", RequestHelpers.ToDateTaken(max_taken_date));
			if (!string.IsNullOrEmpty(license)) ht.Add("license", license);
			if (!string.IsNullOrEmpty(media)) ht.Add("media", media);
			// asked anew each time: the account's own photos are searched, and an upload or a new tag changes them
			return this.GetPhotosPage(ht, extras, per_page, page, CachingModes.None);
		}

		private Photos GetPhotosPage(Hashtable ht, string extras, long per_page, long page)
		{
			return this.GetPhotosPage(ht, extras, per_page, page, CachingModes.Custom);
		}

		private Photos GetPhotosPage(Hashtable ht, string extras, long per_page, long page, CachingModes caching)
		{
			if (!string.IsNullOrEmpty(extras)) ht.Add("extras", extras);
			if (per_page > 0) ht.Add("per_page", per_page.ToString());
			if (page > 0) ht.Add("page", page.ToString());
			PhotosResponse res = (PhotosResponse)this.GetResponse(ht, typeof(PhotosResponse), caching);
			if (res.Status != ResponseStatus.OK)
				throw new FlickrException(res.Error);
			return res.Photos;
		}

		/// <summary>
		/// flickr.photosets.getPhotos: the photos of a set.
		/// </summary>
		public PhotoSetPhotos PhotoSets_GetPhotos(string photoset_id)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.photosets.getPhotos");
			ht.Add("photoset_id", photoset_id);
			PhotoSetPhotosResponse res = (PhotoSetPhotosResponse)this.GetResponse(ht, typeof(PhotoSetPhotosResponse));
			if (res.Status != ResponseStatus.OK)
				throw new FlickrException(res.Error);
			return res.PhotoSetPhotos;
		}

		#endregion

		#region one photo

		/// <summary>
		/// flickr.photos.getContext: the previous and next photo in the owner's stream.
		/// </summary>
		public ContextPhotos Photos_GetContext(string photo_id)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.photos.getContext");
			ht.Add("photo_id", photo_id);
			ContextPhotosResponse res = (ContextPhotosResponse)this.GetResponse(ht, typeof(ContextPhotosResponse), ServiceCall.PhotoContext, photo_id);
			if (res.Status != ResponseStatus.OK)
				throw new FlickrException(res.Error);
			ContextPhotos context = new ContextPhotos();
			context.PrevPhoto = res.PrevPhoto;
			context.NextPhoto = res.NextPhoto;
			return context;
		}

		/// <summary>
		/// flickr.photos.getExif: the EXIF tags of a photo.
		/// </summary>
		public ExifProperties Photos_GetExif(string photo_id, string secret)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.photos.getExif");
			ht.Add("photo_id", photo_id);
			if (!string.IsNullOrEmpty(secret)) ht.Add("secret", secret);
			ExifPropertiesResponse res = (ExifPropertiesResponse)this.GetResponse(ht, typeof(ExifPropertiesResponse), ExifCacheKey, photo_id);
			if (res.Status != ResponseStatus.OK)
				throw new FlickrException(res.Error);
			return res.ExifProperties;
		}

		/// <summary>
		/// flickr.photos.setMeta: a photo's title and description.
		/// </summary>
		public void Photos_SetMeta(string photo_id, string title, string description)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.photos.setMeta");
			ht.Add("photo_id", photo_id);
			ht.Add("title", title ?? string.Empty);
			ht.Add("description", description ?? string.Empty);
			this.DoWrite(ht);
		}

		/// <summary>
		/// flickr.photos.setDates: when a photo was posted and taken (DateTime.MinValue leaves a date).
		/// </summary>
		public void Photos_SetDates(string photo_id, DateTime date_posted, DateTime date_taken, Granularity date_taken_granularity)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.photos.setDates");
			ht.Add("photo_id", photo_id);
			if (date_posted != DateTime.MinValue) ht.Add("date_posted", RequestHelpers.ToUnixTime(date_posted));
			if (date_taken != DateTime.MinValue)
			{
				ht.Add("date_taken", RequestHelpers.ToDateTaken(date_taken));
				ht.Add("date_taken_granularity", ((int)date_taken_granularity).ToString());
			}
			this.DoWrite(ht);
		}

		/// <summary>
		/// flickr.photos.setPerms: who sees the photo, who may comment and add meta data.
		/// </summary>
		public void Photos_SetPerms(string photo_id, int is_public, int is_friend, int is_family, PermissionGroups perm_comment, PermissionGroups perm_addmeta)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.photos.setPerms");
			ht.Add("photo_id", photo_id);
			ht.Add("is_public", is_public.ToString());
			ht.Add("is_friend", is_friend.ToString());
			ht.Add("is_family", is_family.ToString());
			ht.Add("perm_comment", ((int)perm_comment).ToString());
			ht.Add("perm_addmeta", ((int)perm_addmeta).ToString());
			this.DoWrite(ht);
		}

		/// <summary>
		/// flickr.photos.addTags: tags separated by spaces, quoted when they hold one.
		/// </summary>
		public void Photos_AddTags(string photo_id, string tags)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.photos.addTags");
			ht.Add("photo_id", photo_id);
			ht.Add("tags", tags);
			this.DoWrite(ht);
		}

		/// <summary>
		/// flickr.photos.removeTag: a tag by the id its photo's info gives it.
		/// </summary>
		public void Photos_RemoveTag(string tag_id)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.photos.removeTag");
			ht.Add("tag_id", tag_id);
			this.DoWrite(ht);
		}

		/// <summary>
		/// flickr.photos.delete.
		/// </summary>
		public void Photos_Delete(string photo_id)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.photos.delete");
			ht.Add("photo_id", photo_id);
			this.DoWrite(ht);
		}

		/// <summary>
		/// flickr.favorites.add.
		/// </summary>
		public void Favorites_Add(string photo_id)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.favorites.add");
			ht.Add("photo_id", photo_id);
			this.DoWrite(ht);
		}

		/// <summary>
		/// flickr.favorites.remove.
		/// </summary>
		public void Favorites_Remove(string photo_id)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.favorites.remove");
			ht.Add("photo_id", photo_id);
			this.DoWrite(ht);
		}

		#endregion

		#region comments

		/// <summary>
		/// flickr.photos.comments.getList: the comments of a photo.
		/// </summary>
		public PhotoCommentsList Photos_Comments_GetList(string photo_id)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.photos.comments.getList");
			ht.Add("photo_id", photo_id);
			PhotoCommentsListResponse res = (PhotoCommentsListResponse)this.GetResponse(ht, typeof(PhotoCommentsListResponse), CommentsCacheKey, photo_id);
			if (res.Status != ResponseStatus.OK)
				throw new FlickrException(res.Error);
			return res.Comments;
		}

		/// <summary>
		/// flickr.photos.comments.addComment: returns the new comment's id.
		/// </summary>
		public string Photos_Comments_AddComment(string photo_id, string comment_text)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.photos.comments.addComment");
			ht.Add("photo_id", photo_id);
			ht.Add("comment_text", comment_text);
			CommentIDResponse res = (CommentIDResponse)this.GetResponse(ht, typeof(CommentIDResponse), CachingModes.None);
			if (res.Status != ResponseStatus.OK)
				throw new FlickrException(res.Error);
			cachingManager.RemoveCallDetails(CommentsCacheKey, photo_id);
			return res.CommentID.ID;
		}

		/// <summary>
		/// flickr.photos.comments.editComment.
		/// </summary>
		public void Photos_Comments_EditComment(string photo_id, string comment_id, string comment_text)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.photos.comments.editComment");
			ht.Add("comment_id", comment_id);
			ht.Add("comment_text", comment_text);
			this.DoWrite(ht);
			cachingManager.RemoveCallDetails(CommentsCacheKey, photo_id);
		}

		/// <summary>
		/// flickr.photos.comments.deleteComment.
		/// </summary>
		public void Photos_Comments_DeleteComment(string photo_id, string comment_id)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.photos.comments.deleteComment");
			ht.Add("comment_id", comment_id);
			this.DoWrite(ht);
			cachingManager.RemoveCallDetails(CommentsCacheKey, photo_id);
		}

		#endregion

		#region notes

		/// <summary>
		/// flickr.photos.notes.add: a note on the rectangle x, y, w, h; returns the note's id.
		/// </summary>
		public string Photos_Notes_Add(string photo_id, int note_x, int note_y, int note_w, int note_h, string note_text)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.photos.notes.add");
			ht.Add("photo_id", photo_id);
			AddNoteArguments(ht, note_x, note_y, note_w, note_h, note_text);
			NoteIDResponse res = (NoteIDResponse)this.GetResponse(ht, typeof(NoteIDResponse), CachingModes.None);
			if (res.Status != ResponseStatus.OK)
				throw new FlickrException(res.Error);
			return res.NoteID.ID;
		}

		/// <summary>
		/// flickr.photos.notes.edit.
		/// </summary>
		public void Photos_Notes_Edit(string photo_id, string note_id, int note_x, int note_y, int note_w, int note_h, string note_text)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.photos.notes.edit");
			ht.Add("note_id", note_id);
			AddNoteArguments(ht, note_x, note_y, note_w, note_h, note_text);
			this.DoWrite(ht);
		}

		/// <summary>
		/// flickr.photos.notes.delete.
		/// </summary>
		public void Photos_Notes_Delete(string photo_id, string note_id)
		{
			Hashtable ht = new Hashtable();
			ht.Add("method", "flickr.photos.notes.delete");
			ht.Add("note_id", note_id);
			this.DoWrite(ht);
		}

		private static void AddNoteArguments(Hashtable ht, int note_x, int note_y, int note_w, int note_h, string note_text)
		{
			ht.Add("note_x", note_x.ToString());
			ht.Add("note_y", note_y.ToString());
			ht.Add("note_w", note_w.ToString());
			ht.Add("note_h", note_h.ToString());
			ht.Add("note_text", note_text);
		}

		#endregion

		// A call that changes something: never cached, its reply only says ok or fail.
		private void DoWrite(Hashtable ht)
		{
			ResponseBase res = (ResponseBase)this.GetResponse(ht, typeof(ResponseBase), CachingModes.None);
			if (res.Status != ResponseStatus.OK)
				throw new FlickrException(res.Error);
		}
	}
}
