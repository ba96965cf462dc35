/*
 * Deserialization root for an rsp document whose who element carries a user's counted tags.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    [XmlRoot("rsp", Namespace = "", IsNullable = false)] 
    public sealed class PopularUserTagsResponse : ResponseBase
    {
        [XmlElement("who")]
        public PopularUserTags PopularUserTags;
    }
}
