/*
 * Static helpers shared across the application: an exception dialog that reports whether the user
 * chose to abort, temporary file name construction, a cached install location read from the
 * registry, and image print previews. The exception dialog, the print preview dialog and the
 * install location are each created or looked up on first use and then kept in static fields. The
 * exception path marshals itself onto the owner form's UI thread before touching the dialog. Each
 * print overload goes through one dispatcher that first checks that a printer is installed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using ZalbeTia;
using Dranefen.General.Forms;
using ZalbeTia.Dialogs;
using PrintPreviewDialog = ZalbeTia.Dialogs.PrintPreviewDialog;

namespace Dranefen.General
{
    /// <summary>
    /// Application-wide helpers.
    /// </summary>
    public static class MainApplication
    {
        /// <summary>
        /// Matches the owner-taking ShowExceptionDialog overload so it can be re-entered through
        /// Control.Invoke.
        /// </summary>
        private delegate void InvokerDelegate(Exception e, Form owner, ref bool requestedAbort);

        /// <summary>
        /// Gets or sets the application configuration.
        /// </summary>
        public static GlobalConfiguration Configuration = new GlobalConfiguration();

        /// <summary>
        /// One dialog instance is created lazily and reused for every exception shown.
        /// </summary>
        private static ExceptionDialog exceptionDialog;
        /// <summary>
        /// Cached install location; a null or empty value makes the next property read query the
        /// registry again.
        /// </summary>
        private static string applicationLocation = null;
        /// <summary>
        /// Created on the first print request and reused afterwards, so settings applied to it
        /// persist between calls.
        /// </summary>
        private static PrintPreviewDialog printPreviewDialog = null;

        /// <summary>
        /// Shows a dialog to let the user know that an exception has occurred.
        /// </summary>
        public static void ShowExceptionDialog(Exception e, ref bool requestedAbort)
        {
            ShowExceptionDialog(e, null, ref requestedAbort);
        }

        /// <summary>
        /// Shows a dialog to let the user know that an exception has occurred.
        /// </summary>
        public static void ShowExceptionDialog(Exception e, Form owner, ref bool requestedAbort)
        {
            // Marshalling happens only when an owner is given and the caller is off its UI thread;
            // a null owner shows the dialog on the current thread.
            bool invokeRequired = (owner != null && owner.InvokeRequired);

            if (invokeRequired)
            {
                // The ref flag travels in the argument array, and after Invoke the value written
                // by the marshalled call is read back from slot 2.
                object[] args = new object[] { e, owner, requestedAbort };
                owner.Invoke(new InvokerDelegate(ShowExceptionDialog), args);
                requestedAbort = (bool)args[2];
            }
            else
            {
                if (exceptionDialog == null)
                    exceptionDialog = new ExceptionDialog();

                exceptionDialog.Exception = e;
                InvokeManager.ShowDialogForm(exceptionDialog);
                // The result is read from the dialog itself once ShowDialogForm has returned.
                DialogResult result = exceptionDialog.DialogResult;

                // Any result other than Abort sets the flag to false, so the caller's earlier
                // value is always overwritten.
                requestedAbort = (result == DialogResult.Abort);
            }
        }

        /// <summary>
        /// Gets the name and path of a file used for construction of temporary file names.
        /// </summary>
        public static string GetTempFileName()
        {
            return GetTempFileName(null);
        }

        /// <summary>
        /// Gets the name and path of a file used for construction of temporary file names.
        /// </summary>
        public static string GetTempFileName(string sourceFilename)
        {
            string tempFilePath;

            // With no source name, or with the setting off, the system temp folder is used;
            // Path.GetTempFileName also creates an empty file there.
            if (string.IsNullOrEmpty(sourceFilename) || !Configuration.UseSameFolderForTempFiles)
            {
                tempFilePath = Path.GetTempFileName();
            }
            else
            {
                string renameTempFile = StringHelpers.DecodeBase64Unicode("ewAwAH0ALgB0AGUAbQBwAA==");
                // Here the name comes from formatting a decoded pattern with sourceFilename as
                // argument {0}, and no file is created on disk.
                tempFilePath = string.Format(renameTempFile, sourceFilename);
            }

            return tempFilePath;
        }

        #region Application info

        /// <summary>
        /// Gets the installation location of the application.
        /// </summary>
        public static string ApplicationLocation
        {
            get
            {
                if (string.IsNullOrEmpty(applicationLocation))
                {
                    // Two-step lookup: a value read from the first key is formatted into the path
                    // of the second key, and the location is read from that second key.
                    RegistryKey regKey = Registry.LocalMachine.OpenSubKey(StringHelpers.DecodeBase64Unicode(""));
                    applicationLocation = regKey == null ? null : regKey.GetValue(StringHelpers.DecodeBase64Unicode("QQBjAHQAaQB2AGUAVgBlAHIAcwBpAG8AbgA=")) as string;
                    regKey = Registry.LocalMachine.OpenSubKey(string.Format(StringHelpers.DecodeBase64Unicode(""), applicationLocation));
                    applicationLocation = regKey == null ? null : regKey.GetValue(StringHelpers.DecodeBase64Unicode("QQBwAHAAbABpAGMAYQB0AGkAbwBuAEwAbwBjAGEAdABpAG8AbgA=")) as string;
                }

                // Returns null when either key or value is missing, and a null result is looked up
                // again on the next access.
                return applicationLocation;
            }
        }
        #endregion

        #region Printing

        /// <summary>
        /// Shows a print preview for the specified image.
        /// </summary>
        public static void ShowPrintDialog(Bitmap image, string documentName, IWin32Window owner)
        {
            showPrintDialog(image, documentName, owner);
        }

        /// <summary>
        /// Shows a print preview for the specified images.
        /// </summary>
        public static void ShowPrintDialog(List<Image> images, string documentName, IWin32Window owner)
        {
            showPrintDialog(images, documentName, owner);
        }

        /// <summary>
        /// Shows a print preview for the specified image.
        /// </summary>
        public static void ShowPrintDialog(string imagePath, string documentName, IWin32Window owner)
        {
            showPrintDialog(imagePath, documentName, owner);
        }

        /// <summary>
        /// Shows a print preview for the specified images.
        /// </summary>
        public static void ShowPrintDialog(List<string> images, string documentName, IWin32Window owner)
        {
            showPrintDialog(images, documentName, owner);
        }

        /// <summary>
        /// Every public overload passes one of the four types tested below, so exactly one SetImage
        /// branch runs per call.
        /// </summary>
        private static void showPrintDialog(object image, string documentName, IWin32Window owner)
        {
            // Without an installed printer the user sees a message and no preview is shown.
            bool printerAvail = isPrinterAvailable(owner);

            if (printerAvail)
            {
                if (printPreviewDialog == null)
                {
                    printPreviewDialog = new PrintPreviewDialog();
                }
                // Units and skin colour are reapplied on each call so that configuration changes
                // reach the reused dialog.
                printPreviewDialog.Units = Configuration.PrintUnits;
                printPreviewDialog.SkinDesign.ApplyColorToAll(Configuration.SkinBaseColor);

                if (image is Bitmap)
                    printPreviewDialog.SetImage(image as Bitmap);
                else if (image is List<Image>)
                    printPreviewDialog.SetImage(image as List<Image>);
                else if (image is string)
                    printPreviewDialog.SetImage(image as string);
                else if (image is List<string>)
                    printPreviewDialog.SetImage(image as List<string>);

                printPreviewDialog.DocumentName = documentName;
                printPreviewDialog.ShowDialog(owner);
            }
        }

        private static bool isPrinterAvailable(IWin32Window owner)
        {
            // InstalledPrinters lists the printers registered with the system; zero entries means
            // nothing can be printed.
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                string noPrintersFoundMsg = StringHelpers.DecodeBase64Unicode("TgBvACAAcAByAGkAbgB0AGUAcgAgAGkAcwAgAGkAbgBzAHQAYQBsAGwAZQBkAC4AIABBAGQAZAAgAGEAIABwAHIAaQBuAHQAZQByACwAIAB0AGgAZQBuACAAcAByAGkAbgB0ACAAYQBnAGEAaQBuAC4A");
                string errorCaption = StringHelpers.DecodeBase64Unicode("RQByAHIAbwByAA==");
                // An owner that is not a Control becomes null in this cast.
                MsgBox.Show(noPrintersFoundMsg, errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, owner as Control);
                return false;
            }

            return true;
        }

        #endregion
    }
}
