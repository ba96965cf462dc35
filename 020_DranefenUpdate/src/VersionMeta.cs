/*
 * Holds the XML-serialized descriptive data of a version: its content type, update level, release
 * time, description, comments and list of changes.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Dranefen.Update
{
	[Serializable()]
	public sealed class VersionMeta
	{
		[XmlElement("UpdateContentType")]
		public UpdateContentType UpdateType;

		[XmlElement("UpdateLevel")]
		public UpdateLevels UpdateLevel;

		[XmlElement("Released")]
		public DateTime Released = DateTime.MinValue;

		[XmlElement("Description")]
		public string Description = string.Empty;

		[XmlElement("Comments")]
		public string Comments = string.Empty;

		/// <summary>
		/// With only XmlArrayItem set, the container element takes the field name, Changes, and
		/// each entry is a Change element.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItem("Change")]
		public VersionChange[] Changes = new VersionChange[] {};
	}
}
