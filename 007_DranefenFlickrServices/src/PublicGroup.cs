/*
 * Maps a group element's attributes and builds the group's web page Uri from its NSID.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class PublicGroup
    {
        [XmlAttribute("nsid")]
        public string NSID;
        [XmlAttribute("name")]
        public string Name;
        [XmlAttribute("admin")]
        public int Admin;
        [XmlAttribute("eighteenplus")]
        public int EighteenPlus;

        [XmlIgnore]
        public Uri GroupUrl
        { 
            // Builds a new Uri on each read by appending groups/{nsid}/ to
            // FlickrConnector.BaseWebUrl. A null NSID formats as empty, which gives groups//. The
            // Uri constructor throws if the combined text is not an absolute URI.
            get { return new Uri(string.Format(FlickrConnector.BaseWebUrl+"groups/{0}/", NSID)); }
        }
    }
}
