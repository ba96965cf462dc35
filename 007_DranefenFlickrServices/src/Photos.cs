/*
 * Maps photo elements through a property backed by a private field, and exposes the same array
 * again as IPhotoID values.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class Photos: PageDetails1, IPageDetails, IPhotosPage
    {
        private PhotoDetails[] _collection;

        [XmlElement("photo")]
        public PhotoDetails[] PhotoCollection
        {
            get { return _collection; }
            set { _collection = value; }
        }

        /// <summary>
        /// Returns the same array reference by array covariance. It is therefore null whenever
        /// PhotoCollection is null.
        /// </summary>
        [XmlIgnore]
        public IPhotoID[] PhotoIDCollection
        {
            get { return PhotoCollection; }
        }
    }
}
