namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The response for a flickr.reflection.getMethods method call.
    /// </summary>
    [XmlRoot("rsp", Namespace = "", IsNullable = false), Serializable()]
    public sealed class MethodsListResponse : ResponseBase
    {
        /// <summary>
        /// The methods list.
        /// </summary>
        [XmlElement("methods", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MethodsList Methods;
    }
}
