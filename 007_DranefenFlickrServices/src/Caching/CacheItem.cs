global using CacheItem = SfpPIqEtVjxKTODEY5.HauR6a9g0PIeH2rXtQ;

using System;
using System.IO;
using Dranefen.FlickrServices.Caching;

namespace ELNuYdo7ME2XwL1900
{
	/// <summary>
	/// Kind of content a cache item holds; qHaEuR6ag is text (a reply in UTF-8).
	/// </summary>
	internal enum sWP1155muqHSFMFLVy : byte
	{
		qHaEuR6ag = 1
	}
}

namespace SfpPIqEtVjxKTODEY5
{
	using ELNuYdo7ME2XwL1900;

	/// <summary>
	/// One cached reply (CacheItem in the caching code): the request it answers (as a key), its
	/// bytes, lifetime and the call it belongs to. It is kept as one file in the cache folder.
	/// </summary>
	internal sealed class HauR6a9g0PIeH2rXtQ
	{
		private string folder;
		private string key;
		private TimeSpan lifetime;
		private DateTime created;
		private byte[] data;
		private sWP1155muqHSFMFLVy contentType;
		private string callKey;
		private string callId;

		public HauR6a9g0PIeH2rXtQ(string folder, string request, TimeSpan lifetime, byte[] data, sWP1155muqHSFMFLVy contentType)
			: this(folder, CacheUtility.CreateKey(request), lifetime, DateTime.Now, data, contentType)
		{
		}

		private HauR6a9g0PIeH2rXtQ(string folder, string key, TimeSpan lifetime, DateTime created, byte[] data, sWP1155muqHSFMFLVy contentType)
		{
			this.folder = folder;
			this.key = key;
			this.lifetime = lifetime;
			this.created = created;
			this.data = data;
			this.contentType = contentType;
		}

		/// <summary>Content type.</summary>
		public sWP1155muqHSFMFLVy ai() { return contentType; }

		/// <summary>Content bytes.</summary>
		public byte[] XwLA1900l() { return data; }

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
		public static HauR6a9g0PIeH2rXtQ Load(string path)
		{
			try
			{
				using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
				{
					string key = reader.ReadString();
					TimeSpan lifetime = TimeSpan.FromTicks(reader.ReadInt64());
					DateTime created = new DateTime(reader.ReadInt64());
					sWP1155muqHSFMFLVy contentType = (sWP1155muqHSFMFLVy)reader.ReadByte();
					string callKey = reader.ReadString();
					string callId = reader.ReadString();
					byte[] data = reader.ReadBytes(reader.ReadInt32());
					HauR6a9g0PIeH2rXtQ item = new HauR6a9g0PIeH2rXtQ(Path.GetDirectoryName(path), key, lifetime, created, data, contentType);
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
