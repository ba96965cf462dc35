/*
 * Maps a photo element's attributes. ID is a property so that the class satisfies IPhotoID.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class PhotoSimpleDetails: IPhotoID
    {
        [XmlAttribute("id")]
        public string ID { get; set; }
        [XmlAttribute("owner")]
        public string Owner;
        [XmlAttribute("secret")]
        public string Secret;
        [XmlAttribute("server")]
        public int Server;
        [XmlAttribute("title")]
        public string Title;
        /// <summary>
        /// The ispublic, isfriend and isfamily flags are read as integers. PhotoVisibility reads
        /// the same attribute names as bool.
        /// </summary>
        [XmlAttribute("ispublic")]
        public int IsPublic;
        [XmlAttribute("isfriend")]
        public int IsFriend;
        [XmlAttribute("isfamily")]
        public int IsFamily;
    }
}
