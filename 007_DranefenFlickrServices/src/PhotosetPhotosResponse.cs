/*
 * Deserialization root for an rsp document whose photoset element holds the set's photo entries.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    [XmlRoot("rsp", Namespace = "", IsNullable = false)]
    public sealed class PhotoSetPhotosResponse: ResponseBase
    {
        [XmlElement("photoset")]
        public PhotoSetPhotos PhotoSetPhotos;
    }
}
