namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The response for a flickr.tags.getHotList method call.
    /// </summary>
    [XmlRoot("rsp", Namespace = "", IsNullable = false), Serializable()]
    public sealed class HotTagsResponse : ResponseBase
    {
        /// <summary>
        /// The hot tags.
        /// </summary>
        [XmlElement("hottags", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public HotTags HotTags;
    }
}
