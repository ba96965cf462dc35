namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A looked up group
    /// </summary>
    [Serializable()]
    public sealed class LookupGroup
    {
        /// <summary>
        /// The group's id
        /// </summary>
        [XmlAttribute("id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ID;

        /// <summary>
        /// The groups name
        /// </summary>
        [XmlElement("groupname", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SimpleValue GroupName;
    }
}
