/*
 * Maps a ticket element's attributes. Complete and invalid are read as integers, and the photoid
 * attribute is kept as text.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class Ticket
    {
        [XmlAttribute("id")]
        public string ID;
        [XmlAttribute("complete")]
        public int Complete;
        [XmlAttribute("invalid")]
        public int Invalid;
        [XmlAttribute("photoid")]
        public string PhotoID;
    }
}
