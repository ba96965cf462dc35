/*
 * Deserialization root for an rsp document whose who element holds raw tag lists.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    [XmlRoot("rsp", Namespace = "", IsNullable = false)] 
    public sealed class RawTagsResponse : ResponseBase
    {
        [XmlElement("who")]
        public RawTags RawTags;
    }
}
