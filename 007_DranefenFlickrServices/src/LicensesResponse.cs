namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The response for a flickr.photos.licenses.getInfo method call.
    /// </summary>
    [XmlRoot("rsp", Namespace = "", IsNullable = false), Serializable()]
    public sealed class LicensesResponse : ResponseBase
    {
        /// <summary>
        /// The licenses.
        /// </summary>
        [XmlElement("licenses", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Licenses Licenses;
    }
}
