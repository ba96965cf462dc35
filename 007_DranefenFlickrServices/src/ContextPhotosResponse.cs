using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// The returned XML from the flickr.photos.getContext method.
	/// </summary>
	[Serializable]
	[XmlRoot("rsp", Namespace="", IsNullable=false)]
	public sealed class ContextPhotosResponse : ResponseBase
	{
		/// <summary>
		/// The previous photo in the current context.
		/// </summary>
		[XmlElement("prevphoto", Form=XmlSchemaForm.Unqualified)]
		public ContextPhoto PrevPhoto;
		/// <summary>
		/// The next photo in the current context.
		/// </summary>
		[XmlElement("nextphoto", Form=XmlSchemaForm.Unqualified)]
		public ContextPhoto NextPhoto;
	}
}
