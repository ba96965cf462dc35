/*
 * Deserialization root for an rsp document whose groups element lists public groups.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{

    [Serializable]
    [XmlRoot("rsp", Namespace = "", IsNullable = false)]
    public sealed class PublicGroupsResponse : ResponseBase
    {
        [XmlElement("groups")]
        public PublicGroups PublicGroups;
    }
}
