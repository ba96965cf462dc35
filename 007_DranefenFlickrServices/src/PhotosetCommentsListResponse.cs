/*
 * Deserialization root for an rsp document whose comments element lists a photoset's comments.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    [XmlRoot("rsp", Namespace="", IsNullable=false)]
    public sealed class PhotoSetCommentsListResponse: ResponseBase
    {
        [XmlElement("comments")]
        public PhotoSetCommentsList Comments;
    }
}
