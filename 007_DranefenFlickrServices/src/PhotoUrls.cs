/*
 * Collects the repeated url child elements into the Urls array.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class PhotoUrls
    {
        [XmlElement("url")]
        public PhotoUrl[] Urls;
    }
}
