namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Contains group information for public consumption.
    /// </summary>
    [Serializable()]
    public sealed class GroupDetails
    {
        /// <summary>
        /// The group ID
        /// </summary>
        [XmlAttribute("id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ID;

        /// <summary>
        /// The server in charge fo storing the group icon
        /// </summary>
        [XmlAttribute("iconserver", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int IconServer;

        /// <summary>
        /// The name of the group.
        /// </summary>
        [XmlElement("name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Name;

        /// <summary>
        /// The description for the group.
        /// </summary>
        [XmlElement("description", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Description;

        /// <summary>
        /// The number of members in the group.
        /// </summary>
        [XmlElement("members", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Members;

        /// <summary>
        /// The privacy level for the group.
        /// </summary>
        [XmlElement("privacy", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PrivacyLevel Privacy;

        /// <summary>
        /// The group's photo throttle.
        /// </summary>
        [XmlElement("throttle", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GroupThrottle Throttle = new GroupThrottle();
    }
}
