/*
 * Groups the files and registry values of a version. They serialize as a Files list of File
 * elements and a Registry list of RegistryValue elements.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.Update
{
	[Serializable()]
	public sealed class VersionContent
	{
		[System.Xml.Serialization.XmlArray("Files"),
		System.Xml.Serialization.XmlArrayItem("File")]
		public VersionFile[] Files = new VersionFile[]{};

		[System.Xml.Serialization.XmlArray("Registry"),
		System.Xml.Serialization.XmlArrayItem("RegistryValue")]
		public VersionRegistryValue[] Registry = new VersionRegistryValue[]{};
	}
}
