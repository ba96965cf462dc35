/*
 * Maps a tag element: its clean attribute, and the text of every raw child element, in order.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class RawTag
    {
        [XmlAttribute("clean")]
        public string Clean;
        [XmlElement("raw")] 
        public SimpleValue[] RawValues;
    }
}
