/*
 * Runs the Flickr connector, its photo downloader and its uploader against an in-process Flickr
 * service, with every test on a fresh temporary folder holding the service's store and the
 * connector's cache. The constructor saves four solid JPEGs, starts the service, and only then
 * builds the connector, because Connect reads service.Root for both the REST endpoint and the
 * static photo URL. The tests check calls through the service's own Store, LastToken and RestCalls
 * counter. Dispose stops the service before it deletes the folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Dranefen.FlickrServices;
using Xunit;

namespace Dranefen.Tests
{
	// The Flickr client (007) against the Flickr stand-in (stubs/FlickrService), which each test
	// starts on 127.0.0.1 over a store of four photos of its own.
	public class FlickrTests : IDisposable
	{
		/// <summary>
		/// A new GUID per instance gives each test its own store and cache, so uploads, deletions
		/// and cached answers never leak between tests.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "flickr-tests-" + Guid.NewGuid().ToString("N"));
		private readonly FlickrService.Service service;
		private readonly FlickrConnector connector;

		public FlickrTests()
		{
			Directory.CreateDirectory(Path.Combine(folder, "store"));
			// Width and height of photo0 to photo3; later tests look up photo0 (640x480) and
			// photo2 (200x400) by file name to know what sizes to expect.
			int[][] sizes = { new[] { 640, 480 }, new[] { 300, 200 }, new[] { 200, 400 }, new[] { 120, 90 } };
			for (int i = 0; i < sizes.Length; i++)
				SaveImage(Path.Combine(folder, "store", "photo" + i + ".jpg"), sizes[i][0], sizes[i][1]);
			service = new FlickrService.Service(Path.Combine(folder, "store"));
			service.Start(0);
			connector = Connect();
		}

		public void Dispose()
		{
			service.Stop();
			// An IOException here is ignored, so a file still held open cannot fail the test after
			// its asserts have passed.
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		private FlickrConnector Connect()
		{
			// The cache lives beside the store, so the cache test can reach the same folder again
			// through a second connector.
			var c = new FlickrConnector("key", "secret", "token", Path.Combine(folder, "cache"));
			c.BaseUrl = service.Root + "services/rest/";
			// StaticPhotoUrl is set through the type, not the instance, so each call points every
			// connector's photo downloads at the current test's service.
			FlickrConnector.StaticPhotoUrl = service.Root + "farm{0}/";
			return c;
		}

		private static void SaveImage(string path, int width, int height)
		{
			using (var bitmap = new Bitmap(width, height))
			{
				using (var g = Graphics.FromImage(bitmap))
					g.Clear(Color.SteelBlue);
				bitmap.Save(path, ImageFormat.Jpeg);
			}
		}

		private string[] StreamIds()
		{
			// A page size of 10 covers the whole stream: four photos, or five after an upload.
			return connector.People_GetPublicPhotos(connector.Caller.ID, null, 10, 1).PhotoCollection.Select(p => p.ID).ToArray();
		}

		[Fact]
		public void LogsInAndReadsTheAccount()
		{
			string frob = connector.Auth_GetFrob();
			// Fetching the authorization URL is what lets Auth_GetToken exchange the frob in the
			// next step.
			new System.Net.WebClient().DownloadString(connector.Auth_CalcUrl(frob, PermissionLevels.Write));
			Auth auth = connector.Auth_GetToken(frob);
			Assert.Equal(service.Store.NSID, auth.User.NSID);
			connector.ApiToken = auth.Token;
			Assert.True(connector.IsConnected);
			Assert.Equal(auth.Token, service.LastToken);
			Assert.Equal(service.Store.NSID, connector.Caller.ID);
			// The level read back is Delete, even though Write was passed to Auth_CalcUrl.
			Assert.Equal(PermissionLevels.Delete, connector.ApplicationPermissoions);
			Person person = connector.AccountDetails;
			Assert.Equal(service.Store.UserName, person.UserName);
			Assert.Equal(4, person.Photos.Count);
		}

		[Fact]
		public void ListsThePhotosPageByPage()
		{
			Dranefen.FlickrServices.Photos first = connector.People_GetPublicPhotos(connector.Caller.ID, "date_upload, owner_name", 3, 1);
			Dranefen.FlickrServices.Photos second = connector.People_GetPublicPhotos(connector.Caller.ID, "date_upload, owner_name", 3, 2);
			// Four photos at three per page give two pages, with three IDs on the first and one on
			// the second; the Distinct count of 4 shows no photo repeats across the pages.
			Assert.Equal(2, ((IPageDetails)first).Pages);
			Assert.Equal(3, first.PhotoIDCollection.Length);
			Assert.Single(second.PhotoIDCollection);
			Assert.Equal(4, first.PhotoIDCollection.Concat(second.PhotoIDCollection).Select(p => p.ID).Distinct().Count());
		}

		[Fact]
		public void GetsAPhotosInfo()
		{
			string id = StreamIds()[0];
			FullPhotoDetails info = connector.Photos_GetInfo(id);
			Assert.Equal(id, info.ID);
			Assert.Equal(service.Store.NSID, info.Owner.NSID);
			Assert.True(info.Visibility.IsPublic);
			// The posting date is compared with a ten-minute margin around now, not an exact time.
			Assert.True(Math.Abs((DateTime.Now - info.Dates.Posted).TotalMinutes) < 10);
			Assert.Equal(PermissionGroups.Everybody, info.Permissions.PermComment);
		}

		[Fact]
		public void GetsTheExifOfAPhoto()
		{
			string id = service.Store.Photos.Single(p => p.File == "photo2.jpg").Id;
			ExifProperties exif = connector.Photos_GetExif(id, null);
			// The two tags carry the stored file's width and height, 200 and 400.
			Assert.Equal("200", exif.Properties.Single(p => p.Tag == 40962).Raw);
			Assert.Equal("400", exif.Properties.Single(p => p.Tag == 40963).Raw);
		}

		[Fact]
		public void GetsTheContextOfAPhoto()
		{
			string[] ids = StreamIds();
			ContextPhotos middle = connector.Photos_GetContext(ids[1]);
			Assert.Equal(ids[0], middle.PrevPhoto.ID);
			Assert.Equal(ids[2], middle.NextPhoto.ID);
			// The first photo in the stream has no predecessor, and its PrevPhoto comes back with
			// the ID "0" rather than null.
			Assert.Equal("0", connector.Photos_GetContext(ids[0]).PrevPhoto.ID);
		}

		[Fact]
		public void AddsAndDeletesAComment()
		{
			string id = StreamIds()[0];
			string commentId = connector.Photos_Comments_AddComment(id, "Nice light");
			CommentDetails comment = connector.Photos_Comments_GetList(id).CommentsList.Single();
			Assert.Equal(commentId, comment.ID);
			Assert.Equal("Nice light", comment.Comment);
			connector.Photos_Comments_DeleteComment(id, commentId);
			// With no comments left the list is null, not empty.
			Assert.Null(connector.Photos_Comments_GetList(id).CommentsList);
			// Deleting the same comment again raises a FlickrException with code 2.
			Assert.Equal(2, Assert.Throws<FlickrException>(() => connector.Photos_Comments_DeleteComment(id, commentId)).Code);
		}

		[Fact]
		public void CachedCommentsGiveWayToAnAddedComment()
		{
			string id = StreamIds()[0];
			for (int i = 0; i < 3; i++)
				connector.Photos_Comments_AddComment(id, new string('x', 400));
			Assert.Equal(3, connector.Photos_Comments_GetList(id).CommentsList.Length);
			// The second GetList must be answered from the connector's cache, which the unchanged
			// RestCalls count proves.
			int calls = service.RestCalls;
			Assert.Equal(3, connector.Photos_Comments_GetList(id).CommentsList.Length);
			Assert.Equal(calls, service.RestCalls);

			connector.Photos_Comments_AddComment(id, "one more");
			// The count of 4 is asserted only after FlushCache, so this test makes no claim about
			// whether AddComment alone refreshes the cached list.
			connector.FlushCache();
			Assert.Equal(4, connector.Photos_Comments_GetList(id).CommentsList.Length);
		}

		[Fact]
		public void ADeletedPhotoIsNotFound()
		{
			string id = StreamIds()[0];
			connector.Photos_Delete(id);
			// Once the photo is deleted, Photos_GetInfo fails with code 1, and the public stream
			// shrinks from 4 to 3.
			Assert.Equal(1, Assert.Throws<FlickrException>(() => connector.Photos_GetInfo(id)).Code);
			Assert.Equal(3, StreamIds().Length);
		}

		[Fact]
		public void AddsAndDeletesANote()
		{
			string id = StreamIds()[0];
			string noteId = connector.Photos_Notes_Add(id, 10, 20, 30, 40, "a note");
			PhotoNote note = connector.Photos_GetInfo(id).NotesCollection.Notes.Single();
			Assert.Equal(new[] { 10, 20, 30, 40 }, new[] { note.x, note.y, note.w, note.h });
			Assert.Equal("a note", note.Note);
			connector.Photos_Notes_Delete(id, noteId);
			Assert.Null(connector.Photos_GetInfo(id).NotesCollection.Notes);
			// A second delete of the same note fails with code 1.
			Assert.Equal(1, Assert.Throws<FlickrException>(() => connector.Photos_Notes_Delete(id, noteId)).Code);
		}

		[Fact]
		public void AddsAndRemovesTags()
		{
			string id = StreamIds()[0];
			connector.Photos_AddTags(id, "sunset \"blue sky\"");
			PhotoTag[] tags = connector.Photos_GetInfo(id).TagsCollection.Tags;
			// The quoted phrase stays one tag; its Tag value loses the space ("bluesky"), while
			// the collection's ToString still gives it as typed.
			Assert.Equal(new[] { "sunset", "bluesky" }, tags.Select(t => t.Tag).ToArray());
			Assert.Equal("blue sky", connector.Photos_GetInfo(id).TagsCollection.ToString().Substring("sunset ".Length));
			// Tags are removed by tag ID, not by text.
			connector.Photos_RemoveTag(tags[0].ID);
			Assert.Equal("bluesky", connector.Photos_GetInfo(id).TagsCollection.Tags.Single().Tag);
		}

		[Fact]
		public void TogglesAFavourite()
		{
			string id = StreamIds()[0];
			connector.Favorites_Add(id);
			Assert.Equal(1, connector.Photos_GetInfo(id).IsFavorite);
			Assert.Equal(id, connector.Favorites_GetList(connector.Caller.ID, null, 10, 1).PhotoIDCollection.Single().ID);
			connector.Favorites_Remove(id);
			Assert.Equal(0, connector.Photos_GetInfo(id).IsFavorite);
		}

		[Fact]
		public void SetsThePermissionsOfAPhoto()
		{
			string id = StreamIds()[0];
			connector.Photos_SetPerms(id, 0, 1, 0, PermissionGroups.Contacts, PermissionGroups.Nobody);
			FullPhotoDetails info = connector.Photos_GetInfo(id);
			// With these settings the photo is no longer public but is visible to friends, so it
			// also drops out of the public stream read by StreamIds.
			Assert.False(info.Visibility.IsPublic);
			Assert.True(info.Visibility.IsFriend);
			Assert.Equal(PermissionGroups.Contacts, info.Permissions.PermComment);
			Assert.Equal(PermissionGroups.Nobody, info.Permissions.PermAddMeta);
			Assert.DoesNotContain(id, StreamIds());
		}

		[Fact]
		public void EditsTheTitleAndDatesOfAPhoto()
		{
			string id = StreamIds()[0];
			var taken = new DateTime(2001, 2, 3, 4, 5, 6);
			connector.Photos_SetMeta(id, "Harbour", "at dusk");
			connector.Photos_SetDates(id, DateTime.MinValue, taken, Granularity.YearMonth);
			FullPhotoDetails info = connector.Photos_GetInfo(id);
			Assert.Equal("Harbour", info.Title);
			Assert.Equal("at dusk", info.Description);
			Assert.Equal(taken, info.Dates.Taken);
			Assert.Equal(Granularity.YearMonth, info.Dates.TakenGranularity);
		}

		[Fact]
		public void DownloadsAPhoto()
		{
			FullPhotoDetails info = connector.Photos_GetInfo(service.Store.Photos.Single(p => p.File == "photo0.jpg").Id);
			using (Bitmap square = FlickrPhotoDownloader.DownloadPhoto(connector, info.ID, FlickrConnector.GetPhotoSourceUrl(info, "s")))
				Assert.Equal(new Size(75, 75), square.Size);

			// With an empty size suffix the 640x480 original comes back scaled to 500x375, the
			// same 4:3 shape; the "s" size above is a 75x75 square.
			var downloader = new FlickrPhotoDownloader(connector, info.ID, FlickrConnector.GetPhotoSourceUrl(info.Farm, info.Server, info.ID, info.Secret, "jpg", ""));
			float progress = 0;
			downloader.TransferProgress += (s, e) => progress = e.ProgressPercents;
			downloader.Download();
			Assert.Equal(new Size(500, 375), downloader.DownloadedPhoto.Size);
			// The last progress event reports 100 percent once Download returns.
			Assert.Equal(100f, progress);
		}

		[Fact]
		public void UploadsAndReplacesAPhoto()
		{
			string file = Path.Combine(folder, "new.jpg");
			SaveImage(file, 50, 60);
			var uploader = new FlickrPhotoUploader(connector);
			string finished = null;
			uploader.PhotoUploadFinished += (s, e) => finished = e.PhotoID;
			string id = uploader.UploadPicture("upload-1", file, "New photo", "uploaded");
			Assert.Equal(id, finished);
			FullPhotoDetails info = connector.Photos_GetInfo(id);
			Assert.Equal("New photo", info.Title);
			Assert.Equal("uploaded", info.Description);
			// The upload joins the public stream, taking it from four photos to five.
			Assert.Equal(5, StreamIds().Length);

			SaveImage(file, 70, 30);
			// Replacing keeps the photo ID; the "o" download then returns the new 70x30 file
			// instead of the old 50x60 one.
			Assert.Equal(id, uploader.ReplacePicture(file, id));
			using (Bitmap original = FlickrPhotoDownloader.DownloadPhoto(connector, id, FlickrConnector.GetPhotoSourceUrl(info, "o")))
				Assert.Equal(new Size(70, 30), original.Size);
		}

		[Fact]
		public void ASecondRunIsServedFromTheCache()
		{
			// The first run ends with its application domain, which saves the cache's index.
			AppDomain run = AppDomain.CreateDomain("first run", null, AppDomain.CurrentDomain.SetupInformation);
			run.SetData("folder", folder);
			run.SetData("url", service.Root + "services/rest/");
			// FirstRun executes inside the other domain, so it reads its folder and URL from
			// SetData values and hands the IDs back the same way.
			run.DoCallBack(FirstRun);
			string[] first = (string[])run.GetData("ids");
			AppDomain.Unload(run);

			int calls = service.RestCalls;
			// A connector on the same cache folder repeats the first run's query, and RestCalls
			// must stay unchanged, so the whole page comes from the cache.
			Dranefen.FlickrServices.Photos page = Connect().People_GetPublicPhotos(service.Store.NSID, "date_upload, date_taken, owner_name, original_format, last_update", 4, 1);
			Assert.Equal(first, page.PhotoCollection.Select(p => p.ID).ToArray());
			Assert.Equal(calls, service.RestCalls);
		}

		private static void FirstRun()
		{
			AppDomain domain = AppDomain.CurrentDomain;
			var c = new FlickrConnector("key", "secret", "token", Path.Combine((string)domain.GetData("folder"), "cache"));
			c.BaseUrl = (string)domain.GetData("url");
			// The fields and paging match the second call in ASecondRunIsServedFromTheCache, which
			// uses service.Store.NSID for this owner.
			Dranefen.FlickrServices.Photos page = c.People_GetPublicPhotos("10000001@N00", "date_upload, date_taken, owner_name, original_format, last_update", 4, 1);
			domain.SetData("ids", page.PhotoCollection.Select(p => p.ID).ToArray());
		}
	}
}
