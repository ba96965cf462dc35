/*
 * Deserialization root for an rsp document whose photosets element contains the list of photosets.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    [XmlRoot("rsp", Namespace = "", IsNullable = false)]
    public sealed class PhotoSetsResponse : ResponseBase
    {
        [XmlElement("photosets")]
        public PhotoSets PhotoSets;
    }
}
