using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// The previous or next photo of photos.getContext; id "0" when there is none.
	/// </summary>
	[Serializable]
	public sealed class ContextPhoto
	{
		[XmlAttribute("id")]
		public string ID;
		[XmlAttribute("secret")]
		public string Secret;
		[XmlAttribute("server")]
		public int Server;
		[XmlAttribute("farm")]
		public int Farm;
		[XmlAttribute("title")]
		public string Title;
		[XmlAttribute("url")]
		public string Url;
		[XmlAttribute("thumb")]
		public string Thumb;
	}

	/// <summary>
	/// The two neighbours of a photo in its owner's stream.
	/// </summary>
	public sealed class ContextPhotos
	{
		public ContextPhoto PrevPhoto;
		public ContextPhoto NextPhoto;
	}
}
