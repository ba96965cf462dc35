/*
 * Maps a who element: its id attribute and a nested tags list.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class RawTags
    {
        [XmlAttribute("id")]
        public string ID;
        [XmlElement("tags")]
        public RawTagsLists TagsList;
    }
}
