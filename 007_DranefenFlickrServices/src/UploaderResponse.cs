/*
 * Deserialization root for an rsp document whose uploader element lists upload tickets.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    [XmlRoot("rsp", Namespace = "", IsNullable = false)]
    public sealed class UploaderResponse: ResponseBase
    {
        [XmlElement("uploader")]
        public Uploader Uploader;
    }

}
