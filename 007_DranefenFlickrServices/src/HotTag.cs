namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A hot tag
    /// </summary>
    [Serializable()]
    public sealed class HotTag
    {
        /// <summary>
        /// The hotness of the tag
        /// </summary>
        [XmlAttribute("score", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Score;

        /// <summary>
        /// The tag
        /// </summary>
        [XmlText()]
        public string Tag;
    }
}
