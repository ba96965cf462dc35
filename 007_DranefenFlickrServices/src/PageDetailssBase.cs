namespace Dranefen.FlickrServices
{
    using System.Xml.Serialization;

    /// <summary>
    /// A base class for paging results.
    /// </summary>
    public abstract class PageDetailssBase
    {
        /// <summary>
        /// The page.
        /// </summary>
        [XmlAttribute("page", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long Page
        {
            // Any of these three attributes that is missing from the reply leaves its value at 0
            // instead of failing. Page 1 of 3 with total 250, for example, comes back as 1, 3,
            // 250.
            get;
            set;
        }

        /// <summary>
        /// The number of pages.
        /// </summary>
        [XmlAttribute("pages", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long Pages
        {
            // The service reports this count itself; nothing here works it out from Total and
            // PerPage.
            get;
            set;
        }

        /// <summary>
        /// The total photos.
        /// </summary>
        [XmlAttribute("total", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long Total
        {
            // Stored as long, so large totals do not overflow the way an int could.
            get;
            set;
        }
    }
}
