/*
 * Maps a photoset element's attributes and its repeated photo children into fields. The inherited
 * PageDetails2 members sit alongside them.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{

    [Serializable]
    public sealed class PhotoSetPhotos: PageDetails2, IPageDetails, IPhotosPage
    {        
        [XmlAttribute("id")]
        public string ID;
        [XmlAttribute("primary")]
        public string Primary;
        [XmlAttribute("owner")]
        public string Owner;
        [XmlAttribute("ownername")]
        public string OwnerName;
        [XmlElement("photo")]
        public PhotoSetPhoto[] Photos = new PhotoSetPhoto[0];

        /// <summary>
        /// Returns the same array through the IPhotoID interface by reference-array covariance.
        /// Storing a different IPhotoID type into it throws ArrayTypeMismatchException. XmlIgnore
        /// keeps it out of the XML mapping.
        /// </summary>
        [XmlIgnore]
        public IPhotoID[] PhotoIDCollection
        {
            get { return Photos; }
        }
    }
}
