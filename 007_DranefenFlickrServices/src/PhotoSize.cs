/*
 * Maps one size element: its label, its pixel width and height, and its source and url strings.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class PhotoSize
    {
        [XmlAttribute("label")]
        public string Label;
        /// <summary>
        /// Width and height must be integer text, or deserialization fails.
        /// </summary>
        [XmlAttribute("width")]
        public int Width;
        [XmlAttribute("height")]
        public int Height;
        [XmlAttribute("source")]
        public string Source;
        [XmlAttribute("url")]
        public string Url;
    }
}
