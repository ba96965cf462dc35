using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// The owner element of a photo's info.
	/// </summary>
	[Serializable]
	public sealed class PhotoOwner
	{
		[XmlAttribute("nsid")]
		public string NSID;
		[XmlAttribute("username")]
		public string UserName;
		[XmlAttribute("realname")]
		public string RealName;
		[XmlAttribute("location")]
		public string Location;
	}
}
