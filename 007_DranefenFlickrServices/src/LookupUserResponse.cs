namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The response for a flickr.urls.lookupUser method call.
    /// </summary>
    [XmlRoot("rsp", Namespace = "", IsNullable = false), Serializable()]
    public sealed class LookupUserResponse : ResponseBase
    {
        /// <summary>
        /// The user we're looking up.
        /// </summary>
        [XmlElement("user", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LookupUser LookupUser;
    }
}
