using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalbeTia
{
    /// <summary>
    /// Custom MessageBox
    /// </summary>
    public static class MsgBox
    {
        /// <summary>
        /// This single form instance is shared by every caller and reused for the life of the
        /// process. Each call overwrites its settings, so anything a call does not set stays as the
        /// previous call left it.
        /// </summary>
        static MessageBoxForm frmMsgBox;

        /// <summary>
        /// Displays a message box with specified text.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message)
        {
            // This overload uses the defaults for everything except the message. That means an
            // empty caption, an OK button, a hidden and unchecked checkbox, no image, no icon,
            // Button1 as default and no owner, so it runs on the calling thread.
            return Show(message, string.Empty, MessageBoxButtons.OK, string.Empty, false, false, null, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);
        }

        /// <summary>
        /// Displays a message box with specified text and owner.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="owner">The owner control.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, Control owner)
        {
            // This call has the same defaults as the message-only form, but passes the owner so a
            // background caller is moved to the owner's UI thread.
            return Show(message, string.Empty, MessageBoxButtons.OK, string.Empty, false, false, null, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, owner);
        }

        /// <summary>
        /// Displays a message box with specified text and caption.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption)
        {
            // This is the message-only form with a caption added. There is no owner, so no thread
            // marshalling takes place.
            return Show(message, caption, MessageBoxButtons.OK, string.Empty, false, false, null, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);
        }

        /// <summary>
        /// Displays a message box with specified text, caption and owner.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="owner">The owner control.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, Control owner)
        {
            // The caption defaults as shown, and the owner enables marshalling to its thread.
            return Show(message, caption, MessageBoxButtons.OK, string.Empty, false, false, null, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, owner);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, and icon.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon" /> values that specifies which icon to display in the message box.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxIcon icon)
        {
            // The icon is chosen by the caller. The buttons stay OK and the default stays Button1.
            return Show(message, caption, MessageBoxButtons.OK, string.Empty, false, false, null, icon, MessageBoxDefaultButton.Button1, null);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, icon and owner.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon" /> values that specifies which icon to display in the message box.</param>
        /// <param name="owner">The owner control.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxIcon icon, Control owner)
        {
            // This adds an owner to the caption-and-icon form.
            return Show(message, caption, MessageBoxButtons.OK, string.Empty, false, false, null, icon, MessageBoxDefaultButton.Button1, owner);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, and buttons.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons" /> values that specifies which buttons to display in the message box.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxButtons buttons)
        {
            // The caller picks the buttons, and Button1 remains the default.
            return Show(message, caption, buttons, string.Empty, false, false, null, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, and owner.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons" /> values that specifies which buttons to display in the message box.</param>
        /// <param name="owner">The owner control.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxButtons buttons, Control owner)
        {
            // This adds an owner to the caption-and-buttons form.
            return Show(message, caption, buttons, string.Empty, false, false, null, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, owner);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, and icon.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons" /> values that specifies which buttons to display in the message box.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon" /> values that specifies which icon to display in the message box.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // The caller picks the buttons and icon, with no owner.
            return Show(message, caption, buttons, string.Empty, false, false, null, icon, MessageBoxDefaultButton.Button1, null);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, icon, and owner.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons" /> values that specifies which buttons to display in the message box.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon" /> values that specifies which icon to display in the message box.</param>
        /// <param name="owner">The owner control.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, Control owner)
        {
            // This adds an owner to the buttons-and-icon form.
            return Show(message, caption, buttons, string.Empty, false, false, null, icon, MessageBoxDefaultButton.Button1, owner);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, icon and default button.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons" /> values that specifies which buttons to display in the message box.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon" /> values that specifies which icon to display in the message box.</param>
        /// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton" /> values that displays default button for the message box.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // The default button is chosen by the caller here. It should name a button that exists
            // in the chosen set.
            return Show(message, caption, buttons, string.Empty, false, false, null, icon, defaultButton, null);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, icon, default button, and owner.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons" /> values that specifies which buttons to display in the message box.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon" /> values that specifies which icon to display in the message box.</param>
        /// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton" /> values that displays default button for the message box.</param>
        /// <param name="owner">The owner control.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, Control owner)
        {
            // This adds an owner to the default-button form.
            return Show(message, caption, buttons, string.Empty, false, false, null, icon, defaultButton, owner);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, icon, and preview image.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons" /> values that specifies which buttons to display in the message box.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon" /> values that specifies which icon to display in the message box.</param>
        /// <param name="previewImage">Preview image.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, Bitmap previewImage)
        {
            // The preview image is passed through and set on the shared form for this call only.
            return Show(message, caption, buttons, string.Empty, false, false, previewImage, icon, MessageBoxDefaultButton.Button1, null);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, icon, preview image, and owner.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons" /> values that specifies which buttons to display in the message box.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon" /> values that specifies which icon to display in the message box.</param>
        /// <param name="previewImage">Preview image.</param>
        /// <param name="owner">The owner control.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, Bitmap previewImage, Control owner)
        {
            // This adds an owner to the preview-image form.
            return Show(message, caption, buttons, string.Empty, false, false, previewImage, icon, MessageBoxDefaultButton.Button1, owner);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, icon, default button, and preview image.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons" /> values that specifies which buttons to display in the message box.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon" /> values that specifies which icon to display in the message box.</param>
        /// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton" /> values that displays default button for the message box.</param>
        /// <param name="previewImage">Preview image.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, Bitmap previewImage)
        {
            // This combines a chosen default button with a preview image, without an owner.
            return Show(message, caption, buttons, string.Empty, false, false, previewImage, icon, defaultButton, null);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, icon, default button, preview image, and owner.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons" /> values that specifies which buttons to display in the message box.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon" /> values that specifies which icon to display in the message box.</param>
        /// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton" /> values that displays default button for the message box.</param>
        /// <param name="previewImage">Preview image.</param>
        /// <param name="owner">The owner control.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, Bitmap previewImage, Control owner)
        {
            // This is the same as the form above, with an owner.
            return Show(message, caption, buttons, string.Empty, false, false, previewImage, icon, defaultButton, owner);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons and text of the "Apply for all" checkbox.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons" /> values that specifies which buttons to display in the message box.</param>
        /// <param name="applyForAllText">The text of the "Apply for all" checkbox.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxButtons buttons, string applyForAllText)
        {
            // Supplying checkbox text makes the checkbox visible, starting unchecked. The icon is
            // None.
            return Show(message, caption, buttons, applyForAllText, false, true, null, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, text of the "Apply for all" checkbox, and owner.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons" /> values that specifies which buttons to display in the message box.</param>
        /// <param name="applyForAllText">The text of the "Apply for all" checkbox.</param>
        /// <param name="owner">The owner control.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxButtons buttons, string applyForAllText, Control owner)
        {
            // This adds an owner to the checkbox-text form.
            return Show(message, caption, buttons, applyForAllText, false, true, null, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, owner);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, text of the "Apply for all" checkbox and its initial state.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons" /> values that specifies which buttons to display in the message box.</param>
        /// <param name="applyForAllText">The text of the "Apply for all" checkbox.</param>
        /// <param name="applyForAllInit">Initial state of the "Apply for all" checkbox.</param>
        /// <param name="showApplyForAll">Determines whether or not the "Apply for all" checkbox should be shown.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxButtons buttons, string applyForAllText, bool applyForAllInit, bool showApplyForAll)
        {
            // The caller controls both the initial tick and the visibility. An empty text keeps
            // whatever text the shared form already holds.
            return Show(message, caption, buttons, applyForAllText, applyForAllInit, showApplyForAll, null, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, text of the "Apply for all" checkbox, its initial state, and owner.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons" /> values that specifies which buttons to display in the message box.</param>
        /// <param name="applyForAllText">The text of the "Apply for all" checkbox.</param>
        /// <param name="applyForAllInit">Initial state of the "Apply for all" checkbox.</param>
        /// <param name="showApplyForAll">Determines whether or not the "Apply for all" checkbox should be shown.</param>
        /// <param name="owner">The owner control.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxButtons buttons, string applyForAllText, bool applyForAllInit, bool showApplyForAll, Control owner)
        {
            // This adds an owner to the full checkbox form.
            return Show(message, caption, buttons, applyForAllText, applyForAllInit, showApplyForAll, null, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, owner);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, text of the "Apply for all" checkbox, its initial state, and preview image.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons" /> values that specifies which buttons to display in the message box.</param>
        /// <param name="applyForAllText">The text of the "Apply for all" checkbox.</param>
        /// <param name="applyForAllInit">Initial state of the "Apply for all" checkbox.</param>
        /// <param name="showApplyForAll">Determines whether or not the "Apply for all" checkbox should be shown.</param>
        /// <param name="previewImage">Preview image.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxButtons buttons, string applyForAllText, bool applyForAllInit, bool showApplyForAll, Bitmap previewImage)
        {
            // This adds a preview image to the full checkbox form, with no icon and no owner.
            return Show(message, caption, buttons, applyForAllText, applyForAllInit, showApplyForAll, previewImage, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, text of the "Apply for all" checkbox, its initial state, preview image, and owner.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons" /> values that specifies which buttons to display in the message box.</param>
        /// <param name="applyForAllText">The text of the "Apply for all" checkbox.</param>
        /// <param name="applyForAllInit">Initial state of the "Apply for all" checkbox.</param>
        /// <param name="showApplyForAll">Determines whether or not the "Apply for all" checkbox should be shown.</param>
        /// <param name="previewImage">Preview image.</param>
        /// <param name="owner">The owner control.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxButtons buttons, string applyForAllText, bool applyForAllInit, bool showApplyForAll, Bitmap previewImage, Control owner)
        {
            // This adds an owner to the checkbox-with-image form.
            return Show(message, caption, buttons, applyForAllText, applyForAllInit, showApplyForAll, previewImage, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, owner);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, text of the "Apply for all" checkbox, its initial state, preview image, icon, and owner.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons" /> values that specifies which buttons to display in the message box.</param>
        /// <param name="applyForAllText">The text of the "Apply for all" checkbox.</param>
        /// <param name="applyForAllInit">Initial state of the "Apply for all" checkbox.</param>
        /// <param name="showApplyForAll">Determines whether or not the "Apply for all" checkbox should be shown.</param>
        /// <param name="previewImage">Preview image.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon" /> values that specifies which icon to display in the message box.</param>
        /// <param name="owner">The owner control.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxButtons buttons, string applyForAllText, bool applyForAllInit, bool showApplyForAll, Bitmap previewImage, MessageBoxIcon icon, Control owner)
        {
            // Every option except the default button is given here, and the default button is
            // Button1.
            return Show(message, caption, buttons, applyForAllText, applyForAllInit, showApplyForAll, previewImage, icon, MessageBoxDefaultButton.Button1, owner);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, text of the "Apply for all" checkbox, its initial state, preview image, icon, default button, and owner.
        /// </summary>
        /// <param name="message">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons" /> values that specifies which buttons to display in the message box.</param>
        /// <param name="applyForAllText">The text of the "Apply for all" checkbox.</param>
        /// <param name="applyForAllInit">Initial state of the "Apply for all" checkbox.</param>
        /// <param name="showApplyForAll">Determines whether or not the "Apply for all" checkbox should be shown.</param>
        /// <param name="previewImage">Preview image.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon" /> values that specifies which icon to display in the message box.</param>
        /// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton" /> values that displays default button for the message box.</param>
        /// <param name="owner">The owner control.</param>
        /// <returns><see cref="DialogResultType" /> value that specifies which message box button is clicked by the user.</returns>
        public static DialogResultType Show(string message, string caption, MessageBoxButtons buttons, string applyForAllText, bool applyForAllInit, bool showApplyForAll, Bitmap previewImage, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, Control owner)
        {
            // When the owner was created on another thread, the call is re-run on that thread
            // through Invoke. The same arguments are passed, so the second pass finds
            // InvokeRequired false and takes the else branch. Invoke blocks the calling thread
            // until the user closes the dialog, and its boxed object result is cast back to
            // DialogResultType.
            if (owner != null && owner.InvokeRequired)
                return (DialogResultType)owner.Invoke(new Func<string, string, MessageBoxButtons, string, bool, bool, Bitmap, MessageBoxIcon, MessageBoxDefaultButton, Control, DialogResultType>(Show), message, caption, buttons, applyForAllText, applyForAllInit, showApplyForAll, previewImage, icon, defaultButton, owner);
            else
            {
                // The form is created lazily on the first call that reaches this branch, on the
                // thread running at that moment. Later calls reuse that instance.
                if (frmMsgBox == null)
                    frmMsgBox = new MessageBoxForm();

                // A null or empty text is skipped rather than applied. Because the form is reused,
                // the checkbox then keeps the text from an earlier call that supplied one.
                if (!string.IsNullOrEmpty(applyForAllText))
                    frmMsgBox.CheckBoxText = applyForAllText;

                // Unlike the text, the checked state is written on every call. A tick left by the
                // previous dialog therefore never carries over; it always starts at
                // applyForAllInit.
                frmMsgBox.ApplyToAll = applyForAllInit;
                // Visibility is also written on every call, so a checkbox shown by an earlier call
                // is hidden again when showApplyForAll is false.
                frmMsgBox.ShowCheckBox = showApplyForAll;

                // Overloads that take no caption pass string.Empty, so the title from the previous
                // dialog does not remain.
                frmMsgBox.Caption = caption;
                // Most overloads pass null here. The image is set on every call, so a preview from
                // an earlier call is replaced by the new value, which may be null.
                frmMsgBox.Image = previewImage;

                // MessageBoxIcon.None is the default used by every overload that takes no icon.
                frmMsgBox.MessageIcon = icon;

                frmMsgBox.Buttons = buttons;
                // This is applied after the buttons are set, so it refers to the button set chosen
                // for this call. For example, Button2 with YesNo refers to the second of those two
                // buttons.
                frmMsgBox.DefaultButton = defaultButton;
                // The message is set last among the properties, after the caption, image, icon and
                // buttons for this call are in place.
                frmMsgBox.Message = message;
                // The owner may be null here. The result is whatever the form reports for the
                // button the user pressed.
                return frmMsgBox.ShowMessage(owner);
            }
        }
    }
}
