/*
 * A dialog with two links and a confirm/cancel choice. The caller shows it, then calls GetExitMode
 * to learn how it was closed. Both link labels and the shared context menu pass through
 * GetLinkUrl, which picks the address by comparing the source control with downloadLinkLabel.
 * OpenUrl then hands that address to the shell.
 */
using ZalbeTia;
using Dranefen.Modes;

namespace Dranefen.Downloads
{
	internal partial class DownloadForm : SkinnedForm
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label messageLabel;

		private System.Windows.Forms.LinkLabel downloadLinkLabel;

		private System.Windows.Forms.Label infoLabel;

		private Button confirmButton;

		private Button cancelButton;

		private System.Windows.Forms.Label titleLabel;

		private System.Windows.Forms.Panel contentPanel;

		private System.Windows.Forms.LinkLabel alternateLinkLabel;

		private System.Windows.Forms.ContextMenuStrip linkContextMenu;

		private System.Windows.Forms.ToolStripMenuItem openLinkMenuItem;

		private System.Windows.Forms.ToolStripMenuItem copyLinkMenuItem;

		/// <summary>
		/// Starts as Canceled, so closing the window by any route other than the confirm button
		/// reports cancellation.
		/// </summary>
		private ViewMode exitMode = ViewMode.Canceled;

		public DownloadForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Exceptions from Process.Start, such as having no handler for the address, are swallowed
		/// so that a failed launch does not escape the click handler.
		/// </summary>
		private static void OpenUrl(string url)
		{
			try
			{
				System.Diagnostics.Process.Start(url);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Any source other than downloadLinkLabel gets the first address. That includes the
		/// alternate label and a null SourceControl. Only downloadLinkLabel reaches the second
		/// return.
		/// </summary>
		private string GetLinkUrl(object source)
		{
			if (source != downloadLinkLabel)
			{
				return TextCodec.DecodeBase64("aAB0AHQAcAA6AC8ALwB3AHcAdwAuAG0AaQBjAHIAbwBzAG8AZgB0AC4AYwBvAG0ALwBkAG8AdwBuAGwAbwBhAGQAcwAvAGQAZQB0AGEAaQBsAHMALgBhAHMAcAB4AD8AZgBhAG0AaQBsAHkAaQBkAD0AMwAyAGIAYwAxAGIAZQBlAC0AYQAzAGYAOQAtADQAYwAxADMALQA5AGMAOQA5AC0AMgAyADAAYgA2ADIAYQAxADkAMQBlAGUAJgBkAGkAcwBwAGwAYQB5AGwAYQBuAGcAPQBlAG4A");
			}
			return TextCodec.DecodeBase64("");
		}

		private void OnOpenLinkMenuItemClick(object sender, System.EventArgs args)
		{
			// SourceControl is the label the menu was opened on, which lets one menu serve both
			// links.
			OpenUrl(GetLinkUrl(linkContextMenu.SourceControl));
		}

		private void OnCopyLinkMenuItemClick(object sender, System.EventArgs args)
		{
			System.Windows.Forms.Clipboard.SetText(GetLinkUrl(linkContextMenu.SourceControl));
		}

		private void OnDownloadLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs args)
		{
			OpenUrl(GetLinkUrl(sender));
		}

		private void OnAlternateLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs args)
		{
			OpenUrl(GetLinkUrl(sender));
		}

		private void OnCancelButtonClick(object sender, System.EventArgs args)
		{
			exitMode = ViewMode.Canceled;
			Close();
		}

		private void OnConfirmButtonClick(object sender, System.EventArgs args)
		{
			exitMode = ViewMode.Continued;
			Close();
		}

		/// <summary>
		/// Read after the form closes: it is Continued only if the confirm button was the last to
		/// close it.
		/// </summary>
		public ViewMode GetExitMode()
		{
			return exitMode;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
