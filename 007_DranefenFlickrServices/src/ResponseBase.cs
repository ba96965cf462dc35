/*
 * Common base for the rsp response classes here: the stat attribute and an optional err element.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{

    [Serializable]
    [XmlRoot("rsp", Namespace="", IsNullable=false)]
    public class ResponseBase
    {
        [XmlElement("err")]
        public ResponseError Error;
        [XmlAttribute("stat")]
        public ResponseStatus Status;
        /// <summary>
        /// XmlAnyElement gathers child elements that no other member maps. NonSerialized excludes
        /// the field from binary serialization only.
        /// </summary>
        [NonSerialized]
        [XmlAnyElement]
        public System.Xml.XmlElement[] AllElements;
    }
}
