/*
 * Deserialization root for an rsp document carrying a sizes element that lists the photo's sizes.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{

    [Serializable]
    [XmlRoot("rsp", Namespace = "", IsNullable = false)]
    public sealed class PhotoSizesResponse : ResponseBase
    {
        [XmlElement("sizes")]
        public PhotoSizes Sizes;
    }
}
