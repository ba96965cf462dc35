/*
 * Collects the repeated ticket elements of an uploader element into an array.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class Uploader
    {
        [XmlElement("ticket")]
        public Ticket[] Tickets;
    }
}
