/*
 * Combines a thumbnail picture box inside an outline panel with a CheckBox, exposing the box's
 * checked value as Selected and its text as ImageName. Assigned images are shrunk to the picture
 * box size with the chosen fit mode. The outline panel's colour changes on mouse enter, move and
 * leave, and changes to the check state are re-raised as SelectionChanged with this control as
 * sender. Left and Right arrow keys move focus to the previous or next control in the parent's tab
 * order.
 */
using System;
using System.ComponentModel;
using Dranefen.Thumbnails;
using System.Windows.Forms;
using System.Drawing;

namespace ZalbeTia
{
    public sealed partial class CheckedPictureBox : UserControl
    {
        /// <summary>
        /// Disposed in Dispose together with the components it holds.
        /// </summary>
        private IContainer components;
        private CheckBox checkBox;
        private Panel panelPictureBoxOutline;
        private PictureBox pictureBox;

        public CheckedPictureBox()
        {
            InitializeComponent();
            // Shows the default border colour from the start rather than only after
            // ImageBorderColor is set.
            panelPictureBoxOutline.BackColor = _imageBorderColor;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        public bool Selected
        {
            get
            {
                return checkBox.Checked;
            }
            set
            {
                checkBox.Checked = value;
            }
        }

        /// <summary>
        /// The getter returns the thumbnail, not the assigned image. Its size and WrapMode are
        /// fixed at the time of the set, so later changes to either need the image assigned again.
        /// </summary>
        public Image Image
        {
            get
            {
                return pictureBox.Image;
            }
            set
            {
                Bitmap T = ThumbnailCreator.FromImage(value, new ThumbnailAttributes(pictureBox.Size, WrapMode));
                pictureBox.Image = T;
                OnImageChanged(this, EventArgs.Empty);
            }
        }

        private Color _imageBorderColor = Color.LightGray;
        public Color ImageBorderColor
        {
            get
            {
                return _imageBorderColor;
            }
            set
            {
                _imageBorderColor = value;
                // While selected, the new colour is stored but not shown until the next mouse
                // event applies it.
                if (!Selected)
                    panelPictureBoxOutline.BackColor = ImageBorderColor;
            }
        }

        /// <summary>
        /// Only stored; pictureBox_MouseMove applies it.
        /// </summary>
        private Color _hoverImageBorderColor = SystemColors.Highlight;
        public Color HoverImageBorderColor
        {
            get
            {
                return _hoverImageBorderColor;
            }
            set
            {
                _hoverImageBorderColor = value;
            }
        }

        /// <summary>
        /// Only stored; applied when the mouse enters the picture box or enters a focused check
        /// box.
        /// </summary>
        private Color _activeImageBorderColor = Color.Black;
        public Color ActiveImageBorderColor
        {
            get
            {
                return _activeImageBorderColor;
            }
            set
            {
                _activeImageBorderColor = value;
            }
        }

        /// <summary>
        /// Takes effect only on the next Image assignment.
        /// </summary>
        private ThumbnailFitTypes _wrapMode = ThumbnailFitTypes.ProportionalFit;
        public ThumbnailFitTypes WrapMode
        {
            get
            {
                return _wrapMode;
            }
            set
            {
                if (_wrapMode != value)
                    _wrapMode = value;
            }
        }

        public string ImageName
        {
            get
            {
                return checkBox.Text;
            }
            set
            {
                checkBox.Text = value;
            }
        }       

        #region Events
        private void pictureBox_MouseEnter(object sender, EventArgs e)
        {
            panelPictureBoxOutline.BackColor = ActiveImageBorderColor;
            // Giving the check box focus lets keyboard input act on it while the mouse is over the
            // picture.
            checkBox.Focus();
        }

        private void pictureBox_MouseLeave(object sender, EventArgs e)
        {
            panelPictureBoxOutline.BackColor = ImageBorderColor;
        }

        private void pictureBox_MouseMove(object sender, EventArgs e)
        {
            // Runs after MouseEnter, so the first movement replaces the active colour with the
            // hover colour.
            panelPictureBoxOutline.BackColor = HoverImageBorderColor;
        }

        private void checkBox_MouseEnter(object sender, EventArgs e)
        {
            if (checkBox.Focused)
                panelPictureBoxOutline.BackColor = ActiveImageBorderColor;
            else
                panelPictureBoxOutline.BackColor = ImageBorderColor;
        }

        /// <summary>
        /// Fires only when the check box raises CheckStateChanged, such as on a click of the box
        /// itself.
        /// </summary>
        private void checkBox_CheckStateChanged(object sender, EventArgs e)
        {
            EventArgs args = EventArgs.Empty;
            OnSelectionChanged(this, args);
        }

        private void pictureBox_Click(object sender, EventArgs e)
        {
            // Goes through the Checked setter, which raises CheckedChanged but not
            // CheckStateChanged.
            checkBox.Checked = !checkBox.Checked;
            this.Focus();
        }

        public event EventHandler SelectionChanged;
        public event EventHandler ImageChanged;

        /// <summary>
        /// The sender argument is ignored, and this control is always passed.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }

        private void OnImageChanged(object sender, EventArgs e)
        {
            if (ImageChanged != null)
                ImageChanged(this, e);
        }

        private void UserControl_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void UserControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Without a parent there is no tab order to walk, so the keys are ignored.
            if (Parent != null)
            {
                switch (e.KeyCode)
                {
                    case Keys.Right:
                        {
                            // GetNextControl returns null past the end of the tab order, in which
                            // case focus stays here.
                            Control C = Parent.GetNextControl(this, true);
                            if (C != null)
                                C.Focus();
                            break;
                        }
                    case Keys.Left:
                        {
                            Control C = Parent.GetNextControl(this, false);
                            if (C != null)
                                C.Focus();
                            break;
                        }
                }
            }
        }
        #endregion
    } //End of class

} //End of namespace
