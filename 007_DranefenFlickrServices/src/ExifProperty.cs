using System;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// Class represents Exif properties for a single Exif property.
	/// </summary>
	[Serializable]
	public sealed class ExifProperty
	{
		/// <summary>
		/// The Exif TagSpace for the <see cref="Exif"/> object.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute("tagspace", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string TagSpace;
		/// <summary>
		/// The Exif TagSpaceId for the <see cref="Exif"/> object.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute("tagspaceid", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int TagSpaceID;
		/// <summary>
		/// The Exif Tag for the <see cref="Exif"/> object.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute("tag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int Tag;
		/// <summary>
		/// The Exif Label for the <see cref="Exif"/> object.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute("label", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Label;
		/// <summary>
		/// The raw Exif property value.
		/// </summary>
		[System.Xml.Serialization.XmlElement("raw", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Raw;
		/// <summary>
		/// The human-readable property value.
		/// </summary>
		[System.Xml.Serialization.XmlElement("clean", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Clean;
	}
}
