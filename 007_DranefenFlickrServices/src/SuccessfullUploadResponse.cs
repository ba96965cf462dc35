/*
 * Deserialization root for an rsp document whose photoid element reports the ID returned after an
 * upload.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    [XmlRoot("rsp", Namespace = "", IsNullable = false)]
    public sealed class SuccessfullUploadResponse: ResponseBase
    {
        [XmlElement("photoid")]
        public SuccessfullUpload UploadResult;
    }
}
