namespace Dranefen.FlickrServices
{
    using System.Xml.Serialization;

    /// <summary>
    /// A base class for paging using the per_page attribute.
    /// </summary>
    public abstract class PageDetails2 : PageDetailssBase, IPageDetails
    {
        /// <summary>
        /// The number of photos per page
        /// </summary>
        [XmlAttribute("per_page", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long PerPage
        {
            // Bound to "per_page"; PageDetails1 binds the same property to "perpage", and a wrong
            // choice leaves the value at 0.
            get;
            set;
        }
    }
}
