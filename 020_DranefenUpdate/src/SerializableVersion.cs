using System;
using System.Xml.Serialization;

namespace Dranefen.Update
{
	/// <summary>
	/// A System.Version that XmlSerializer can write and read (as its text, e.g. 1.2.3.4).
	/// </summary>
	[Serializable()]
	public sealed class SerializableVersion
	{
		public static readonly SerializableVersion Empty = new SerializableVersion();

		[XmlIgnore]
		public Version Version;

		public SerializableVersion() {
		}

		public SerializableVersion(Version version) {
			this.Version = version;
		}

		[XmlText]
		public string Value
		{
			get {
				return this.Version == null ? string.Empty : this.Version.ToString();
			}
			set {
				this.Version = string.IsNullOrEmpty(value) ? null : new Version(value);
			}
		}
	}
}
