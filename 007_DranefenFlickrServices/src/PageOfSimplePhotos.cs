namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// As from a search.
    /// </summary>
    [Serializable()]
    public sealed class PageOfSimplePhotos : PageDetails1, IPageDetails, IPhotosPage
    {
        /// <summary>
        /// The photos.
        /// </summary>
        [XmlElement("photo", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PhotoSimpleDetails[] Photos;

        /// <summary>
        /// The photo's IDs.
        /// </summary>
        [XmlIgnore()]
        public IPhotoID[] PhotoIDCollection
        {
            // The same array instance is returned without a copy, so writes through it change
            // Photos. It is null when the reply has no photo elements, because Photos has no
            // initializer.
            get
            {
                // Array covariance turns PhotoSimpleDetails[] into IPhotoID[] with no copy.
                // Storing an element of any other IPhotoID type through this array throws
                // ArrayTypeMismatchException.
                return this.Photos;
            }
        }
    }
}
