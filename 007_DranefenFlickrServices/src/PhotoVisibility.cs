/*
 * Maps visibility attributes as booleans. XmlSerializer accepts true, false, 1 or 0 for each one.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class PhotoVisibility
    {
        [XmlAttribute("ispublic")]
        public bool IsPublic;
        [XmlAttribute("isfamily")]
        public bool IsFamily;
        [XmlAttribute("isfriend")]
        public bool IsFriend;
    }
}
