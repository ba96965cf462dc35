/*
 * Describes one XML-serialized file of a version: its name, folder, hash, size, version and
 * compression settings. Files are matched by FullName, ordered by FullName, and their versions
 * compared by MD5Hash. Through IRestorable, Backup copies the current file into memory before it
 * is updated or deleted. Restore then writes it back, or removes a newly added file. RemoveBackup
 * frees the copy, so the expected call order is Backup, then Restore or RemoveBackup.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Dranefen.General.Compression;

namespace Dranefen.Update
{
	[Serializable()]
	public sealed class VersionFile : IRestorable, IVersionComparable, IComparable
	{
		/// <summary>
		/// Set only when Backup succeeded, or when the state is Added. Restore does nothing while
		/// it is false.
		/// </summary>
		private bool _backedUp = false;
		/// <summary>
		/// In-memory copy of the file's bytes, filled by Backup for the Updated and Deleted states.
		/// </summary>
		private MemoryStream _fileData = null;

		public static readonly string ApplicationFolderParameter = StringHelper.DecodeBase64Unicode("JQBBAFAAUABMAEkAQwBBAFQASQBPAE4AXwBGAE8ATABEAEUAUgAlAA==");
		public static readonly string ConfigurationFolderParameter = StringHelper.DecodeBase64Unicode("JQBDAE8ATgBGAEkARwBVAFIAQQBUAEkATwBOAF8ARgBPAEwARABFAFIAJQA=");

		[XmlElement("Compressed")]
		public bool Compressed;

		[XmlElement("CompressionMethod")]
		public CompressionMethod CompressionMethod;

		[XmlElement("Name")]
		public string Name = string.Empty;

		[XmlElement("MD5Hash")]
		public string MD5Hash = string.Empty;

		[XmlElement("LocalPath")]
		public string LocalPath = string.Empty;

		[XmlElement("DownloadPath")]
		public string DownloadPath = string.Empty;

		[XmlElement("Size")]
		public long Size = 0;

		[XmlElement("Version")]
		public SerializableVersion Version = SerializableVersion.Empty;

		[XmlElement("Modified")]
		public DateTime Modified = DateTime.MinValue;

		public VersionFile() {
		}

		/// <summary>
		/// Passes false and 0 through, so a file built this way is uncompressed and its
		/// CompressionMethod is the enum's zero value.
		/// </summary>
		public VersionFile(string localPath, string downloadPath, string name, long size, string md5Hash, SerializableVersion version, DateTime modified)
			: this(localPath, downloadPath, false, 0, name, size, md5Hash, version, modified)
		{	
		}

		public VersionFile(string localPath, string downloadPath, bool compressed, CompressionMethod compressionMethod, string name, long size, string md5Hash, SerializableVersion version, DateTime modified) {
			this.Name = name;
			this.Compressed = compressed;
			this.CompressionMethod = compressionMethod;
			this.LocalPath = localPath;
			this.DownloadPath = downloadPath;
			this.Size = size;
			this.MD5Hash = md5Hash;
			this.Version = version;
			this.Modified = modified;
		}

		[XmlIgnore]
		public string FullName
		{
			get
			{
				// If Name is an absolute path, Path.Combine returns Name alone and LocalPath is
				// ignored.
				return Path.Combine(this.LocalPath, this.Name);
			}
		}

		#region IVersionComparable Members

		string IVersionComparable.Type 
		{
			get {
				return StringHelper.DecodeBase64Unicode("RgBpAGwAZQA=");
			}
		}

		string IVersionComparable.Id 
		{
			get {
				return this.FullName;
			}
		}

		/// <summary>
		/// Two files count as the same version when their MD5Hash strings compare equal (result 0).
		/// Any nonzero result means the content differs. Passing a non-VersionFile throws
		/// ArgumentException.
		/// </summary>
		int IVersionComparable.CompareVersionTo(IVersionComparable versionObject)
		{
			if (versionObject is VersionFile) {
				return this.MD5Hash.CompareTo((versionObject as VersionFile).MD5Hash);
			}

			throw new ArgumentException(StringHelper.DecodeBase64Unicode("VgBhAGwAdQBlACAAaQBzACAAbgBvAHQAIABWAGUAcgBzAGkAbwBuAEYAaQBsAGUA"));
		}

		#endregion

		#region IComparable Members

		/// <summary>
		/// Sort order is by FullName, the same value used as the IVersionComparable Id.
		/// </summary>
		public int CompareTo(object obj) {
			if (obj is VersionFile) {
				return this.FullName.CompareTo((obj as VersionFile).FullName);
			}

			throw new ArgumentException(StringHelper.DecodeBase64Unicode("VgBhAGwAdQBlACAAaQBzACAAbgBvAHQAIABWAGUAcgBzAGkAbwBuAEYAaQBsAGUA"));
		}

		#endregion

		#region IRestorable Members

		/// <summary>
		/// Runs only while no backup is held, so repeated calls keep the first snapshot. For
		/// Updated or Deleted, the whole file is copied into memory in 16384-byte chunks. If the
		/// file does not exist, the flag stays false and a later Restore does nothing. Added only
		/// sets the flag, because restoring it means deleting the file. Unchanged does nothing. Any
		/// exception clears both fields, leaving no backup.
		/// </summary>
		void IRestorable.Backup(VersionObjectState state) {
			if (!_backedUp) {
				try {
					if (state == VersionObjectState.Deleted || state == VersionObjectState.Updated) {
						if (File.Exists(this.FullName)) {
							_fileData = new MemoryStream();

							FileStream sourceStream = new FileStream(this.FullName, FileMode.Open, FileAccess.Read, FileShare.Read);

							byte[] buffer = new byte[16384];
							int read = 0;

							while ((read = sourceStream.Read(buffer, 0, 16384)) > 0) {
								_fileData.Write(buffer, 0, read);
							}

							sourceStream.Close();

							_backedUp = true;
						}
					}
					else if (state == VersionObjectState.Added) {
						_backedUp = true;
					}
				}
				catch {
					_backedUp = false;
					_fileData = null;
				}
			}
		}

		/// <summary>
		/// FileMode.Create truncates or creates the target. Seeking to the start is required
		/// because Backup leaves the memory stream's position at its end, and without the seek
		/// nothing would be copied. For Added, the file is deleted only if it exists.
		/// </summary>
		void IRestorable.Restore(VersionObjectState state) {
			if (_backedUp) {
				if (state == VersionObjectState.Updated || state == VersionObjectState.Deleted) {
					FileStream targetStream = new FileStream(this.FullName, FileMode.Create, FileAccess.Write, FileShare.Read);

					byte[] buffer = new byte[16384];
					int read = 0;

					_fileData.Seek(0, SeekOrigin.Begin);
					while ((read = _fileData.Read(buffer, 0, 16384)) > 0) {
						targetStream.Write(buffer, 0, read);
					}

					targetStream.Close();
				}
				else if (state == VersionObjectState.Added) {
					if (File.Exists(this.FullName)) {
						File.Delete(this.FullName);
					}
				}
			}
		}

		/// <summary>
		/// After this call _backedUp is false, so a later Backup takes a fresh snapshot and Restore
		/// becomes a no-op until then.
		/// </summary>
		void IRestorable.RemoveBackup(VersionObjectState state) {
			if (_backedUp) {
				if (_fileData != null) {
					_fileData.Dispose();
				}

				_backedUp = false;
			}
		}

		#endregion
	}
}
