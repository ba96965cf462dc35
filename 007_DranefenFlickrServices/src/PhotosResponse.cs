/*
 * Deserialization root for an rsp document containing a photos element of photo entries.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    [XmlRoot("rsp", Namespace = "", IsNullable = false)]
    public sealed class PhotosResponse : ResponseBase
    {
        [XmlElement("photos")]
        public Photos Photos;
    }
}
