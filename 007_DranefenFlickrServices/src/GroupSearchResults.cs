namespace Dranefen.FlickrServices
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The results of a group search
    /// </summary>
    [Serializable()]
    public sealed class GroupSearchResults : PageDetails1
    {
        /// <summary>
        /// The groups returned in the result.
        /// </summary>
        [XmlElement("group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GroupSearchResult[] Groups = new GroupSearchResult[0];
    }
}
