/*
 * Maps a photoset element's attributes and its title and description child elements into fields.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class PhotoSetDetails
    {
        [XmlAttribute("id")]
        public string ID;
        [XmlAttribute("owner")]
        public string Owner;
        [XmlAttribute("primary")]
        public string Primary;
        /// <summary>
        /// The photos attribute must be integer text for deserialization to succeed. It stays 0
        /// when the attribute is absent.
        /// </summary>
        [XmlAttribute("photos")]
        public int Photos;
        [XmlElement("title")]
        public SimpleValue Title;
        [XmlElement("description")]
        public SimpleValue Description;

    }
}
