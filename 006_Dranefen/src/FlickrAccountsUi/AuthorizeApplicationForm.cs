using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Dranefen.FlickrServices;

namespace Dranefen.Flickr
{
	/// <summary>
	/// Authorization of the application for an account: a frob is fetched, the member approves it
	/// on the service's authorization page (opened in the browser), then the frob is exchanged for
	/// the account's token.
	/// </summary>
	public sealed class AuthorizeApplicationForm : ZalbeTia.SkinnedForm
	{
		private System.Windows.Forms.Label messageLabel;
		private ZalbeTia.Button openPageButton;
		private ZalbeTia.Button doneButton;
		private ZalbeTia.Button cancelButton;
		private FlickrConnector connector;
		private string frob;
		private Auth authToken;

		public AuthorizeApplicationForm()
		{
			this.InitializeComponent();
			this.connector = FlickrPanel.Configuration.GenerateConnector();
		}

		/// <summary>
		/// The account's token, its permissions and user, once authorized.
		/// </summary>
		public Auth AuthToken
		{
			get { return this.authToken; }
		}

		/// <summary>
		/// Address of the authorization page of the current frob (fetched when first needed).
		/// </summary>
		public string AuthorizationUrl
		{
			get
			{
				if (this.frob == null)
					this.frob = this.connector.Auth_GetFrob();
				return this.connector.Auth_CalcUrl(this.frob, PermissionLevels.Delete);
			}
		}

		private void OnOpenPageClicked(object sender, EventArgs e)
		{
			try
			{
				Process.Start(new ProcessStartInfo(this.AuthorizationUrl));
			}
			catch (Exception ex)
			{
				ZalbeTia.MsgBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Exchanges the approved frob for the token; closes with OK when it succeeds.
		/// </summary>
		public bool CompleteAuthorization()
		{
			try
			{
				if (this.frob == null)
					this.frob = this.connector.Auth_GetFrob();
				this.authToken = this.connector.Auth_GetToken(this.frob);
			}
			catch (Exception ex)
			{
				ZalbeTia.MsgBox.Show("The application is not authorized yet.\n\nError: " + ex.Message);
				return false;
			}
			this.DialogResult = DialogResult.OK;
			return true;
		}

		private void OnDoneClicked(object sender, EventArgs e)
		{
			this.CompleteAuthorization();
		}

		private void InitializeComponent()
		{
			this.messageLabel = new System.Windows.Forms.Label();
			this.openPageButton = new ZalbeTia.Button();
			this.doneButton = new ZalbeTia.Button();
			this.cancelButton = new ZalbeTia.Button();
			this.ContainerPanel.SuspendLayout();
			this.SuspendLayout();
			this.messageLabel.SetBounds(8, 8, 330, 60);
			this.messageLabel.Text = "Open the authorization page, allow Dranefen Visions to use your Flickr account, then click Done.";
			this.openPageButton.SetBounds(8, 76, 150, 23);
			this.openPageButton.Text = "Open authorization page";
			this.openPageButton.Click += new EventHandler(this.OnOpenPageClicked);
			this.doneButton.SetBounds(176, 76, 75, 23);
			this.doneButton.Text = "Done";
			this.doneButton.Click += new EventHandler(this.OnDoneClicked);
			this.cancelButton.SetBounds(263, 76, 75, 23);
			this.cancelButton.Text = "Cancel";
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.ContainerPanel.Controls.AddRange(new Control[] { this.messageLabel, this.openPageButton, this.doneButton, this.cancelButton });
			this.CancelButton = this.cancelButton;
			this.CanSize = false;
			this.ClientSize = new Size(360, 145);
			this.Name = "AuthorizeApplicationForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Authorize Flickr Account";
			this.ContainerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
