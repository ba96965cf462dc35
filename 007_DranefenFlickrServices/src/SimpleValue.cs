/*
 * Wraps an element's inner text, so text-only elements deserialize into a single Value string.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class SimpleValue
    {
        [XmlText]
        public string Value;
    }
}
