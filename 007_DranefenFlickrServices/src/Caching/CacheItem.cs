global using CacheItem = Dranefen.FlickrServices.Caching.CacheItem;

using System;
using System.IO;
using Dranefen.FlickrServices.Caching;

namespace Dranefen.FlickrServices.Caching
{
	/// <summary>
	/// Kind of content a cache item holds; Text is a reply in UTF-8.
	/// </summary>
	internal enum CacheContentType : byte
	{
		Text = 1
	}
}

namespace Dranefen.FlickrServices.Caching
{
	/// <summary>
	/// One cached reply: the request it answers (as a key), its
	/// bytes, lifetime and the call it belongs to. It is kept as one file in the cache folder.
	/// </summary>
	internal sealed class CacheItem
	{
		private string folder;
		private string key;
		private TimeSpan lifetime;
		private DateTime created;
		private byte[] data;
		private CacheContentType contentType;
		private string callKey;
		private string callId;

		public CacheItem(string folder, string request, TimeSpan lifetime, byte[] data, CacheContentType contentType)
			: this(folder, CacheUtility.CreateKey(request), lifetime, DateTime.Now, data, contentType)
		{
		}

		private CacheItem(string folder, string key, TimeSpan lifetime, DateTime created, byte[] data, CacheContentType contentType)
		{
			this.folder = folder;
			this.key = key;
			this.lifetime = lifetime;
			this.created = created;
			this.data = data;
			this.contentType = contentType;
		}

		/// <summary>Content type.</summary>
		public CacheContentType GetContentType() { return contentType; }

		/// <summary>Content bytes.</summary>
		public byte[] GetData() { return data; }

		public string GetKey() { return key; }

		public string GetFileName() { return CacheUtility.FilePrefix + "_" + key + CacheUtility.FileExtension; }

		public long GetSize() { return data == null ? 0 : data.Length; }

		public string GetCallKey() { return callKey; }

		public string GetCallId() { return callId; }

		public TimeSpan GetLifetime() { return lifetime; }

		public DateTime GetExpiration()
		{
			if (lifetime == TimeSpan.MaxValue || DateTime.MaxValue - created < lifetime)
				return DateTime.MaxValue;
			return created + lifetime;
		}

		public void SetCall(string callKey, string callId)
		{
			this.callKey = callKey;
			this.callId = callId;
		}

		/// <summary>
		/// Writes the item to its file in the cache folder.
		/// </summary>
		public void Save()
		{
			using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(folder, GetFileName()))))
			{
				writer.Write(key);
				writer.Write(lifetime.Ticks);
				writer.Write(created.Ticks);
				writer.Write((byte)contentType);
				writer.Write(callKey ?? string.Empty);
				writer.Write(callId ?? string.Empty);
				writer.Write(data.Length);
				writer.Write(data);
			}
		}

		/// <summary>
		/// Reads an item back from its file; null when the file is not a cache item.
		/// </summary>
		public static CacheItem Load(string path)
		{
			try
			{
				using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
				{
					string key = reader.ReadString();
					TimeSpan lifetime = TimeSpan.FromTicks(reader.ReadInt64());
					DateTime created = new DateTime(reader.ReadInt64());
					CacheContentType contentType = (CacheContentType)reader.ReadByte();
					string callKey = reader.ReadString();
					string callId = reader.ReadString();
					byte[] data = reader.ReadBytes(reader.ReadInt32());
					CacheItem item = new CacheItem(Path.GetDirectoryName(path), key, lifetime, created, data, contentType);
					if (callKey.Length > 0)
						item.SetCall(callKey, callId);
					return item;
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
