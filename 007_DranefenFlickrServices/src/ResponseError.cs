/*
 * Maps an err element's code attribute as an integer and its msg attribute as text.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public class ResponseError
    {
        [XmlAttribute("code")]
        public int Code;

        [XmlAttribute("msg")]
        public string Message;
    }
}
