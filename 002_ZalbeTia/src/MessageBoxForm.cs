/*
 * A skinned replacement for the standard message box that takes the same button, default-button
 * and icon options, adds an optional image and an "apply to all" check box, and reports an
 * extended DialogResultType. Setting Buttons selects one of the hosted button panels, sets the
 * form's Escape button and re-centres that panel's buttons through OnResize. Setting Message sizes
 * the client area from the measured text, using the current image, icon and MinimumSize, so Image
 * and MessageIcon should be set before Message. ShowMessage hands the form to
 * InvokeManager.ShowDialogForm and returns whatever result a button handler stored before closing.
 * When shown, the form plays a system sound matching the icon and focuses the default button.
 */
namespace ZalbeTia
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Media;
    using System.Windows.Forms;
    using Dranefen.General;
    using ZalbeTia;

    [ToolboxItem(false)]
    internal sealed partial class MessageBoxForm : SkinnedForm, ZalbeTia.Internal.IAsyncInvoker
    {
        private IContainer components;
        private System.Windows.Forms.Label messageLabel;
        private ZalbeTia.Button okButton;
        private ZalbeTia.CheckBox applyToAllCheckBox;
        private PanelsHost buttonsHost;
        private HostedPanel okPanel;
        private HostedPanel abortRetryIgnorePanel;
        private ZalbeTia.Button abortButton;
        private ZalbeTia.Button retryButton;
        private ZalbeTia.Button ignoreButton;
        private HostedPanel retryCancelPanel;
        private HostedPanel okCancelPanel;
        private HostedPanel yesNoCancelPanel;
        private HostedPanel yesNoPanel;
        private ZalbeTia.Button retryCancelRetryButton;
        private ZalbeTia.Button retryCancelCancelButton;
        private ZalbeTia.Button okCancelOkButton;
        private ZalbeTia.Button okCancelCancelButton;
        private ZalbeTia.Button yesNoCancelYesButton;
        private ZalbeTia.Button yesNoCancelNoButton;
        private ZalbeTia.Button yesNoCancelCancelButton;
        private ZalbeTia.Button yesNoYesButton;
        private ZalbeTia.Button yesNoNoButton;
        private ZalbeTia.PictureBox imagePictureBox;
        private System.Windows.Forms.Panel imagePanel;
        private System.Windows.Forms.Panel iconPanel;
        private System.Windows.Forms.PictureBox iconPictureBox;
        private System.Windows.Forms.Panel contentPanel;
        private string message;
        private string caption;
        private DialogResultType result;
        private string checkBoxText;
        private bool showCheckBox;
        private bool applyToAll;
        private Bitmap image;
        private MessageBoxButtons buttons;
        private MessageBoxIcon icon;
        /// <summary>
        /// Starts at Button3; FocusDefaultButton falls back to the first button when the selected
        /// panel has fewer than three.
        /// </summary>
        private MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button3;

        public MessageBoxForm()
        {
            InitializeComponent();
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

        public MessageBoxButtons Buttons
        {
            get { return buttons; }
            set
            {
                buttons = value;
                // Changing the button set also swaps the visible panel and the Escape target, so
                // it must run before FocusDefaultButton can pick an index in the right panel.
                UpdateButtons();
            }
        }

        public MessageBoxDefaultButton DefaultButton
        {
            get { return defaultButton; }
            set
            {
                defaultButton = value;
                // Focus is applied as soon as the value is set and again in OnShown.
                FocusDefaultButton();
            }
        }

        public MessageBoxIcon MessageIcon
        {
            get { return icon; }
            set
            {
                icon = value;
                bool visible = true;
                // None clears the picture and hides the icon panel. Hand, Question, Exclamation
                // and Asterisk each load a new bitmap from the matching system icon. Any other
                // value leaves the previous picture and shows the panel.
                if (icon == MessageBoxIcon.None)
                {
                    SetIcon();
                    visible = false;
                }
                else if (icon == MessageBoxIcon.Hand)
                {
                    SetIcon(SystemIcons.Error.ToBitmap());
                }
                else if (icon == MessageBoxIcon.Question)
                {
                    SetIcon(SystemIcons.Question.ToBitmap());
                }
                else if (icon == MessageBoxIcon.Exclamation)
                {
                    SetIcon(SystemIcons.Exclamation.ToBitmap());
                }
                else if (icon == MessageBoxIcon.Asterisk)
                {
                    SetIcon(SystemIcons.Information.ToBitmap());
                }
                iconPanel.Visible = visible;
            }
        }

        public string CheckBoxText
        {
            get { return checkBoxText; }
            set
            {
                checkBoxText = value;
                applyToAllCheckBox.Text = value;
            }
        }

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                base.Text = value;
            }
        }

        public string Message
        {
            get { return message; }
            set
            {
                message = value;
                messageLabel.Text = value;
                using (Graphics graphics = CreateGraphics())
                {
                    // Worked example: text measuring 200x30 with a 40-pixel buttonsHost gives
                    // height 30+40+50=120. With both image and icon the width is 200+40+20+40=300.
                    // The height is then raised to MinimumSize.Height, which is 140 when an image
                    // is set, and the width to MinimumSize.Width if it is smaller.
                    Size size = graphics.MeasureString(value, Font).ToSize();
                    size.Height = size.Height + (buttonsHost.Height + 50);
                    if (image != null)
                    {
                        size.Width = size.Width + 40;
                    }
                    if (icon != MessageBoxIcon.None)
                    {
                        size.Width = size.Width + 20;
                    }
                    size.Width += 40;
                    // Both clamps act as a maximum against MinimumSize, which UpdateImage sets
                    // differently with and without an image.
                    size.Height = size.Height > MinimumSize.Height ? size.Height : MinimumSize.Height;
                    size.Width = size.Width <= MinimumSize.Width ? MinimumSize.Width : size.Width;
                    ClientSize = size;
                }
            }
        }

        public bool ShowCheckBox
        {
            get { return showCheckBox; }
            set
            {
                showCheckBox = value;
                // Hiding the box also unchecks it, so a hidden box can never turn a click into one
                // of the "All" results.
                if (!value)
                {
                    applyToAllCheckBox.Checked = false;
                }
                applyToAllCheckBox.Visible = value;
            }
        }

        public bool ApplyToAll
        {
            // Reads the live check box rather than the stored field; the click handlers use this
            // getter to choose between the plain and "All" results.
            get { return applyToAllCheckBox.Checked; }
            set
            {
                applyToAll = value;
                applyToAllCheckBox.Checked = value;
            }
        }

        public Bitmap Image
        {
            get { return image; }
            set
            {
                image = value;
                UpdateImage();
            }
        }

        public DialogResultType Result
        {
            // Written only by the button handlers; if the form closes any other way, this keeps
            // its earlier value.
            get { return result; }
        }

        public DialogResultType ShowMessage()
        {
            IWin32Window owner = null;
            return ShowMessage(owner);
        }

        public DialogResultType ShowMessage(IWin32Window owner)
        {
            // Returns only after the dialog has closed, by which time a click handler has stored
            // the result.
            InvokeManager.ShowDialogForm(this, owner);
            return result;
        }

        /// <summary>
        /// Maps each button set to its panel and to the button that Escape presses. YesNo uses No
        /// and AbortRetryIgnore uses Abort. OK and any unlisted value show the OK panel with no
        /// Escape button.
        /// </summary>
        private void UpdateButtons()
        {
            HostedPanel panel = null;
            switch (buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    panel = abortRetryIgnorePanel;
                    base.CancelButton = abortButton;
                    break;

                case MessageBoxButtons.OKCancel:
                    panel = okCancelPanel;
                    base.CancelButton = okCancelCancelButton;
                    break;

                case MessageBoxButtons.RetryCancel:
                    panel = retryCancelPanel;
                    base.CancelButton = retryCancelCancelButton;
                    break;

                case MessageBoxButtons.YesNo:
                    panel = yesNoPanel;
                    base.CancelButton = yesNoNoButton;
                    break;

                case MessageBoxButtons.YesNoCancel:
                    panel = yesNoCancelPanel;
                    base.CancelButton = yesNoCancelCancelButton;
                    break;

                default:
                    panel = okPanel;
                    base.CancelButton = null;
                    break;
            }
            this.buttonsHost.SelectedPanel = panel;
            // Lays out the newly selected panel's buttons at once instead of waiting for the next
            // resize.
            OnResize(EventArgs.Empty);
        }

        /// <summary>
        /// Picks the button by its index among the selected panel's child controls. Button1 assumes
        /// at least one control exists. A missing second or third button falls back to index 0, not
        /// to the last button. Example: YesNo with Button3 focuses index 0.
        /// </summary>
        public void FocusDefaultButton()
        {
            Control.ControlCollection controls;
            switch (this.defaultButton)
            {
                case MessageBoxDefaultButton.Button1:
                    this.buttonsHost.SelectedPanel.Controls[0].Focus();
                    break;

                case MessageBoxDefaultButton.Button2:
                    controls = this.buttonsHost.SelectedPanel.Controls;
                    if (controls.Count > 1)
                    {
                        controls[1].Focus();
                    }
                    else
                    {
                        controls[0].Focus();
                    }
                    break;

                case MessageBoxDefaultButton.Button3:
                    controls = this.buttonsHost.SelectedPanel.Controls;
                    if (controls.Count > 2)
                    {
                        controls[2].Focus();
                    }
                    else
                    {
                        controls[0].Focus();
                    }
                    break;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Can be raised while InitializeComponent is still building the form, before
            // buttonsHost is assigned.
            if (this.buttonsHost != null)
            {
                Control.ControlCollection controls = this.buttonsHost.SelectedPanel.Controls;
                if (controls.Count != 0)
                {
                    int spacing = 2;
                    // Assumes every button is as wide as the first, and the total counts a
                    // trailing gap. Three 75-pixel buttons give (75+2)*3=231; in a 300-pixel host
                    // the first button starts at (300-231)/2=34.
                    int totalWidth = (controls[0].Width + spacing) * controls.Count;
                    int left = (this.buttonsHost.Width - totalWidth) / 2;
                    // Vertically centres the row using the first button's height.
                    int top = (this.buttonsHost.Height - controls[0].Height) / 2;
                    foreach (Control control in controls)
                    {
                        control.Location = new Point(left, top);
                        left += control.Width + spacing;
                    }
                }
            }
        }

        /// <summary>
        /// Each click handler follows the same pattern: a checked "apply to all" box selects the
        /// "All" variant of the result, and Close then ends the modal loop so ShowMessage can
        /// return it.
        /// </summary>
        private void OnOkClick(object sender, EventArgs e)
        {
            if (ApplyToAll)
            {
                result = DialogResultType.OKAll;
            }
            else
            {
                result = DialogResultType.OK;
            }
            Close();
        }

        /// <summary>
        /// With AbortRetryIgnore, Abort is also the form's Escape button.
        /// </summary>
        private void OnAbortClick(object sender, EventArgs e)
        {
            if (ApplyToAll)
            {
                result = DialogResultType.AbortAll;
            }
            else
            {
                result = DialogResultType.Abort;
            }
            Close();
        }

        private void OnRetryClick(object sender, EventArgs e)
        {
            if (ApplyToAll)
            {
                result = DialogResultType.RetryAll;
            }
            else
            {
                result = DialogResultType.Retry;
            }
            Close();
        }

        private void OnIgnoreClick(object sender, EventArgs e)
        {
            if (ApplyToAll)
            {
                result = DialogResultType.IgnoreAll;
            }
            else
            {
                result = DialogResultType.Ignore;
            }
            Close();
        }

        /// <summary>
        /// Cancel yields CancelAll when the box is checked, like the other handlers.
        /// </summary>
        private void OnCancelClick(object sender, EventArgs e)
        {
            if (ApplyToAll)
            {
                result = DialogResultType.CancelAll;
            }
            else
            {
                result = DialogResultType.Cancel;
            }
            Close();
        }

        /// <summary>
        /// The Yes and No handlers use the YesToAll and NoToAll names for their "All" variants.
        /// </summary>
        private void OnYesClick(object sender, EventArgs e)
        {
            if (ApplyToAll)
            {
                result = DialogResultType.YesToAll;
            }
            else
            {
                result = DialogResultType.Yes;
            }
            Close();
        }

        private void OnNoClick(object sender, EventArgs e)
        {
            if (ApplyToAll)
            {
                result = DialogResultType.NoToAll;
            }
            else
            {
                result = DialogResultType.No;
            }
            Close();
        }

        /// <summary>
        /// The sound follows the same icon checks as MessageIcon; None and any unlisted value play
        /// the default beep.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            if (icon == MessageBoxIcon.Hand)
            {
                SystemSounds.Hand.Play();
            }
            else if (icon == MessageBoxIcon.Question)
            {
                SystemSounds.Question.Play();
            }
            else if (icon == MessageBoxIcon.Exclamation)
            {
                SystemSounds.Exclamation.Play();
            }
            else if (icon == MessageBoxIcon.Asterisk)
            {
                SystemSounds.Asterisk.Play();
            }
            else
            {
                SystemSounds.Beep.Play();
            }
            base.OnShown(e);
            // Focus is set after the base Shown handling, because it has no effect on a form that
            // is not yet visible.
            FocusDefaultButton();
        }

        /// <summary>
        /// With no arguments the picture is cleared. If the first argument is not a Bitmap, the
        /// `as` cast yields null and the picture is cleared too.
        /// </summary>
        private void SetIcon(params object[] args)
        {
            this.iconPictureBox.Image = (args != null && args.Length > 0) ? args[0] as Bitmap : null;
        }

        private void UpdateImage()
        {
            // A null image hides the panel but leaves the old bitmap in imagePictureBox. The
            // minimum height drops from 140 to 120, which changes the clamp used when Message is
            // set.
            if (image == null)
            {
                imagePanel.Visible = false;
                this.MinimumSize = new Size(270, 120);
            }
            else
            {
                imagePictureBox.Image = image;
                imagePanel.Visible = true;
                this.MinimumSize = new Size(270, 140);
            }
        }

        /// <summary>
        /// Shows the form modally with the given owner; the call returns only after the dialog
        /// closes.
        /// </summary>
        void ZalbeTia.Internal.IAsyncInvoker.AttachOwner(IWin32Window owner)
        {
            ShowDialog(owner);
        }

        /// <summary>
        /// Exposes the form's InvokeRequired so a caller can tell whether it must marshal the call
        /// onto the thread that owns the form's handle.
        /// </summary>
        bool ZalbeTia.Internal.IAsyncInvoker.AsyncInvokeRequired
        {
            get
            {
                return InvokeRequired;
            }
        }
    }
}
