namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A full photo public method result.
    /// </summary>
    [Serializable()]
    public sealed class FullPhotoDetails
    {
        /// <summary>
        /// The photo id
        /// </summary>
        [XmlAttribute("id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ID;

        /// <summary>
        /// The photo random secret
        /// </summary>
        [XmlAttribute("secret", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Secret;

        /// <summary>
        /// The server number
        /// </summary>
        [XmlAttribute("server", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Server;

        /// <summary>
        /// The farm number
        /// </summary>
        [XmlAttribute("farm", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Farm;

        /// <summary>
        /// The date the photo was uploaded, as the string that came from Flickr
        /// </summary>
        [XmlAttribute("dateuploaded", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RawDateUploaded;

        /// <summary>
        /// Whether the current user has faved the photo.
        /// </summary>
        [XmlAttribute("isfavorite", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int IsFavorite;

        /// <summary>
        /// The license number.
        /// </summary>
        [XmlAttribute("license", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string License;

        /// <summary>
        /// The rotation.
        /// </summary>
        [XmlAttribute("rotation", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Rotation;

        /// <summary>
        /// The random id for the original image.
        /// </summary>
        [XmlAttribute("originalsecret", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OriginalSecret;

        /// <summary>
        /// The file type for the original file.
        /// </summary>
        [XmlAttribute("originalformat", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OriginalFormat;

        /// <summary>
        /// The number of views the image has had.
        /// </summary>
        [XmlAttribute("views", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Views;

        /// <summary>
        /// The photo's owner.
        /// </summary>
        [XmlElement("owner", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PhotoOwner Owner;

        /// <summary>
        /// The title.
        /// </summary>
        [XmlElement("title", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Title;

        /// <summary>
        /// The description
        /// </summary>
        [XmlElement("description", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Description;

        /// <summary>
        /// Whether the photo's of public interest.
        /// </summary>
        [XmlElement("visibility", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PhotoVisibility Visibility;

        /// <summary>
        /// The photo's dates.
        /// </summary>
        [XmlElement("dates", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PhotoDates Dates;

        /// <summary>
        /// What the member is permitted to do with the photo.
        /// </summary>
        [XmlElement("permissions", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PhotoPermissions Permissions;

        /// <summary>
        /// What the member has permission to do with the photo.
        /// </summary>
        [XmlElement("editability", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PhotoEditability Editability;

        /// <summary>
        /// The number of comments.
        /// </summary>
        [XmlElement("comments", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Comments;

        /// <summary>
        /// The photo's tags
        /// </summary>
        [XmlElement("tags", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PhotoTags TagsCollection;

        /// <summary>
        /// The photo's notes.
        /// </summary>
        [XmlElement("notes", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PhotoNotes NotesCollection;

        /// <summary>
        /// The photo's associated urls
        /// </summary>
        [XmlElement("urls", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PhotoUrls UrlsCollection;

        /// <summary>
        /// The parsed local date uploaded property
        /// </summary>
        public DateTime DateUploaded
        {
            // The serializer only writes members that can be both read and set, so this get-only
            // property never maps to an attribute. The raw string is the only copy that
            // round-trips through XML.
            get
            {
                // Parsed on every read, never cached, so a change to RawDateUploaded shows up on
                // the next read. The conversion rules, local time zone included, belong to
                // FlickrNetToolkit.ParseDateTimeLocal, whose code is not part of this class. If
                // the reply carried no dateuploaded attribute, RawDateUploaded is null and that
                // null goes straight to the helper.
                return FlickrNetToolkit.ParseDateTimeLocal(this.RawDateUploaded);
            }
        }

    }
}
