/*
 * About box that adds the application version to its caption and version label. Three link
 * handlers open fixed web addresses through OpenWebsite.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Dranefen;
using ZalbeTia;

namespace Dranefen.Visions
{
	public partial class About : SkinnedForm
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Panel contentPanel;

		private System.Windows.Forms.Label versionLabel;

		private System.Windows.Forms.Label productLabel;

		private System.Windows.Forms.Label copyrightLabel;

		private System.Windows.Forms.PictureBox logoPictureBox;

		private System.Windows.Forms.PictureBox bannerPictureBox;

		private RichTextBox creditsTextBox;

		public About()
		{
			InitializeComponent();
			string version = AppInfo.GetVersion();
			// The designer caption stays first, followed by the decoded fragments around the
			// version, so the base title is kept.
			Text = Text + TextCodec.DecodeBase64("IAAoAA==") + version + TextCodec.DecodeBase64("KQA=");
			string format = TextCodec.DecodeBase64("VgBlAHIAcwBpAG8AbgAgAHsAMAB9AA==");
			// The decoded text is a composite format string, and the version is its only argument.
			versionLabel.Text = string.Format(format, AppInfo.GetVersion());
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void OpenWebsite(string url)
		{
			// The wait cursor covers the time Process.Start takes to launch a handler. The reset
			// sits after the try/catch, so the cursor is restored whether or not the launch
			// throws.
			Cursor = Cursors.WaitCursor;
			try
			{
				Process.Start(url);
			}
			catch
			{
			}
			Cursor = Cursors.Default;
		}

		private void OnCloseButtonClick(object sender, EventArgs args)
		{
			Close();
		}

		private void OnWebsiteLinkClick(object sender, EventArgs args)
		{
			OpenWebsite(TextCodec.DecodeBase64("aAB0AHQAcAA6AC8ALwB3AHcAdwAuAHQAdwBpAG4AcwAtAHMAbwBsAHUAdABpAG8AbgBzAC4AYwBvAG0A"));
		}

		private void OnSecondLinkClick(object sender, EventArgs args)
		{
			OpenWebsite(TextCodec.DecodeBase64("aAB0AHQAcAA6AC8ALwBzAGwAaQBtAGQAeAAuAG0AZAB4AGkAbgBmAG8ALgBjAG8AbQAvAA=="));
		}

		private void OnThirdLinkClick(object sender, EventArgs args)
		{
			OpenWebsite(TextCodec.DecodeBase64("aAB0AHQAcAA6AC8ALwB3AHcAdwAuAGYAbABpAGMAawByAC4AYwBvAG0ALwA="));
		}
	}
}
