/*
 * Maps a who element: its id attribute plus a nested tags element holding the counted tags.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class PopularUserTags
    {
        [XmlAttribute("id")]
        public string ID;
        [XmlElement("tags")]
        public PopularUserTagsLists TagsList;
    }
}
