/*
 * Extends folder data with an expanded flag and three optional bitmaps, and stores them as XML
 * after the base class's own content. WriteXml writes the expanded flag and then the small, medium
 * and large images as base64 text, using an empty element for a missing image. ReadXml reads the
 * same elements in the same order and turns an empty one back into null. Modified is true when the
 * base state changed or when the expanded flag differs from the value last read.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Drawing;

using Dranefen.General;

namespace ZalbeTia
{
    public sealed class ExtendedFolderData : FolderData, IXmlSerializable
    {
        /// <summary>
        /// Expanded value as last loaded by ReadXml; Modified compares the current flag against it.
        /// </summary>
        private bool l_wasExpanded;
        private bool l_isExpanded;
        private Bitmap l_smallImage;
        private Bitmap l_mediumImage;
        private Bitmap l_largeImage;

        /// <summary>
        /// A parameterless constructor lets XmlSerializer create the object before calling ReadXml.
        /// </summary>
        public ExtendedFolderData()
            : base()
        {
        }

        public ExtendedFolderData(string path, string[] patterns)
            : base(path, patterns)
        {

        }

        public bool IsExpanded
        {
            get   { return this.l_isExpanded; }

            // The setter does not touch Modified, so the change shows only through the comparison
            // in Modified. For example, read as true and set to false, Modified is true; set back
            // to true, it is false again unless the base state changed.
            set
            {
                if (this.l_isExpanded != value)
                {
                    this.l_isExpanded = value;
                }
            }
        }

        public override bool Modified
        {
            get
            {
                return base.Modified || this.l_wasExpanded != this.l_isExpanded;
            }
        }

        public Bitmap SmallImage
        {
            get
            {
                return l_smallImage;
            }
            set
            {
                // This is a reference comparison. Assigning a different Bitmap sets the base flag,
                // which stays set even if the first image is assigned again later.
                if (l_smallImage != value)
                    Modified = true;

                l_smallImage = value;
            }
        }

        public Bitmap MediumImage
        {
            get
            {
                return l_mediumImage;
            }
            set
            {
                if (l_mediumImage != value)
                    Modified = true;

                l_mediumImage = value;
            }
        }

        public Bitmap LargeImage
        {
            get
            {
                return l_largeImage;
            }
            set
            {
                if (l_largeImage != value)
                    Modified = true;

                l_largeImage = value;
            }
        }


        #region IXmlSerializable Members

        /// <summary>
        /// No schema is supplied.
        /// </summary>
        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            // The base content is read first because WriteXml writes it first and
            // ReadElementString consumes elements strictly in sequence.
            base.ReadXml(reader);

            string readStr = string.Empty;

            readStr = reader.ReadElementString(c.w("SQBzAEUAeABwAGEAbgBkAGUAZAA="));
            // Both fields get the parsed value, so a freshly read object does not count as
            // modified by expansion. bool.Parse accepts the text that bool.ToString writes and
            // throws on anything else.
            this.l_wasExpanded = this.l_isExpanded = bool.Parse(readStr);

            readStr = reader.ReadElementString(c.w("UwBtAGEAbABsAEkAbQBhAGcAZQA="));

            // smallImage
            if (string.IsNullOrEmpty(readStr))
                l_smallImage = null;
            else
                l_smallImage = Base64Encoding.FromBase64<Bitmap>(readStr);

            // mediumImage
            readStr = reader.ReadElementString(c.w("TQBlAGQAaQB1AG0ASQBtAGEAZwBlAA=="));
            // Empty text, which WriteXml writes for a null image, becomes null instead of being
            // decoded.
            if (string.IsNullOrEmpty(readStr))
                l_mediumImage = null;
            else
                l_mediumImage = Base64Encoding.FromBase64<Bitmap>(readStr);

            // largeImage
            readStr = reader.ReadElementString(c.w("TABhAHIAZwBlAEkAbQBhAGcAZQA="));
            if (string.IsNullOrEmpty(readStr))
                l_largeImage = null;
            else
                l_largeImage = Base64Encoding.FromBase64<Bitmap>(readStr);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            // The element order here must match ReadXml: expanded flag, then the small, medium and
            // large images.
            writer.WriteElementString(c.w("SQBzAEUAeABwAGEAbgBkAGUAZAA="), this.l_isExpanded.ToString());

            // smallImage
            if (l_smallImage != null)
                writer.WriteElementString(c.w("UwBtAGEAbABsAEkAbQBhAGcAZQA="), Base64Encoding.ToBase64<Bitmap>(l_smallImage));
            else
                writer.WriteElementString(c.w("UwBtAGEAbABsAEkAbQBhAGcAZQA="), string.Empty);

            // mediumImage
            if (l_mediumImage != null)
                writer.WriteElementString(c.w("TQBlAGQAaQB1AG0ASQBtAGEAZwBlAA=="), Base64Encoding.ToBase64<Bitmap>(l_mediumImage));
            else
                writer.WriteElementString(c.w("TQBlAGQAaQB1AG0ASQBtAGEAZwBlAA=="), string.Empty);

            // largeImage
            if (l_largeImage != null)
                writer.WriteElementString(c.w("TABhAHIAZwBlAEkAbQBhAGcAZQA="), Base64Encoding.ToBase64<Bitmap>(l_largeImage));
            else
                writer.WriteElementString(c.w("TABhAHIAZwBlAEkAbQBhAGcAZQA="), string.Empty);
        }

        #endregion
    }

}
