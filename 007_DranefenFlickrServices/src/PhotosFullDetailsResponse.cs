/*
 * Deserialization root for an rsp document whose single photo child holds full photo details.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    [XmlRoot("rsp", Namespace = "", IsNullable = false)]
    public sealed class PhotosFullDetailsResponse : ResponseBase
    {
        [XmlElement("photo")]
        public FullPhotoDetails PhotoDetails;
    }
}
