namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The returned note id from a photo edit call.
    /// </summary>
    [Serializable()]
    public sealed class NoteID
    {
        /// <summary>
        /// The id of the note.
        /// </summary>
        [XmlAttribute("id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ID;
    }
}
