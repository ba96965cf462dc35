using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// The dates element of a photo's info: posted and last update as Unix times, taken as a
	/// "yyyy-MM-dd HH:mm:ss" text.
	/// </summary>
	[Serializable]
	public sealed class PhotoDates
	{
		[XmlAttribute("posted")]
		public string RawPosted;
		[XmlAttribute("taken")]
		public string RawTaken;
		[XmlAttribute("takengranularity")]
		public Granularity TakenGranularity = Granularity.NotSpeficied;
		[XmlAttribute("lastupdate")]
		public string RawLastUpdate;

		public DateTime Posted { get { return Flickr.FromUnixTime(RawPosted); } }
		public DateTime Taken { get { return Flickr.ParseDateTaken(RawTaken); } }
		public DateTime LastUpdate { get { return Flickr.FromUnixTime(RawLastUpdate); } }
	}
}
