/*
 * Maps one tag element: its count attribute as an integer and its inner text as Tag.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class PopularUserTag
    {
        [XmlAttribute("count")]
        public int Count;
        [XmlText]
        public string Tag;
    }
}
