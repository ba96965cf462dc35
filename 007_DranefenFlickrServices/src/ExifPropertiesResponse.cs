using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// Class representing an XML response.
	/// </summary>
	[Serializable]
	[XmlRoot("rsp", Namespace="", IsNullable=false)]
	public sealed class ExifPropertiesResponse : ResponseBase
	{
		/// <summary>
		/// Public properties for the <see cref="Exif"/> photo.
		/// </summary>
		[XmlElement("photo", Form=XmlSchemaForm.Unqualified)]
		public ExifProperties ExifProperties;
	}
}
