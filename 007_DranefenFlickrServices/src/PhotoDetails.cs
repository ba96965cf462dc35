/*
 * One photo entry of a list reply, filled from the photo element's attributes by XmlSerializer.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// A photo in a page of photos (photos.search, people.getPublicPhotos, favorites.getList, ...).
	/// </summary>
	[Serializable]
	public sealed class PhotoDetails : IPhotoID
	{
		/// <summary>
		/// A property, unlike the other members, so that the class can serve as an IPhotoID in a
		/// page's PhotoIDCollection.
		/// </summary>
		[XmlAttribute("id")]
		public string ID { get; set; }
		[XmlAttribute("owner")]
		public string Owner;
		[XmlAttribute("secret")]
		public string Secret;
		[XmlAttribute("server")]
		public int Server;
		[XmlAttribute("farm")]
		public int Farm;
		[XmlAttribute("title")]
		public string Title;
		[XmlAttribute("ispublic")]
		public int IsPublic;
		[XmlAttribute("isfriend")]
		public int IsFriend;
		[XmlAttribute("isfamily")]
		public int IsFamily;
	}
}
