namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A full tag. This is the complete class returned by methods like flickr.tags.getListPhoto
    /// The PhotoTag class only contains a subset of this data and does not have the AuthorName set.
    /// </summary>
    [Serializable()]
    public sealed class FullTag : PhotoTag
    {
        /// <summary>
        /// The author name for the tag.
        /// </summary>
        [XmlAttribute("authorname", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AuthorName;
    }
}
