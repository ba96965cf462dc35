namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The response from the flickr.groups.pools.getGroups method call
    /// </summary>
    [XmlRoot("rsp", Namespace = "", IsNullable = false), Serializable()]
    public sealed class MemberGroupsResponse : ResponseBase
    {
        /// <summary>
        /// The group the member belongs to
        /// </summary>
        [XmlElement("groups", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MemberGroups Groups;
    }
}
