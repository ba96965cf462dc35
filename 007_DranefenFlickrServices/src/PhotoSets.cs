/*
 * Collects the repeated photoset children of a photosets element into an array, which starts
 * empty.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class PhotoSets
    {
        [XmlElement("photoset")]
        public FullPhotoSetDetails[] PhotoSetList = new FullPhotoSetDetails[0];
    }
}
