/*
 * Collects the repeated size children of a sizes element into one array.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class PhotoSizes
    {
        [XmlElement("size")]
        public PhotoSize[] Sizes;
    }
}
