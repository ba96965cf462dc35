namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A colleciton of hot tags.
    /// </summary>
    [Serializable()]
    public sealed class HotTags
    {
        /// <summary>
        /// The time period the tags relate to
        /// </summary>
        [XmlAttribute("period", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TagPeriods Period;

        /// <summary>
        /// The number of tags returned
        /// </summary>
        [XmlAttribute("count", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Count;

        /// <summary>
        /// The tags.
        /// </summary>
        [XmlElement("tag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public HotTag[] Tags;
    }
}
