namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The response for a various photos search methods.
    /// </summary>
    [XmlRoot("rsp", Namespace = "", IsNullable = false), Serializable()]
    public sealed class PageOfSimplePhotosResponse : ResponseBase
    {
        /// <summary>
        /// The search result.
        /// </summary>
        [XmlElement("photos", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PageOfSimplePhotos Photos;
    }
}
