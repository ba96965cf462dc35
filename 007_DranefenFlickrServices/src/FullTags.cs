namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A full list of tags.
    /// </summary>
    [Serializable()]
    public sealed class FullTags
    {
        /// <summary>
        /// The tags.
        /// </summary>
        [XmlElement("tag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FullTag[] Tags;
    }
}
