/*
 * Captures the inner text of a photoid element as the uploaded photo's ID string.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class SuccessfullUpload
    {

        [XmlText]
        public string PhotoID;

    }
}
