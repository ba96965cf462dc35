using System.Drawing;
using System.Windows.Forms;
using Dranefen.Flickr;

namespace PhotoLinkControls
{
    internal sealed partial class PhotoLinkControl
    {
        /// <summary>
        /// Fits the link to the text: with ResizeControl the control takes the text's height,
        /// with Ellipsis long text is cut with an ellipsis.
        /// </summary>
        private void UpdateLinkLayout()
        {
            linkLabel.AutoEllipsis = sizemode == SizeModes.Ellipsis;
            if (sizemode == SizeModes.ResizeControl)
            {
                Size size = linkLabel.GetPreferredSize(new Size(linkLabel.Width, 0));
                Height = System.Math.Max(pictureBox.Height, size.Height + 4);
            }
        }

        private void InitializeComponent()
        {
            this.linkLabel = new LinkLabel();
            this.pictureBox = new PictureBox();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.Dock = DockStyle.Left;
            this.pictureBox.Size = new Size(20, 20);
            this.pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox.Name = "pictureBox";
            // 
            // linkLabel
            // 
            this.linkLabel.Dock = DockStyle.Fill;
            this.linkLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.linkLabel.LinkArea = new LinkArea(0, 0);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnLinkLabelLinkClicked);
            // 
            // PhotoLinkControl
            // 
            this.Controls.Add(this.linkLabel);
            this.Controls.Add(this.pictureBox);
            this.Name = "PhotoLinkControl";
            this.Size = new Size(200, 20);
            this.ResumeLayout(false);
        }
    }
}
