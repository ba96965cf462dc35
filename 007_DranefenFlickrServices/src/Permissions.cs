namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A currently authenticated user's permissions for a photo.
    /// </summary>
    [Serializable()]
    public sealed class Permissions
    {
        /// <summary>
        /// The id
        /// </summary>
        [XmlAttribute("id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ID;

        /// <summary>
        /// Can others see the photo?
        /// </summary>
        [XmlAttribute("ispublic", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int RawIsPublic;

        /// <summary>
        /// Can friends see the photo?
        /// </summary>
        [XmlAttribute("isfriend", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int RawIsFriend;

        /// <summary>
        /// Can family see the photo?
        /// </summary>
        [XmlAttribute("isfamily", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int RawIsFamily;

        /// <summary>
        /// Who can add comments to the photo.
        /// </summary>
        [XmlAttribute("permcomment", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int PermComment;

        /// <summary>
        /// Who can add tags and edit the photo's title and description
        /// </summary>
        [XmlAttribute("permaddmeta", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int PermAddMeta;

        /// <summary>
        /// Can others see the photo?
        /// </summary>
        public bool IsPublic
        {
            // Only the value 1 counts as true; 0, any other number, or a missing attribute, which
            // stays at 0, gives false.
            get
            {
                return this.RawIsPublic == 1;
            }
        }

        /// <summary>
        /// Can friends see the photo?
        /// </summary>
        public bool IsFriend
        {
            // Same rule as IsPublic: only a raw value of exactly 1 gives true.
            get
            {
                return this.RawIsFriend == 1;
            }
        }

        /// <summary>
        /// Can family see the photo?
        /// </summary>
        public bool IsFamily
        {
            // Same rule as IsPublic: only a raw value of exactly 1 gives true. PermComment and
            // PermAddMeta are left as raw integers with no flag view.
            get
            {
                return this.RawIsFamily == 1;
            }
        }
    }
}
