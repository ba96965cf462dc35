namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A license.
    /// </summary>
    [Serializable()]
    public sealed class License
    {
        /// <summary>
        /// The ID for this license.
        /// </summary>
        [XmlAttribute("id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ID;

        /// <summary>
        /// The name of this license.
        /// </summary>
        [XmlAttribute("name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Name;

        /// <summary>
        /// The url for this license.
        /// </summary>
        [XmlAttribute("url", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Url;
    }
}
