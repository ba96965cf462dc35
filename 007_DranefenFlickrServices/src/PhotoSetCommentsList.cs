/*
 * Maps a comments element: its photoset_id attribute, and each comment child, in document order,
 * into an array.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class PhotoSetCommentsList
    {       
        [XmlAttribute("photoset_id")]
        public string PhotoSetID;

        [XmlElement("comment")]
        public CommentDetails[] CommentsList;
    }
}
