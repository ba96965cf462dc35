/*
 * Maps one photo entry of a photoset listing and implements IPhotoID through the ID property.
 * Dates arrive as raw attribute strings. The get-only DateTime properties convert them through
 * Flickr helper methods on each read, and nothing is cached.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class PhotoSetPhoto: IPhotoID
    {
        [XmlAttribute("id")]
        public string ID { get; set; }
        [XmlAttribute("secret")]
        public string Secret;
        [XmlAttribute("server")]
        public int Server;
        [XmlAttribute("farm")]
        public int Farm;
        [XmlAttribute("title")]
        public string Title;
        [XmlAttribute("isprimary")]
        public int IsPrimary;
        [XmlAttribute("license")]
        public string License;
        /// <summary>
        /// Kept as plain text, so deserialization does not interpret the date. DateUpload converts
        /// it with Flickr.FromUnixTime when it is read.
        /// </summary>
        [XmlAttribute("dateupload")]
        public string RawDateUpload;
        [XmlAttribute("datetaken")]
        public string RawDateTaken;
        [XmlAttribute("ownername")]
        public string OwnerName;
        [XmlAttribute("iconserver")]
        public int IconServer;
        [XmlAttribute("iconfarm")]
        public int IconFarm;
        [XmlAttribute("originalsecret")]
        public string OriginalSecret;
        [XmlAttribute("originalformat")]
        public string OriginalFormat;
        /// <summary>
        /// Defaults to NotSpeficied, so the field has a defined value when the datetakengranularity
        /// attribute is missing.
        /// </summary>
        [XmlAttribute("datetakengranularity")]
        public Granularity DateTakenGranularity = Granularity.NotSpeficied;
        /// <summary>
        /// As a get-only property, XmlSerializer does not map it. Each access calls
        /// Flickr.FromUnixTime on RawDateUpload anew.
        /// </summary>
        public DateTime DateUpload { get { return Flickr.FromUnixTime(RawDateUpload); } }
        /// <summary>
        /// Converted with Flickr.ParseDateTaken rather than FromUnixTime. Any exception the parser
        /// throws appears when this property is read, not during deserialization.
        /// </summary>
        public DateTime DateTaken { get { return Flickr.ParseDateTaken(RawDateTaken); } }
        [XmlAttribute("lastupdate")]
        public string RawLastUpdate;
        /// <summary>
        /// Recomputed from RawLastUpdate through Flickr.FromUnixTime on every access.
        /// </summary>
        public DateTime LastUpdate { get { return Flickr.FromUnixTime(RawLastUpdate); } }
    }
}
