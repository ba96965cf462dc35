using System;
using System.Web;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// Class represents Exif properties for a single Exif property.
	/// </summary>
	[Serializable]
	public sealed class ExifProperties
	{
		/// <summary>
		/// ID of the photo.
		/// </summary>
		[XmlAttribute("id", Form=XmlSchemaForm.Unqualified)]
		public string ID;
		/// <summary>
		/// Secret of the photo.
		/// </summary>
		[XmlAttribute("secret", Form=XmlSchemaForm.Unqualified)]
		public string Secret;
		/// <summary>
		/// Server number of the photo.
		/// </summary>
		[XmlAttribute("server", Form=XmlSchemaForm.Unqualified)]
		public int Server;
		/// <summary>
		/// Array of Exif properties attached to the photo.
		/// </summary>
		[XmlElement("exif", Form=XmlSchemaForm.Unqualified)]
		public ExifProperty[] Properties;
	}
}
