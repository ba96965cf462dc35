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
        [XmlElement("nsid", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NSID;

        /// <summary>
        /// The Name
        /// </summary>
        [XmlElement("name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Name;

        /// <summary>
        /// Whether the member is an admin.
        /// </summary>
        [XmlElement("admin", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Admin;

        /// <summary>
        /// The group's privacy.
        /// </summary>
        [XmlElement("privacy", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PrivacyLevel Privacy;

        /// <summary>
        /// The number of photos in the group
        /// </summary>
        [XmlElement("photos", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Photos;

        /// <summary>
        /// The icon server
        /// </summary>
        [XmlElement("iconserver", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int IconServer;
    }
}
