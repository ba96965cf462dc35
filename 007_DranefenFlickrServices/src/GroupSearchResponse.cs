namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The response for a flickr.groups.search method call.
    /// </summary>
    [XmlRoot("rsp", Namespace = "", IsNullable = false), Serializable()]
    public sealed class GroupSearchResponse : ResponseBase
    {
        /// <summary>
        /// The search reults.
        /// </summary>
        [XmlElement("groups", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GroupSearchResults SearchResults;
    }
}
