/*
 * Wraps a picture box and a link label in one user control that is hidden from the toolbox. Image,
 * LinkText and LinkArea read and write straight through to those child controls. A click on the
 * link is re-raised through LinkClicked with this control as the sender. Setting LinkText also
 * refreshes the link layout.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Dranefen.Flickr;

namespace PhotoLinkControls
{
    #region внутренний класс PhotoLinkControl
    [ToolboxItem(false)]
    internal sealed partial class PhotoLinkControl
        : UserControl
    {
        #region библиотечные события
        public delegate void LinkClickedHandler(object sender, LinkLabelLinkClickedEventArgs e);
        public event LinkClickedHandler LinkClicked = null;
        #endregion

        #region конструкторы

        public PhotoLinkControl(string information, LinkArea linkArea)
        {
            // Runs before LinkText and LinkArea are assigned, because both setters work on
            // linkLabel.
            InitializeComponent();
            LinkText = information;
            LinkArea = linkArea;
        }

        public PhotoLinkControl()
        {
            InitializeComponent();
        }

        #endregion конструкторы

        #region private функции

        private void OnLinkLabelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkLabelLinkClickedEventArgs args = e;
            // Passes this control as the sender, not the inner LinkLabel, and keeps the original
            // event args unchanged.
            RaiseLinkClicked(this, args);
        }

        private void RaiseLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Copying the delegate first means a handler removed after the null check cannot cause
            // a null call. With no subscribers, the click is dropped.
            LinkClickedHandler handler = LinkClicked;
            if (handler != null)
                handler(sender, e);
        }

        #endregion private функции

        #region свойства на чтение/запись

        public Image Image
        {
            get
            {
                return pictureBox.Image;
            }
            set
            {
                pictureBox.Image = value;
            }
        }

        public string LinkText
        {
            get
            {
                return linkLabel.Text;
            }
            set
            {
                // Text is assigned before UpdateLinkLayout so that the layout works from the new
                // text.
                linkLabel.Text = value;
                UpdateLinkLayout();
            }
        }

        public LinkArea LinkArea
        {
            get
            {
                return linkLabel.LinkArea;
            }
            set
            {
                linkLabel.LinkArea = value;
            }
        }
        
        public SizeModes SizeMode
        {
            get
            {
                return sizemode;
            }
            set
            {
                sizemode = value;
            }
        }

        #endregion

        #region Loader/Closer

        protected override void Dispose(bool disposing)
        {
            // The components container is released only on explicit disposal, but base.Dispose
            // runs either way.
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region поля

        private IContainer components;
        private LinkLabel linkLabel;
        private PictureBox pictureBox;
        /// <summary>
        /// New controls start in Ellipsis mode until SizeMode is set.
        /// </summary>
        private SizeModes sizemode = SizeModes.Ellipsis;

        #endregion поля
    }
    #endregion PhotoLinkControl
}
