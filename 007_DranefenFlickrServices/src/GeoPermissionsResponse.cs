namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The response for a flickr.photos.geo.getPerms method call.
    /// </summary>
    [XmlRoot("rsp", Namespace = "", IsNullable = false), Serializable()]
    public sealed class GeoPermissionsResponse : ResponseBase
    {
        /// <summary>
        /// The permissions.
        /// </summary>
        [XmlElement("perms", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GeoPermissions Permissions;
    }
}
