namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The response for a flickr.test.login method call.
    /// </summary>
    [XmlRoot("rsp", Namespace = "", IsNullable = false), Serializable()]
    public sealed class LoginTestResponse : ResponseBase
    {
        /// <summary>
        /// The test response
        /// </summary>
        [XmlElement("user", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LoginTest User;
    }
}
