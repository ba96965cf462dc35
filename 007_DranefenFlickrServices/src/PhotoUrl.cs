/*
 * Maps a url element: its type attribute, with the element's inner text as Url.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    
    [Serializable]
    public sealed class PhotoUrl
    {
        [XmlAttribute("type")]
        public string Type;
        [XmlText]
        public string Url;
    }
}
