/*
 * Maps a tag element: its id, author and raw attributes become fields, and its inner text becomes
 * Tag.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public class PhotoTag
    {
        [XmlAttribute("id")]
        public string ID;
        [XmlAttribute("author")]
        public string Author;
        [XmlAttribute("raw")]
        public string Raw;
        [XmlText]
        public string Tag;
    }
}
