/*
 * XML shapes of a member's profile and its reply wrappers, filled by XmlSerializer from the rsp
 * root; dates arrive as text and become DateTime only when read.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// A member's profile (people.getInfo).
	/// </summary>
	[Serializable]
	public sealed class Person
	{
		[XmlAttribute("nsid")]
		public string ID;
		/// <summary>
		/// Read as a number from the ispro attribute, not as a bool.
		/// </summary>
		[XmlAttribute("ispro")]
		public int IsPro;
		[XmlElement("username")]
		public string UserName;
		[XmlElement("realname")]
		public string RealName;
		[XmlElement("location")]
		public string Location;
		[XmlElement("photosurl")]
		public string PhotosUrl;
		[XmlElement("profileurl")]
		public string ProfileUrl;
		[XmlElement("photos")]
		public PersonPhotos Photos;
	}

	/// <summary>
	/// The photos element of a profile: first upload (Unix time), first taken date, count.
	/// </summary>
	[Serializable]
	public sealed class PersonPhotos
	{
		[XmlElement("firstdate")]
		public string RawFirstDate;
		[XmlElement("firstdatetaken")]
		public string RawFirstDateTaken;
		[XmlElement("count")]
		public int Count;

		/// <summary>
		/// Both give DateTime.MinValue when the text is missing; FirstDate reads seconds since 1970
		/// as local time, while FirstDateTaken throws FormatException unless the text is exactly
		/// yyyy-MM-dd HH:mm:ss.
		/// </summary>
		public DateTime FirstDate { get { return Flickr.FromUnixTime(RawFirstDate); } }
		public DateTime FirstDateTaken { get { return Flickr.ParseDateTaken(RawFirstDateTaken); } }
	}

	[Serializable]
	[XmlRoot("rsp", Namespace = "", IsNullable = false)]
	public sealed class PersonResponse : ResponseBase
	{
		[XmlElement("person")]
		public Person Person;
	}

	/// <summary>
	/// Reply of urls.getUserProfile.
	/// </summary>
	[Serializable]
	[XmlRoot("rsp", Namespace = "", IsNullable = false)]
	public sealed class UserUrlResponse : ResponseBase
	{
		[XmlElement("user")]
		public FlickrUrl FlickrUrl;
	}
}
