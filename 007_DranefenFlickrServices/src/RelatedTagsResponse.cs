/*
 * Deserialization root for an rsp document whose tags element holds tags related to a source.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    [XmlRoot("rsp", Namespace = "", IsNullable = false)]
    public sealed class RelatedTagsResponse: ResponseBase
    {
        [XmlElement("tags")]
        public RelatedTags RelatedTags;
    }
}
