namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A group search result
    /// </summary>
    [Serializable()]
    public sealed class GroupSearchResult
    {
        /// <summary>
        /// The group's id
        /// </summary>
        [XmlAttribute("nsid", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NSID;

        /// <summary>
        /// The group's name
        /// </summary>
        [XmlAttribute("name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Name;

        /// <summary>
        /// Whether the group is only for over 18s.
        /// </summary>
        [XmlAttribute("eighteenplus", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int EighteenPlus;
    }
}
