// Stand-in for the Flickr web service, for runs and tests on 127.0.0.1: an HttpListener that
// answers the REST methods the Flickr client calls (services/rest/), the photo image GETs
// (farm{farm}/{server}/{id}_{secret}[_{size}].{format}), the upload and replace POSTs
// (services/upload/, services/replace/) and the authorization page (services/auth/), computing
// every reply from its Store. One account (other members' photos can be seen and faved); no
// signature or token is checked. Failures come back
// as <rsp stat="fail"><err code msg/></rsp> with the service's codes (1: photo, note or set not
// found, 2: comment not found, 112: unknown method).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace FlickrService
{
	public sealed class Service
	{
		private readonly Store store;
		private HttpListener listener;
		private Thread thread;
		private string root;
		private int restCalls;
		private string lastToken;

		public Service(string storeFolder)
		{
			store = Store.Open(storeFolder);
		}

		/// <summary>http://127.0.0.1:port/ once started.</summary>
		public string Root { get { return root; } }

		/// <summary>The auth_token of the last REST call (not checked).</summary>
		public string LastToken { get { return lastToken; } }

		/// <summary>Number of REST calls answered so far.</summary>
		public int RestCalls { get { return restCalls; } }

		public Store Store { get { return store; } }

		/// <summary>Starts listening on 127.0.0.1; port 0 picks a free one.</summary>
		public string Start(int port)
		{
			if (port == 0)
			{
				System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			root = "http://127.0.0.1:" + port + "/";
			listener = new HttpListener();
			listener.Prefixes.Add(root);
			listener.Start();
			thread = new Thread(Listen);
			thread.IsBackground = true;
			thread.Start();
			return root;
		}

		public void Stop()
		{
			if (listener != null)
			{
				listener.Stop();
				listener.Close();
				listener = null;
			}
		}

		private void Listen()
		{
			HttpListener current = listener;
			while (current != null && current.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = current.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(delegate { Handle(context); });
			}
		}

		private void Handle(HttpListenerContext context)
		{
			try
			{
				string path = context.Request.Url.AbsolutePath;
				// Any request under services/auth gets an immediate page saying the account has
				// authorized the application, and nothing in the store changes, whereas Flickr
				// asks the signed-in member to grant the requested permissions.
				if (path.StartsWith("/services/rest"))
					Reply(context, 200, "text/xml", Encoding.UTF8.GetBytes(Rest(Arguments(context.Request))));
				else if (path.StartsWith("/services/upload") || path.StartsWith("/services/replace"))
					Reply(context, 200, "text/xml", Encoding.UTF8.GetBytes(Upload(context.Request, path.StartsWith("/services/replace"))));
				else if (path.StartsWith("/services/auth"))
					Reply(context, 200, "text/html", Encoding.UTF8.GetBytes("<html><body>" + HttpUtility.HtmlEncode(store.UserName) + " has authorized the application.</body></html>"));
				else
					Image(context, path);
			}
			catch (Exception ex)
			{
				try { Reply(context, 500, "text/plain", Encoding.UTF8.GetBytes(ex.ToString())); } catch (Exception) { }
			}
		}

		private static void Reply(HttpListenerContext context, int status, string type, byte[] body)
		{
			context.Response.StatusCode = status;
			context.Response.ContentType = type;
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.OutputStream.Close();
		}

		private static NameValueCollection Arguments(HttpListenerRequest request)
		{
			NameValueCollection args = HttpUtility.ParseQueryString(request.Url.Query);
			if (request.HasEntityBody && request.ContentType != null && request.ContentType.StartsWith("application/x-www-form-urlencoded"))
			{
				using (StreamReader reader = new StreamReader(request.InputStream))
					args.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
			}
			return args;
		}

		#region REST

		private sealed class Fail : Exception
		{
			public readonly int Code;
			public Fail(int code, string message) : base(message) { Code = code; }
		}

		private string Rest(NameValueCollection a)
		{
			Interlocked.Increment(ref restCalls);
			lastToken = a["auth_token"];
			object content;
			try
			{
				lock (store)
					content = Call(a["method"] ?? string.Empty, a);
			}
			catch (Fail fail)
			{
				return new XElement("rsp", new XAttribute("stat", "fail"),
					new XElement("err", new XAttribute("code", fail.Code), new XAttribute("msg", fail.Message))).ToString();
			}
			XElement rsp = new XElement("rsp", new XAttribute("stat", "ok"));
			if (content != null)
				rsp.Add(content);
			return rsp.ToString();
		}

		private object Call(string method, NameValueCollection a)
		{
			switch (method)
			{
				case "flickr.test.login":
					return new XElement("user", new XAttribute("id", store.NSID), new XElement("username", store.UserName));
				case "flickr.auth.checkToken":
					return AuthElement(a["auth_token"]);
				case "flickr.auth.getFrob":
					return new XElement("frob", store.NewSecret());
				// The frob argument is not read and the store's one token is returned every time,
				// whereas Flickr only exchanges a frob that the member has authorized and fails
				// for any other.
				case "flickr.auth.getToken":
					return AuthElement(store.Token);
				case "flickr.people.getInfo":
					return PersonElement(a["user_id"]);
				case "flickr.urls.getUserProfile":
				{
					string nsid = User(a["user_id"]).NSID;
					return new XElement("user", new XAttribute("nsid", nsid), new XAttribute("url", root + "people/" + nsid + "/"));
				}
				case "flickr.people.getPublicPhotos":
					return Page("photos", store.Stream(User(a["user_id"]).NSID).FindAll(delegate(StoredPhoto p) { return p.IsPublic == 1; }), a);
				case "flickr.favorites.getList":
					// user_id is not read, so the list does not depend on the member asked for,
					// whereas Flickr returns the favourites of the member that user_id names.
					return Page("photos", store.Stream(null).FindAll(delegate(StoredPhoto p) { return p.Favourite; }), a);
				case "flickr.photos.recentlyUpdated":
				{
					long min = Number(a["min_date"]);
					return Page("photos", store.Stream().FindAll(delegate(StoredPhoto p) { return p.LastUpdate >= min; }), a);
				}
				case "flickr.photos.search":
					return Page("photos", Search(a), a);
				case "flickr.photos.getRecent":
					return Page("photos", store.Stream().FindAll(delegate(StoredPhoto p) { return p.IsPublic == 1; }), a);
				case "flickr.photos.getUntagged":
					return Page("photos", store.Stream().FindAll(delegate(StoredPhoto p) { return p.Tags.Count == 0; }), a);
				case "flickr.photos.getNotInSet":
					return Page("photos", store.Stream().FindAll(delegate(StoredPhoto p)
						{ return !store.Sets.Exists(delegate(StoredSet s) { return s.PhotoIds.Contains(p.Id); }); }), a);
				case "flickr.photosets.getPhotos":
					return SetElement(a);
				case "flickr.photos.getInfo":
					return InfoElement(Photo(a["photo_id"]));
				case "flickr.photos.getContext":
					return Context(Photo(a["photo_id"]));
				case "flickr.photos.getExif":
					return ExifElement(Photo(a["photo_id"]));
				case "flickr.photos.getPerms":
				{
					StoredPhoto p = Photo(a["photo_id"]);
					return new XElement("perms", new XAttribute("id", p.Id), new XAttribute("ispublic", p.IsPublic),
						new XAttribute("isfriend", p.IsFriend), new XAttribute("isfamily", p.IsFamily),
						new XAttribute("permcomment", p.PermComment), new XAttribute("permaddmeta", p.PermAddMeta));
				}
				// Only the account itself can be listed as a faver, and page and per_page are
				// ignored in favour of fixed values (page 1 of 1, 10 per page), whereas Flickr
				// lists each member who faved the photo and pages by the caller's arguments.
				case "flickr.photos.getFavorites":
				{
					StoredPhoto p = Photo(a["photo_id"]);
					XElement photo = new XElement("photo", new XAttribute("id", p.Id), new XAttribute("secret", p.Secret),
						new XAttribute("server", p.Server), new XAttribute("farm", p.Farm), new XAttribute("page", 1),
						new XAttribute("pages", 1), new XAttribute("perpage", 10), new XAttribute("total", p.Favourite ? 1 : 0));
					if (p.Favourite)
						photo.Add(new XElement("person", new XAttribute("nsid", store.NSID), new XAttribute("username", store.UserName),
							new XAttribute("favedate", p.LastUpdate)));
					return photo;
				}
				// A missing or unparsable argument is stored as 0 through Number instead of
				// failing, whereas Flickr requires is_public, is_friend and is_family.
				case "flickr.photos.setPerms":
				{
					StoredPhoto p = Photo(a["photo_id"]);
					p.IsPublic = (int)Number(a["is_public"]);
					p.IsFriend = (int)Number(a["is_friend"]);
					p.IsFamily = (int)Number(a["is_family"]);
					p.PermComment = (int)Number(a["perm_comment"]);
					p.PermAddMeta = (int)Number(a["perm_addmeta"]);
					return Changed(p);
				}
				case "flickr.photos.setMeta":
				{
					StoredPhoto p = Photo(a["photo_id"]);
					p.Title = a["title"] ?? p.Title;
					p.Description = a["description"] ?? p.Description;
					return Changed(p);
				}
				case "flickr.photos.setDates":
				{
					StoredPhoto p = Photo(a["photo_id"]);
					if (!string.IsNullOrEmpty(a["date_posted"])) p.Posted = Number(a["date_posted"]);
					if (!string.IsNullOrEmpty(a["date_taken"])) p.Taken = a["date_taken"];
					if (!string.IsNullOrEmpty(a["date_taken_granularity"])) p.TakenGranularity = (int)Number(a["date_taken_granularity"]);
					return Changed(p);
				}
				case "flickr.photos.addTags":
				{
					StoredPhoto p = Photo(a["photo_id"]);
					foreach (string raw in SplitTags(a["tags"] ?? string.Empty))
					{
						string clean = Clean(raw);
						if (clean.Length == 0 || p.Tags.Exists(delegate(StoredTag t) { return t.Clean == clean; }))
							continue;
						StoredTag tag = new StoredTag();
						tag.Id = p.Id + "-" + store.NewId();
						tag.Raw = raw;
						tag.Clean = clean;
						p.Tags.Add(tag);
					}
					return Changed(p);
				}
				case "flickr.photos.removeTag":
				{
					string id = a["tag_id"] ?? string.Empty;
					StoredPhoto p = store.Find(id.Split('-')[0]);
					StoredTag tag = p == null ? null : p.Tags.Find(delegate(StoredTag t) { return t.Id == id; });
					if (tag == null)
						throw new Fail(1, "Tag not found");
					p.Tags.Remove(tag);
					return Changed(p);
				}
				// The photo is only flagged Deleted and its image file stays in the store folder,
				// whereas Flickr removes the photo.
				case "flickr.photos.delete":
				{
					StoredPhoto p = Photo(a["photo_id"]);
					p.Deleted = true;
					return Changed(p);
				}
				case "flickr.favorites.add":
				case "flickr.favorites.remove":
				{
					StoredPhoto p = Photo(a["photo_id"]);
					bool add = method == "flickr.favorites.add";
					if (p.Favourite == add)
						throw new Fail(add ? 3 : 2, add ? "Photo is already in favorites" : "Photo not in favorites");
					p.Favourite = add;
					return Changed(p);
				}
				case "flickr.photos.comments.getList":
				{
					StoredPhoto p = Photo(a["photo_id"]);
					XElement comments = new XElement("comments", new XAttribute("photo_id", p.Id));
					// Every comment is reported as written by the store's own account, since
					// stored comments keep no author, whereas Flickr reports the member who wrote
					// each one.
					foreach (StoredComment c in p.Comments)
						comments.Add(new XElement("comment", new XAttribute("id", c.Id), new XAttribute("author", store.NSID),
							new XAttribute("authorname", store.UserName), new XAttribute("datecreate", c.Created),
							new XAttribute("permalink", PhotoPage(p) + "#comment" + c.Id), c.Text));
					return comments;
				}
				case "flickr.photos.comments.addComment":
				{
					StoredPhoto p = Photo(a["photo_id"]);
					if (string.IsNullOrEmpty(a["comment_text"]))
						throw new Fail(8, "Blank comment");
					StoredComment c = new StoredComment();
					c.Id = p.Id + "-" + store.NewId();
					c.Created = Store.Now();
					c.Text = a["comment_text"];
					p.Comments.Add(c);
					Changed(p);
					return new XElement("comment", new XAttribute("id", c.Id));
				}
				case "flickr.photos.comments.editComment":
				case "flickr.photos.comments.deleteComment":
				{
					string id = a["comment_id"] ?? string.Empty;
					StoredPhoto p = store.Find(id.Split('-')[0]);
					StoredComment c = p == null ? null : p.Comments.Find(delegate(StoredComment x) { return x.Id == id; });
					if (c == null)
						throw new Fail(2, "Comment not found");
					if (method.EndsWith("deleteComment"))
						p.Comments.Remove(c);
					else if (string.IsNullOrEmpty(a["comment_text"]))
						throw new Fail(8, "Blank comment");
					else
						c.Text = a["comment_text"];
					return Changed(p);
				}
				case "flickr.photos.notes.add":
				{
					StoredPhoto p = Photo(a["photo_id"]);
					StoredNote n = new StoredNote();
					n.Id = p.Id + "-" + store.NewId();
					SetNote(n, a);
					p.Notes.Add(n);
					Changed(p);
					return new XElement("note", new XAttribute("id", n.Id));
				}
				case "flickr.photos.notes.edit":
				case "flickr.photos.notes.delete":
				{
					string id = a["note_id"] ?? string.Empty;
					StoredPhoto p = store.Find(id.Split('-')[0]);
					StoredNote n = p == null ? null : p.Notes.Find(delegate(StoredNote x) { return x.Id == id; });
					if (n == null)
						throw new Fail(1, "Note not found");
					if (method.EndsWith("delete"))
						p.Notes.Remove(n);
					else
						SetNote(n, a);
					return Changed(p);
				}
				default:
					throw new Fail(112, "Method \"" + method + "\" not found");
			}
		}

		private XElement Changed(StoredPhoto photo)
		{
			photo.LastUpdate = Math.Max(Store.Now(), photo.LastUpdate + 1);
			store.Save();
			return null;
		}

		private static void SetNote(StoredNote note, NameValueCollection a)
		{
			note.X = (int)Number(a["note_x"]);
			note.Y = (int)Number(a["note_y"]);
			note.W = (int)Number(a["note_w"]);
			note.H = (int)Number(a["note_h"]);
			if (string.IsNullOrEmpty(a["note_text"]))
				throw new Fail(3, "Missing required arguments");
			note.Text = a["note_text"];
		}

		private static long Number(string value)
		{
			long number;
			return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : 0;
		}

		private StoredPhoto Photo(string id)
		{
			StoredPhoto photo = store.Find(id ?? string.Empty);
			if (photo == null)
				throw new Fail(1, "Photo \"" + id + "\" not found");
			return photo;
		}

		private StoredMember User(string id)
		{
			StoredMember member = store.Member(id);
			if (member == null)
				throw new Fail(1, "User not found");
			return member;
		}

		private XElement AuthElement(string token)
		{
			if (string.IsNullOrEmpty(token))
				throw new Fail(98, "Invalid auth token");
			return new XElement("auth", new XElement("token", token), new XElement("perms", store.Perms),
				new XElement("user", new XAttribute("nsid", store.NSID), new XAttribute("username", store.UserName),
					new XAttribute("fullname", store.RealName)));
		}

		private XElement PersonElement(string id)
		{
			StoredMember member = User(id);
			List<StoredPhoto> photos = store.Stream(member.NSID);
			long first = long.MaxValue;
			string firstTaken = null;
			foreach (StoredPhoto p in photos)
			{
				first = Math.Min(first, p.Posted);
				if (firstTaken == null || string.CompareOrdinal(p.Taken, firstTaken) < 0)
					firstTaken = p.Taken;
			}
			return new XElement("person", new XAttribute("nsid", member.NSID), new XAttribute("ispro", member.IsPro),
				new XElement("username", member.UserName), new XElement("realname", member.RealName ?? string.Empty),
				new XElement("location", member.Location ?? string.Empty),
				new XElement("photosurl", root + "photos/" + member.NSID + "/"),
				new XElement("profileurl", root + "people/" + member.NSID + "/"),
				new XElement("photos", new XElement("firstdate", photos.Count == 0 ? string.Empty : first.ToString(CultureInfo.InvariantCulture)),
					new XElement("firstdatetaken", firstTaken ?? string.Empty), new XElement("count", photos.Count)));
		}

		private List<StoredPhoto> Search(NameValueCollection a)
		{
			string owner = string.IsNullOrEmpty(a["user_id"]) ? null : User(a["user_id"]).NSID;
			List<string> tags = new List<string>();
			foreach (string tag in (a["tags"] ?? string.Empty).Split(','))
				if (Clean(tag).Length > 0)
					tags.Add(Clean(tag));
			bool all = a["tag_mode"] == "all";
			string text = (a["text"] ?? string.Empty).ToLowerInvariant();
			// Upload bounds go through Number, so a MySQL datetime string parses to 0 and that
			// bound is dropped, and taken bounds are compared as text against the stored taken
			// date, whereas Flickr accepts either a Unix timestamp or a MySQL datetime for all
			// four.
			long minUpload = Number(a["min_upload_date"]), maxUpload = Number(a["max_upload_date"]);
			string minTaken = a["min_taken_date"], maxTaken = a["max_taken_date"];
			return store.Stream(owner).FindAll(delegate(StoredPhoto p)
			{
				if (tags.Count > 0)
				{
					int found = tags.FindAll(delegate(string t) { return p.Tags.Exists(delegate(StoredTag x) { return x.Clean == t; }); }).Count;
					if (all ? found < tags.Count : found == 0)
						return false;
				}
				if (text.Length > 0)
				{
					bool matched = (p.Title ?? string.Empty).ToLowerInvariant().Contains(text)
						|| (p.Description ?? string.Empty).ToLowerInvariant().Contains(text)
						|| p.Tags.Exists(delegate(StoredTag x) { return x.Clean.Contains(Clean(text)) && Clean(text).Length > 0; });
					if (!matched)
						return false;
				}
				if (minUpload > 0 && p.Posted < minUpload) return false;
				if (maxUpload > 0 && p.Posted > maxUpload) return false;
				if (!string.IsNullOrEmpty(minTaken) && string.CompareOrdinal(p.Taken, minTaken) < 0) return false;
				if (!string.IsNullOrEmpty(maxTaken) && string.CompareOrdinal(p.Taken, maxTaken) > 0) return false;
				return true;
			});
		}

		private XElement Page(string name, List<StoredPhoto> photos, NameValueCollection a)
		{
			long perPage = Number(a["per_page"]);
			if (perPage <= 0) perPage = 100;
			if (perPage > 500) perPage = 500;
			long page = Math.Max(1, Number(a["page"]));
			long pages = (photos.Count + perPage - 1) / perPage;
			List<string> extras = new List<string>();
			foreach (string extra in (a["extras"] ?? string.Empty).Split(','))
				extras.Add(extra.Trim());

			XElement list = new XElement(name, new XAttribute("page", page), new XAttribute("pages", pages),
				new XAttribute("perpage", perPage), new XAttribute("total", photos.Count));
			for (long i = (page - 1) * perPage; i < photos.Count && i < page * perPage; i++)
			{
				StoredPhoto p = photos[(int)i];
				StoredMember owner = store.OwnerOf(p);
				XElement photo = new XElement("photo", new XAttribute("id", p.Id), new XAttribute("owner", owner.NSID),
					new XAttribute("secret", p.Secret), new XAttribute("server", p.Server), new XAttribute("farm", p.Farm),
					new XAttribute("title", p.Title ?? string.Empty), new XAttribute("ispublic", p.IsPublic),
					new XAttribute("isfriend", p.IsFriend), new XAttribute("isfamily", p.IsFamily));
				// license and iconserver are fixed at 0 and originalsecret always repeats the
				// photo's secret, whereas Flickr reports each photo's own license, the owner's
				// icon server and a separate original secret.
				if (extras.Contains("license")) photo.Add(new XAttribute("license", 0));
				if (extras.Contains("date_upload")) photo.Add(new XAttribute("dateupload", p.Posted));
				if (extras.Contains("date_taken"))
				{
					photo.Add(new XAttribute("datetaken", p.Taken));
					photo.Add(new XAttribute("datetakengranularity", p.TakenGranularity));
				}
				if (extras.Contains("owner_name")) photo.Add(new XAttribute("ownername", owner.UserName));
				if (extras.Contains("icon_server")) photo.Add(new XAttribute("iconserver", 0));
				if (extras.Contains("original_format")) photo.Add(new XAttribute("originalsecret", p.Secret), new XAttribute("originalformat", p.Format));
				if (extras.Contains("last_update")) photo.Add(new XAttribute("lastupdate", p.LastUpdate));
				if (extras.Contains("tags")) photo.Add(new XAttribute("tags", string.Join(" ", p.Tags.ConvertAll(delegate(StoredTag t) { return t.Clean; }).ToArray())));
				list.Add(photo);
			}
			return list;
		}

		private XElement SetElement(NameValueCollection a)
		{
			StoredSet set = store.Sets.Find(delegate(StoredSet s) { return s.Id == a["photoset_id"]; });
			if (set == null)
				throw new Fail(1, "Photoset not found");
			List<StoredPhoto> photos = new List<StoredPhoto>();
			foreach (string id in set.PhotoIds)
			{
				StoredPhoto p = store.Find(id);
				if (p != null)
					photos.Add(p);
			}
			XElement element = new XElement("photoset", new XAttribute("id", set.Id), new XAttribute("primary", set.Primary ?? string.Empty),
				new XAttribute("owner", store.NSID), new XAttribute("ownername", store.UserName), new XAttribute("page", 1),
				new XAttribute("per_page", photos.Count), new XAttribute("pages", 1), new XAttribute("total", photos.Count));
			foreach (StoredPhoto p in photos)
				element.Add(new XElement("photo", new XAttribute("id", p.Id), new XAttribute("secret", p.Secret),
					new XAttribute("server", p.Server), new XAttribute("farm", p.Farm), new XAttribute("title", p.Title ?? string.Empty),
					new XAttribute("isprimary", p.Id == set.Primary ? 1 : 0)));
			return element;
		}

		private string PhotoPage(StoredPhoto p)
		{
			return root + "photos/" + store.OwnerOf(p).NSID + "/" + p.Id + "/";
		}

		private XElement InfoElement(StoredPhoto p)
		{
			p.Views++;
			store.Save();
			StoredMember owner = store.OwnerOf(p);
			XElement notes = new XElement("notes");
			foreach (StoredNote n in p.Notes)
				notes.Add(new XElement("note", new XAttribute("id", n.Id), new XAttribute("author", store.NSID),
					new XAttribute("authorname", store.UserName), new XAttribute("x", n.X), new XAttribute("y", n.Y),
					new XAttribute("w", n.W), new XAttribute("h", n.H), n.Text));
			XElement tags = new XElement("tags");
			foreach (StoredTag t in p.Tags)
				tags.Add(new XElement("tag", new XAttribute("id", t.Id), new XAttribute("author", store.NSID),
					new XAttribute("raw", t.Raw), t.Clean));
			// license and rotation are always 0, editability always allows commenting and adding
			// metadata, and every note and tag is attributed to the store's own account, whereas
			// Flickr reports the photo's real license and rotation, the caller's actual rights and
			// the author of each note and tag.
			return new XElement("photo", new XAttribute("id", p.Id), new XAttribute("secret", p.Secret),
				new XAttribute("server", p.Server), new XAttribute("farm", p.Farm), new XAttribute("dateuploaded", p.Posted),
				new XAttribute("isfavorite", p.Favourite ? 1 : 0), new XAttribute("license", 0), new XAttribute("rotation", 0),
				new XAttribute("originalsecret", p.Secret), new XAttribute("originalformat", p.Format), new XAttribute("views", p.Views),
				new XElement("owner", new XAttribute("nsid", owner.NSID), new XAttribute("username", owner.UserName),
					new XAttribute("realname", owner.RealName ?? string.Empty), new XAttribute("location", owner.Location ?? string.Empty)),
				new XElement("title", p.Title ?? string.Empty),
				new XElement("description", p.Description ?? string.Empty),
				new XElement("visibility", new XAttribute("ispublic", p.IsPublic), new XAttribute("isfriend", p.IsFriend),
					new XAttribute("isfamily", p.IsFamily)),
				new XElement("dates", new XAttribute("posted", p.Posted), new XAttribute("taken", p.Taken),
					new XAttribute("takengranularity", p.TakenGranularity), new XAttribute("lastupdate", p.LastUpdate)),
				new XElement("permissions", new XAttribute("permcomment", p.PermComment), new XAttribute("permaddmeta", p.PermAddMeta)),
				new XElement("editability", new XAttribute("cancomment", 1), new XAttribute("canaddmeta", 1)),
				new XElement("comments", p.Comments.Count),
				notes,
				tags,
				new XElement("urls", new XElement("url", new XAttribute("type", "photopage"), PhotoPage(p))));
		}

		private object[] Context(StoredPhoto p)
		{
			List<StoredPhoto> stream = store.Stream(store.OwnerOf(p).NSID);
			int index = stream.IndexOf(p);
			return new object[] {
				new XElement("count", stream.Count),
				ContextElement("prevphoto", index > 0 ? stream[index - 1] : null),
				ContextElement("nextphoto", index + 1 < stream.Count ? stream[index + 1] : null) };
		}

		private XElement ContextElement(string name, StoredPhoto p)
		{
			if (p == null)
				return new XElement(name, new XAttribute("id", 0));
			return new XElement(name, new XAttribute("id", p.Id), new XAttribute("secret", p.Secret),
				new XAttribute("server", p.Server), new XAttribute("farm", p.Farm), new XAttribute("title", p.Title ?? string.Empty),
				new XAttribute("url", "/photos/" + store.OwnerOf(p).NSID + "/" + p.Id + "/"),
				new XAttribute("thumb", root + "farm" + p.Farm + "/" + p.Server + "/" + p.Id + "_" + p.Secret + "_s.jpg"));
		}

		// The tags of the file's EXIF block, plus its pixel size (40962, 40963) read from the image.
		private XElement ExifElement(StoredPhoto p)
		{
			XElement photo = new XElement("photo", new XAttribute("id", p.Id), new XAttribute("secret", p.Secret),
				new XAttribute("server", p.Server));
			using (System.Drawing.Image image = System.Drawing.Image.FromFile(Path.Combine(store.Folder, p.File)))
			{
				SortedDictionary<int, string> tags = new SortedDictionary<int, string>();
				foreach (PropertyItem item in image.PropertyItems)
				{
					// Only ASCII-typed property items (type 2) are kept, and every tag gets
					// tagspace EXIF, tagspaceid 0 and the label Tag plus its number, whereas
					// Flickr also returns tags of other types, each under its own tagspace and a
					// readable label.
					if (item.Type == 2 && item.Value != null)
						tags[item.Id] = Encoding.ASCII.GetString(item.Value).TrimEnd('\0');
				}
				tags[40962] = image.Width.ToString(CultureInfo.InvariantCulture);
				tags[40963] = image.Height.ToString(CultureInfo.InvariantCulture);
				foreach (KeyValuePair<int, string> tag in tags)
					photo.Add(new XElement("exif", new XAttribute("tagspace", "EXIF"), new XAttribute("tagspaceid", 0),
						new XAttribute("tag", tag.Key), new XAttribute("label", "Tag " + tag.Key),
						new XElement("raw", tag.Value), new XElement("clean", tag.Value)));
			}
			return photo;
		}

		private static List<string> SplitTags(string tags)
		{
			List<string> list = new List<string>();
			foreach (Match m in Regex.Matches(tags, "\"([^\"]*)\"|(\\S+)"))
				list.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
			return list;
		}

		private static string Clean(string tag)
		{
			StringBuilder clean = new StringBuilder();
			foreach (char c in tag.ToLowerInvariant())
				if (char.IsLetterOrDigit(c))
					clean.Append(c);
			return clean.ToString();
		}

		#endregion

		#region upload and images

		private string Upload(HttpListenerRequest request, bool replace)
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			string fileName = null;
			byte[] data = null;
			ParseMultipart(request, fields, ref fileName, ref data);
			try
			{
				if (data == null || data.Length == 0)
					throw new Fail(2, "No photo specified");
				using (System.Drawing.Image.FromStream(new MemoryStream(data))) { }
			}
			catch (ArgumentException)
			{
				throw new Fail(4, "Filetype was not recognised");
			}
			catch (Fail fail)
			{
				return new XElement("rsp", new XAttribute("stat", "fail"),
					new XElement("err", new XAttribute("code", fail.Code), new XAttribute("msg", fail.Message))).ToString();
			}

			lock (store)
			{
				StoredPhoto photo;
				string extension = Path.GetExtension(fileName ?? string.Empty);
				if (extension.Length == 0) extension = ".jpg";
				if (replace)
				{
					string id;
					fields.TryGetValue("photo_id", out id);
					photo = store.Find(id ?? string.Empty);
					if (photo == null)
						return new XElement("rsp", new XAttribute("stat", "fail"),
							new XElement("err", new XAttribute("code", 1), new XAttribute("msg", "Photo not found"))).ToString();
					File.Delete(Path.Combine(store.Folder, photo.File));
					photo.File = photo.Id + extension;
					photo.LastUpdate = Math.Max(Store.Now(), photo.LastUpdate + 1);
				}
				else
				{
					// Only the title and description fields are read; the tags and visibility
					// fields that Flickr's upload also takes are ignored here.
					string title, description;
					fields.TryGetValue("title", out title);
					fields.TryGetValue("description", out description);
					photo = store.NewPhoto(null, title ?? Path.GetFileNameWithoutExtension(fileName ?? string.Empty), description ?? string.Empty);
					photo.File = photo.Id + extension;
				}
				File.WriteAllBytes(Path.Combine(store.Folder, photo.File), data);
				store.Save();
				return new XElement("rsp", new XAttribute("stat", "ok"), new XElement("photoid", photo.Id)).ToString();
			}
		}

		private static void ParseMultipart(HttpListenerRequest request, Dictionary<string, string> fields, ref string fileName, ref byte[] data)
		{
			Match boundaryMatch = Regex.Match(request.ContentType ?? string.Empty, "boundary=\"?([^\";]+)\"?");
			MemoryStream body = new MemoryStream();
			request.InputStream.CopyTo(body);
			if (!boundaryMatch.Success)
				return;
			byte[] bytes = body.ToArray();
			byte[] boundary = Encoding.ASCII.GetBytes("--" + boundaryMatch.Groups[1].Value);
			int position = IndexOf(bytes, boundary, 0);
			while (position >= 0)
			{
				int start = position + boundary.Length;
				if (start + 2 > bytes.Length || (bytes[start] == '-' && bytes[start + 1] == '-'))
					break;
				int headersEnd = IndexOf(bytes, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
				int next = IndexOf(bytes, boundary, headersEnd);
				if (headersEnd < 0 || next < 0)
					break;
				string headers = Encoding.UTF8.GetString(bytes, start, headersEnd - start);
				int contentStart = headersEnd + 4;
				int contentLength = next - 2 - contentStart;
				string name = Regex.Match(headers, "name=\"([^\"]*)\"").Groups[1].Value;
				Match file = Regex.Match(headers, "filename=\"([^\"]*)\"");
				if (file.Success)
				{
					fileName = file.Groups[1].Value;
					data = new byte[contentLength];
					Array.Copy(bytes, contentStart, data, 0, contentLength);
				}
				else
				{
					fields[name] = Encoding.UTF8.GetString(bytes, contentStart, contentLength);
				}
				position = next;
			}
		}

		private static int IndexOf(byte[] bytes, byte[] pattern, int start)
		{
			for (int i = Math.Max(start, 0); i <= bytes.Length - pattern.Length; i++)
			{
				int j = 0;
				while (j < pattern.Length && bytes[i + j] == pattern[j])
					j++;
				if (j == pattern.Length)
					return i;
			}
			return -1;
		}

		// farm{farm}/{server}/{id}_{secret}[_{size}].{format}: s 75 square, t 100, m 240, none 500,
		// b 1024 (never enlarged), o the stored file itself.
		private void Image(HttpListenerContext context, string path)
		{
			Match m = Regex.Match(path, "^/farm(\\d+)/(\\d+)/(\\d+)_([0-9a-f]+)(?:_([stmbo]))?\\.(\\w+)$");
			StoredPhoto photo = null;
			if (m.Success)
			{
				lock (store)
					photo = store.Find(m.Groups[3].Value);
			}
			if (photo == null || photo.Secret != m.Groups[4].Value)
			{
				Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
				return;
			}
			string file = Path.Combine(store.Folder, photo.File);
			string size = m.Groups[5].Value;
			if (size == "o")
			{
				Reply(context, 200, "image/" + photo.Format, File.ReadAllBytes(file));
				return;
			}
			int longest = size == "s" ? 75 : size == "t" ? 100 : size == "m" ? 240 : size == "b" ? 1024 : 500;
			using (System.Drawing.Image source = System.Drawing.Image.FromFile(file))
			{
				Rectangle from = new Rectangle(0, 0, source.Width, source.Height);
				Size to;
				if (size == "s")
				{
					int side = Math.Min(source.Width, source.Height);
					from = new Rectangle((source.Width - side) / 2, (source.Height - side) / 2, side, side);
					to = new Size(longest, longest);
				}
				else
				{
					double scale = Math.Min(1.0, (double)longest / Math.Max(source.Width, source.Height));
					to = new Size(Math.Max(1, (int)(source.Width * scale)), Math.Max(1, (int)(source.Height * scale)));
				}
				using (Bitmap result = new Bitmap(to.Width, to.Height))
				{
					using (Graphics g = Graphics.FromImage(result))
						g.DrawImage(source, new Rectangle(Point.Empty, to), from, GraphicsUnit.Pixel);
					MemoryStream output = new MemoryStream();
					result.Save(output, ImageFormat.Jpeg);
					Reply(context, 200, "image/jpeg", output.ToArray());
				}
			}
		}

		#endregion
	}
}
