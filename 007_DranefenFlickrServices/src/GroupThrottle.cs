namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Contains details of the group's current photo throttle.
    /// </summary>
    [Serializable()]
    public sealed class GroupThrottle
    {
        /// <summary>
        /// The number of photos
        /// </summary>
        [XmlAttribute("count", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Count;

        /// <summary>
        /// The throttle mode
        /// </summary>
        [XmlAttribute("mode", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Mode;

        /// <summary>
        /// Remaining photos before the user is blocked.
        /// </summary>
        [XmlAttribute("remaining", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Remaining;
    }
}
