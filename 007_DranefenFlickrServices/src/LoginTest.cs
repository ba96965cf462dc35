namespace Dranefen.FlickrServices
{
    using System.Xml.Serialization;

    /// <summary>
    /// The result for a call to flickr.test.login
    /// </summary>
    public sealed class LoginTest
    {
        /// <summary>
        /// The user's nsid
        /// </summary>
        [XmlAttribute("id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ID;

        /// <summary>
        /// The user's name
        /// </summary>
        [XmlElement("username", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UserName;
    }
}
