namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A full photonset from a search.
    /// </summary>
    [Serializable()]
    public sealed class FullPhotoSetDetails
    {
        /// <summary>
        /// The photoset's unique ID
        /// </summary>
        [XmlAttribute("id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ID;

        /// <summary>
        /// The photo id of the primary photo in the set.
        /// </summary>
        [XmlAttribute("primary", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Primary;

        /// <summary>
        /// A random integer value that goes into each image.
        /// </summary>
        [XmlAttribute("secret", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Secret;

        /// <summary>
        /// Describes which server images are stored on.
        /// </summary>
        [XmlAttribute("server", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Server;

        /// <summary>
        /// The number of photos in the set.
        /// </summary>
        [XmlAttribute("photos", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Photos;

        /// <summary>
        /// The photoset's title.
        /// </summary>
        [XmlElement("title", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Title;

        /// <summary>
        /// The photoset's description.
        /// </summary>
        [XmlElement("description", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Description;
    }
}
