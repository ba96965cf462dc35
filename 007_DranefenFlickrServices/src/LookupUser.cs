namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A looked up user.
    /// </summary>
    [Serializable()]
    public sealed class LookupUser
    {
        /// <summary>
        /// The user's id
        /// </summary>
        [XmlAttribute("id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ID;

        /// <summary>
        /// The user's username
        /// </summary>
        [XmlElement("username", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SimpleValue UserName;
    }
}
