/*
 * Holds the id and url attributes of a photoset element as strings, as read by XmlSerializer.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class PhotoSet
    {
        [XmlAttribute("id")]
        public string ID;
        [XmlAttribute("url")]
        public string Url;
    }
}
