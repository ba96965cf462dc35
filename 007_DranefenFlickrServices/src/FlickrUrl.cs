namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The venerable url
    /// </summary>
    [Serializable()]
    public sealed class FlickrUrl
    {
        /// <summary>
        /// The user's nsid
        /// </summary>
        [XmlAttribute("nsid", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NSID;

        /// <summary>
        /// The url itself
        /// </summary>
        [XmlAttribute("url", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Url;
    }
}
