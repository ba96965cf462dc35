namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A response containing a url
    /// </summary>
    [Serializable(), XmlRoot("rsp", Namespace = "", IsNullable = false)]
    public sealed class GroupUrlResponse : ResponseBase
    {
        /// <summary>
        /// The group's url
        /// </summary>
        [XmlElement("group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FlickrUrl GroupUrl;
    }
}
