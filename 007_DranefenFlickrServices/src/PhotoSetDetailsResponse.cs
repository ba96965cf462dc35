/*
 * Deserialization root for an rsp document whose photoset child holds set details, next to the
 * stat and err members inherited from ResponseBase.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    [XmlRoot("rsp", Namespace = "", IsNullable = false)]
    public sealed class PhotoSetDetailsResponse : ResponseBase
    {
        [XmlElement("photoset")]
        public PhotoSetDetails PhotoSetDetails;
    }
}
