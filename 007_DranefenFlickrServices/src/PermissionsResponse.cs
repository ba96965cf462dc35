namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The response for a call to the flickr.photos.getPerms method.
    /// </summary>
    [XmlRoot("rsp", Namespace = "", IsNullable = false), Serializable()]
    public sealed class PermissionsResponse : ResponseBase
    {
        /// <summary>
        /// The permissions
        /// </summary>
        [XmlElement("perms", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Permissions Permissions;
    }
}
