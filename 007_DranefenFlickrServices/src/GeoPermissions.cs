namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The geo permissions for a photo.
    /// </summary>
    [Serializable()]
    public sealed class GeoPermissions
    {
        /// <summary>
        /// The id.
        /// </summary>
        [XmlAttribute("id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ID;

        /// <summary>
        /// Whether the location is public or not.
        /// </summary>
        [XmlAttribute("ispublic", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int IsPublic;

        /// <summary>
        /// Whether the location is visible to the current user's contacts or not
        /// </summary>
        [XmlAttribute("iscontact", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int IsContact;

        /// <summary>
        /// Whether the location is visible to the current user's friends or not
        /// </summary>
        [XmlAttribute("isfriend", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int IsFriend;

        /// <summary>
        /// Whether the location is visible to the current user's family members or not
        /// </summary>
        [XmlAttribute("isfamily", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int IsFamily;
    }
}
