/*
 * Collects the repeated tag elements into an array of RawTag entries.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class RawTagsLists
    {
        [XmlElement("tag")]
        public RawTag[] Tags;
    }
}
