namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A list of available methods on the Flickr API
    /// </summary>
    [Serializable()]
    public sealed class MethodsList
    {
        /// <summary>
        /// The methods.
        /// </summary>
        [XmlElement("method", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SimpleValue[] Methods;
    }
}
