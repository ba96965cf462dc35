using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// The notes element of a photo's info.
	/// </summary>
	[Serializable]
	public sealed class PhotoNotes
	{
		[XmlElement("note")]
		public PhotoNote[] Notes;
	}

	/// <summary>
	/// A note: a rectangle on the photo with a text.
	/// </summary>
	[Serializable]
	public sealed class PhotoNote
	{
		[XmlAttribute("id")]
		public string ID;
		[XmlAttribute("author")]
		public string Author;
		[XmlAttribute("authorname")]
		public string AuthorName;
		[XmlAttribute("x")]
		public int x;
		[XmlAttribute("y")]
		public int y;
		[XmlAttribute("w")]
		public int w;
		[XmlAttribute("h")]
		public int h;
		[XmlText]
		public string Note;
	}
}
