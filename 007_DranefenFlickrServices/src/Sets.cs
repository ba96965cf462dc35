/*
 * Maps the created and remaining attributes through properties backed by private fields.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class Sets
    {
        private int _created;
        /// <summary>
        /// Starts as the string "0", so Remaining is not null on a new instance. The value stays a
        /// string and is never parsed as a number.
        /// </summary>
        private string _remaining = "0";

        [XmlAttribute("created")]
        public int Created
        {
            get { return _created; }
            set { _created = value; }
        }

        [XmlAttribute("remaining")]
        public string Remaining
        {
            get { return _remaining; }
            set { _remaining = value; }
        }
    }
}
