/*
 * Collects the repeated tag child elements into an array of counted tags.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class PopularUserTagsLists
    {
        [XmlElement("tag")]
        public PopularUserTag[] Tags;
    }
}
