namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Provides details about the group for the member.
    /// </summary>
    [Serializable()]
    public sealed class MemberGroupDetails
    {
        /// <summary>
        /// The NSID
        /// </summary>
        [XmlAttribute("nsid", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NSID;

        /// <summary>
        /// The Name
        /// </summary>
        [XmlAttribute("name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Name;

        /// <summary>
        /// Whether the member is an admin.
        /// </summary>
        [XmlAttribute("admin", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Admin;

        /// <summary>
        /// The group's privacy.
        /// </summary>
        [XmlAttribute("privacy", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PrivacyLevel Privacy;

        /// <summary>
        /// The number of photos in the group
        /// </summary>
        [XmlAttribute("photos", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Photos;

        /// <summary>
        /// The icon server
        /// </summary>
        [XmlAttribute("iconserver", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int IconServer;
    }
}
