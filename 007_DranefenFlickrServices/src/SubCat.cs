/*
 * Maps an element's id, name and count attributes through properties backed by private fields. ID
 * and Count need integer text to deserialize, and Name stays null when its attribute is absent.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class SubCat
    {
        private int _id;

        private string _name;

        private int _count;

        
        [XmlAttribute("id")]
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [XmlAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute("count")]
        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }
    }
}
