namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A collection of licenses.
    /// </summary>
    [Serializable()]
    public sealed class Licenses
    {
        /// <summary>
        /// The licenses.
        /// </summary>
        [XmlElement("license", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public License[] LicenseList;
    }
}
