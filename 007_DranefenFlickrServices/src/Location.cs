namespace Dranefen.FlickrServices
{
    using System;
    using System.Globalization;
    using System.Xml.Serialization;

    /// <summary>
    /// The geo location for a photo.
    /// </summary>
    [Serializable()]
    public sealed class Location
    {
        /// <summary>
        /// The latitude of the geo.
        /// </summary>
        [XmlAttribute("latitude", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RawLatitude;

        /// <summary>
        /// The longitude of the geo.
        /// </summary>
        [XmlAttribute("longitude", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RawLongitude;

        /// <summary>
        /// The accuracy of the geo.
        /// </summary>
        [XmlAttribute("accuracy", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AccuracyLevel Accuracy;

        /// <summary>
        /// The parsed latitude.
        /// </summary>
        public decimal Latitude
        {
            get
            {
                // InvariantCulture keeps "51.5074" meaning 51.5074 on a machine whose culture uses
                // a comma as the decimal mark. A null or non-numeric attribute makes Decimal.Parse
                // throw here on read, not while deserializing.
                return Decimal.Parse(this.RawLatitude, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The parsed longitude.
        /// </summary>
        public decimal Longitude
        {
            get
            {
                // Same rule as Latitude: parsed with InvariantCulture on every read, and it throws
                // on null or malformed text.
                return Decimal.Parse(this.RawLongitude, CultureInfo.InvariantCulture);
            }
        }
    }
}
