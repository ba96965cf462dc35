namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The response for a flickr.groups.getInfo method call.
    /// </summary>
    [XmlRoot("rsp", Namespace = "", IsNullable = false), Serializable()]
    public sealed class GroupDetailsResponse : ResponseBase
    {
        /// <summary>
        /// The group's details.
        /// </summary>
        [XmlElement("group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GroupDetails GroupDetails;
    }
}
