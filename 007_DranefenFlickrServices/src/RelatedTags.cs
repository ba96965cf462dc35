/*
 * Maps a tags element: its source attribute and the text of each tag child.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class RelatedTags
    {
        [XmlAttribute("source")]
        public string Source;
        [XmlElement("tag")]
        public SimpleValue[] Tags;
    }
}
