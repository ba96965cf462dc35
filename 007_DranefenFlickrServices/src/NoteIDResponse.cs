namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;

    /// <summary>
    /// The response for a flickr.photos.notes.add method call.
    /// </summary>
    [XmlRoot("rsp", Namespace = "", IsNullable = false), Serializable()]
    public sealed class NoteIDResponse : ResponseBase
    {
        /// <summary>
        /// The note id
        /// </summary>
        [XmlElement("note", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NoteID NoteID;
    }
}
