namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The response for a flickr.urls.lookupGroup method call.
    /// </summary>
    [XmlRoot("rsp", Namespace = "", IsNullable = false), Serializable()]
    public sealed class LookupGroupResponse : ResponseBase
    {
        /// <summary>
        /// The group we're looking up.
        /// </summary>
        [XmlElement("group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LookupGroup LookupGroup;
    }
}
