// Stand-in for the Flickr web service: the store it serves from. A folder of photo files plus
// store.xml (one account, the photos' titles, dates, visibility, permissions, tags, notes,
// comments, favourites and sets). Image files found in the folder and not yet in store.xml join
// it as public photos of the account; those in a sub-folder join as public photos of another
// member named after the sub-folder. Every change is written back at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace FlickrService
{
	[XmlRoot("store")]
	public sealed class Store
	{
		public string NSID = "10000001@N00";
		public string UserName = "standin";
		public string RealName = "Stand In";
		public string Location = "127.0.0.1";
		public string Token = "10000001-standintoken";
		public string Perms = "delete";
		public int IsPro = 1;
		public long NextId = 1000001;
		[XmlElement("photo")]
		public List<StoredPhoto> Photos = new List<StoredPhoto>();
		[XmlElement("set")]
		public List<StoredSet> Sets = new List<StoredSet>();
		[XmlElement("member")]
		public List<StoredMember> Members = new List<StoredMember>();

		[XmlIgnore]
		public string Folder;

		private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		private static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };

		public static long Now()
		{
			return ToUnix(DateTime.UtcNow);
		}

		public static long ToUnix(DateTime date)
		{
			return (long)(date.ToUniversalTime() - Epoch).TotalSeconds;
		}

		public static Store Open(string folder)
		{
			Directory.CreateDirectory(folder);
			string path = Path.Combine(folder, "store.xml");
			Store store;
			if (File.Exists(path))
			{
				using (FileStream stream = File.OpenRead(path))
					store = (Store)new XmlSerializer(typeof(Store)).Deserialize(stream);
			}
			else
			{
				store = new Store();
			}
			store.Folder = folder;

			store.AddFiles(folder, null);
			foreach (string sub in Directory.GetDirectories(folder))
			{
				string name = Path.GetFileName(sub);
				StoredMember member = store.Member(name);
				if (member == null)
				{
					member = new StoredMember();
					member.NSID = store.NewId() + "@N00";
					member.UserName = name;
					store.Members.Add(member);
				}
				store.AddFiles(sub, member.NSID);
			}
			store.Save();
			return store;
		}

		// The image files of a folder not yet in the store join it as photos of the owner (null: the account).
		private void AddFiles(string folder, string owner)
		{
			List<string> files = new List<string>(Directory.GetFiles(folder));
			files.Sort(StringComparer.Ordinal);
			foreach (string file in files)
			{
				string name = file.Substring(Folder.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/');
				if (Array.IndexOf(ImageExtensions, Path.GetExtension(name).ToLowerInvariant()) < 0)
					continue;
				if (Photos.Exists(delegate(StoredPhoto p) { return p.File == name; }))
					continue;
				DateTime written = File.GetLastWriteTimeUtc(file);
				StoredPhoto photo = NewPhoto(name, Path.GetFileNameWithoutExtension(name), string.Empty);
				photo.Owner = owner;
				photo.Posted = ToUnix(written);
				photo.Taken = written.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
				photo.LastUpdate = photo.Posted;
			}
		}

		/// <summary>The account or another member, by id or name; null when there is none.</summary>
		public StoredMember Member(string idOrName)
		{
			if (idOrName == NSID || idOrName == UserName)
			{
				StoredMember account = new StoredMember();
				account.NSID = NSID;
				account.UserName = UserName;
				account.RealName = RealName;
				account.Location = Location;
				account.IsPro = IsPro;
				return account;
			}
			return Members.Find(delegate(StoredMember m) { return m.NSID == idOrName || m.UserName == idOrName; });
		}

		public StoredMember OwnerOf(StoredPhoto photo)
		{
			return Member(photo.Owner ?? NSID);
		}

		public StoredPhoto NewPhoto(string file, string title, string description)
		{
			StoredPhoto photo = new StoredPhoto();
			photo.Id = NewId();
			photo.Secret = NewSecret();
			photo.File = file;
			photo.Title = title;
			photo.Description = description;
			photo.IsPublic = 1;
			photo.PermComment = 3;
			photo.PermAddMeta = 2;
			photo.Posted = Now();
			photo.Taken = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			photo.LastUpdate = photo.Posted;
			Photos.Add(photo);
			return photo;
		}

		public string NewId()
		{
			return (NextId++).ToString(CultureInfo.InvariantCulture);
		}

		public string NewSecret()
		{
			return Guid.NewGuid().ToString("N").Substring(0, 10);
		}

		public void Save()
		{
			string path = Path.Combine(Folder, "store.xml");
			using (FileStream stream = File.Create(path))
				new XmlSerializer(typeof(Store)).Serialize(stream, this);
		}

		/// <summary>A photo that is in the store and not deleted; null otherwise.</summary>
		public StoredPhoto Find(string id)
		{
			return Photos.Find(delegate(StoredPhoto p) { return p.Id == id && !p.Deleted; });
		}

		/// <summary>The account's photos in stream order (newest first).</summary>
		public List<StoredPhoto> Stream()
		{
			return Stream(NSID);
		}

		/// <summary>A member's photos (null: everyone's) in stream order (newest first).</summary>
		public List<StoredPhoto> Stream(string owner)
		{
			List<StoredPhoto> list = Photos.FindAll(delegate(StoredPhoto p) { return !p.Deleted && (owner == null || (p.Owner ?? NSID) == owner); });
			list.Sort(delegate(StoredPhoto a, StoredPhoto b)
			{
				int order = b.Posted.CompareTo(a.Posted);
				return order != 0 ? order : string.CompareOrdinal(b.Id, a.Id);
			});
			return list;
		}
	}

	public sealed class StoredPhoto
	{
		[XmlAttribute] public string Id;
		[XmlAttribute] public string Secret;
		[XmlAttribute] public int Server = 1;
		[XmlAttribute] public int Farm = 1;
		[XmlAttribute] public string File;
		[XmlAttribute] public string Owner;
		[XmlAttribute] public int IsPublic;
		[XmlAttribute] public int IsFriend;
		[XmlAttribute] public int IsFamily;
		[XmlAttribute] public int PermComment;
		[XmlAttribute] public int PermAddMeta;
		[XmlAttribute] public long Posted;
		[XmlAttribute] public string Taken;
		[XmlAttribute] public int TakenGranularity;
		[XmlAttribute] public long LastUpdate;
		[XmlAttribute] public int Views;
		[XmlAttribute] public bool Favourite;
		[XmlAttribute] public bool Deleted;
		public string Title;
		public string Description;
		[XmlElement("tag")] public List<StoredTag> Tags = new List<StoredTag>();
		[XmlElement("note")] public List<StoredNote> Notes = new List<StoredNote>();
		[XmlElement("comment")] public List<StoredComment> Comments = new List<StoredComment>();

		public string Format
		{
			get { return System.IO.Path.GetExtension(File).TrimStart('.').ToLowerInvariant(); }
		}
	}

	public sealed class StoredMember
	{
		[XmlAttribute] public string NSID;
		[XmlAttribute] public string UserName;
		[XmlAttribute] public string RealName;
		[XmlAttribute] public string Location;
		[XmlAttribute] public int IsPro;
	}

	public sealed class StoredTag
	{
		[XmlAttribute] public string Id;
		[XmlAttribute] public string Raw;
		[XmlText] public string Clean;
	}

	public sealed class StoredNote
	{
		[XmlAttribute] public string Id;
		[XmlAttribute] public int X;
		[XmlAttribute] public int Y;
		[XmlAttribute] public int W;
		[XmlAttribute] public int H;
		[XmlText] public string Text;
	}

	public sealed class StoredComment
	{
		[XmlAttribute] public string Id;
		[XmlAttribute] public long Created;
		[XmlText] public string Text;
	}

	public sealed class StoredSet
	{
		[XmlAttribute] public string Id;
		[XmlAttribute] public string Primary;
		public string Title;
		[XmlElement("photo")] public List<string> PhotoIds = new List<string>();
	}
}
