/*
 * Offers small string transforms and a skinned modal text-input dialog. OK copies the text box
 * into enteredText and closes with DialogResult.OK, Cancel closes with DialogResult.Cancel, and
 * callers read GetEnteredText once the dialog has closed. UpdateControls ties the OK button to
 * isInputValid.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Dranefen.General;
using ZalbeTia;

internal class StringHelpers
{
    internal static void ApplyState(bool a)
    { }
    internal static string InvertChars(string text)
    {
        string result = "";
        for (int i = 0; i < text.Length; i++)
        {
            // Each character is cut to its low byte and subtracted from 255, so 'A' (65) becomes
            // char 190; applying it twice restores any text whose characters are all below 256.
            result += (char)(255-(byte)text[i]);
        }
        return result;
    }
    internal static string DecodeBase64Unicode(string base64Value)
    {
        byte[] bytes = Convert.FromBase64String(base64Value);
        // The decoded bytes are read as UTF-16 little-endian, two bytes per character.
        return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
    }
    internal static int GetDefaultCount()
    {
        return 0;
    }
    internal static object GetEmptyObject()
    {
        return null;
    }
    internal static void DoNothing()
    { }
}

namespace InputDialogs
{
    internal sealed partial class InputDialog : SkinnedForm
    {
        private IContainer components;
        private ZalbeTia.Button cancelButton;
        private TextBox inputTextBox;
        private ZalbeTia.Button okButton;
        private System.Windows.Forms.Label validationLabel;
        private bool isInputValid;
        private OnIdleCommand idleCommand;
        private string enteredText = string.Empty;

        public InputDialog()
        {
            InitializeComponent();
        }
        public string GetEnteredText()
        {
            return enteredText;
        }
        private void OkButton_Click(object ignored, EventArgs ignored2)
        {
            base.DialogResult = DialogResult.OK;
            // The text is copied only on OK, so a cancelled dialog leaves enteredText at its
            // earlier value, initially empty.
            enteredText = inputTextBox.Text;
            base.Close();
        }
        private void CancelButton_Click(object ignored, EventArgs ignored2)
        {
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }
        private void UpdateControls()
        {
            // The validation label is hidden on every update, whatever isInputValid is.
            okButton.Enabled = isInputValid;
            validationLabel.Visible = false;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (idleCommand != null)
                {
                    // The idle command is stopped only on an explicit dispose, before the base
                    // form is disposed.
                    idleCommand.Stop();
                }
            }
            base.Dispose(disposing);
        }
    }
}
