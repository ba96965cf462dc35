/*
 * Deserialization root for an rsp document holding a single photoset element with its id and url.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    [XmlRoot("rsp", Namespace = "", IsNullable = false)]
    public sealed class PhotoSetResponse : ResponseBase
    {
        [XmlElement("photoset")]
        public PhotoSet PhotoSets;

    }
}
