namespace Dranefen.FlickrServices
{
    using System.Xml.Serialization;

    /// <summary>
    /// A base class for paging using the perpage attribute.
    /// </summary>
    public abstract class PageDetails1 : PageDetailssBase, IPageDetails
    {
        /// <summary>
        /// The number of photos per page
        /// </summary>
        [XmlAttribute("perpage", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long PerPage
        {
            // Bound to "perpage"; PageDetails2 binds the same property to "per_page", so choose
            // the base class that matches the reply.
            get;
            set;
        }
    }
}
