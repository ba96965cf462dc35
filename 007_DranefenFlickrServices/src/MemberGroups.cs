namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A list of groups the member is part of.
    /// </summary>
    [Serializable()]
    public sealed class MemberGroups
    {
        /// <summary>
        /// The current page.
        /// </summary>
        [XmlAttribute("page", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long Page;

        /// <summary>
        /// The number of pages.
        /// </summary>
        [XmlAttribute("pages", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long Pages;

        /// <summary>
        /// The number of photos per page.
        /// </summary>
        [XmlAttribute("per_page", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long PerPage;

        /// <summary>
        /// The total number of groups
        /// </summary>
        [XmlAttribute("total", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long Total;

        /// <summary>
        /// The member's groups
        /// </summary>
        [XmlElement("group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MemberGroupDetails[] Group = new MemberGroupDetails[0];
    }
}
