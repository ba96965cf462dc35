/*
 * XML shapes for the favourites reply: the rsp root holds one photo element, and that element's
 * person children become Persons.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// The people who favourited a photo (photos.getFavorites), one page.
	/// </summary>
	[Serializable]
	public sealed class PhotoFavorites : PageDetails1
	{
		[XmlAttribute("id")]
		public string ID;
		[XmlElement("person")]
		public PhotoFavorite[] Persons;
	}

	[Serializable]
	public sealed class PhotoFavorite
	{
		[XmlAttribute("nsid")]
		public string NSID;
		[XmlAttribute("username")]
		public string UserName;
		/// <summary>
		/// Kept as the raw attribute text; nothing here turns it into a date.
		/// </summary>
		[XmlAttribute("favedate")]
		public string RawFaveDate;
	}

	[Serializable]
	[XmlRoot("rsp", Namespace = "", IsNullable = false)]
	public sealed class PhotoFavoritesResponse : ResponseBase
	{
		[XmlElement("photo")]
		public PhotoFavorites Favorites;
	}
}
