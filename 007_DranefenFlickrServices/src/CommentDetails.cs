using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// A comment on a photo or a set.
	/// </summary>
	[Serializable]
	public sealed class CommentDetails
	{
		[XmlAttribute("id")]
		public string ID;
		[XmlAttribute("author")]
		public string Author;
		[XmlAttribute("authorname")]
		public string AuthorName;
		[XmlAttribute("datecreate")]
		public string RawDateCreate;
		[XmlAttribute("permalink")]
		public string Permalink;
		[XmlText]
		public string Comment;

		public DateTime DateCreate { get { return Flickr.FromUnixTime(RawDateCreate); } }
	}

	/// <summary>
	/// The comments of a photo (photos.comments.getList).
	/// </summary>
	[Serializable]
	public sealed class PhotoCommentsList
	{
		[XmlAttribute("photo_id")]
		public string PhotoID;
		[XmlElement("comment")]
		public CommentDetails[] CommentsList;
	}

	[Serializable]
	[XmlRoot("rsp", Namespace = "", IsNullable = false)]
	public sealed class PhotoCommentsListResponse : ResponseBase
	{
		[XmlElement("comments")]
		public PhotoCommentsList Comments;
	}

	/// <summary>
	/// Reply of photos.comments.addComment: the new comment's id.
	/// </summary>
	[Serializable]
	[XmlRoot("rsp", Namespace = "", IsNullable = false)]
	public sealed class CommentIDResponse : ResponseBase
	{
		[XmlElement("comment")]
		public NoteID CommentID;
	}
}
