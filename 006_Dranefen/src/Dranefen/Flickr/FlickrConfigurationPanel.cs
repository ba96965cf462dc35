/*
 * Shows the Flickr settings as five labelled input rows and copies them between the controls and a
 * FlickrConfiguration. UpdateConfigurationPanel fills the controls from the configuration. The
 * configuration's SavingConfiguration event copies the control values back, and Dispose detaches
 * that handler so a disposed panel is no longer called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dranefen.General;

namespace Dranefen.Flickr
{
	/// <summary>
	/// Settings page of the Flickr panel in the preferences.
	/// </summary>
	internal sealed class FlickrConfigurationPanel : ConfigurationPanel
	{
		private FlickrConfiguration configuration;
		private TextBox serviceAddressTextBox = new TextBox();
		private TextBox apiKeyTextBox = new TextBox();
		private TextBox sharedSecretTextBox = new TextBox();
		private NumericUpDown photosPerPageUpDown = new NumericUpDown();
		private TextBox targetLocationTextBox = new TextBox();

		public FlickrConfigurationPanel(FlickrConfiguration configuration)
		{
			this.configuration = configuration;
			// This range matches the clamp in UpdateConfigurationPanel, so a stored value outside
			// it can still be shown.
			this.photosPerPageUpDown.Minimum = 1;
			this.photosPerPageUpDown.Maximum = 100;
			this.AddRow(0, "Service address:", this.serviceAddressTextBox);
			this.AddRow(1, "API key:", this.apiKeyTextBox);
			this.AddRow(2, "Shared secret:", this.sharedSecretTextBox);
			this.AddRow(3, "Photos per page:", this.photosPerPageUpDown);
			this.AddRow(4, "Download folder:", this.targetLocationTextBox);
			this.configuration.SavingConfiguration += this.OnSavingConfiguration;
		}

		public override string Title
		{
			get { return "Flickr"; }
		}

		public override string Description
		{
			get { return "Flickr service, keys, photos per page and download folder"; }
		}

		/// <summary>
		/// Rows sit 28 pixels apart, with each control 2 pixels above its label: for row 2 the
		/// label is at y 68 and the control at y 66. The right anchor lets the input widen with the
		/// panel.
		/// </summary>
		private void AddRow(int row, string text, Control control)
		{
			Label label = new Label();
			label.Text = text;
			label.Location = new Point(8, 12 + row * 28);
			label.Size = new Size(110, 20);
			control.Location = new Point(120, 10 + row * 28);
			control.Size = new Size(260, 20);
			control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.Controls.Add(label);
			this.Controls.Add(control);
		}

		public override void UpdateConfigurationPanel()
		{
			base.UpdateConfigurationPanel();
			this.serviceAddressTextBox.Text = this.configuration.ServiceAddress;
			this.apiKeyTextBox.Text = this.configuration.ApiKey;
			this.sharedSecretTextBox.Text = this.configuration.SharedSecret;
			// NumericUpDown throws when Value falls outside Minimum..Maximum, so the stored count
			// is clamped first: 0 becomes 1 and 250 becomes 100.
			this.photosPerPageUpDown.Value = Math.Min(Math.Max(this.configuration.PhotosPerPage, 1), 100);
			this.targetLocationTextBox.Text = this.configuration.TargetStorageLocation;
		}

		private void OnSavingConfiguration(object sender, EventArgs e)
		{
			// The event can still arrive after the panel is gone, and disposed controls are not
			// read then.
			if (this.IsDisposed)
				return;
			this.configuration.ServiceAddress = this.serviceAddressTextBox.Text;
			this.configuration.ApiKey = this.apiKeyTextBox.Text;
			this.configuration.SharedSecret = this.sharedSecretTextBox.Text;
			this.configuration.PhotosPerPage = (long)this.photosPerPageUpDown.Value;
			this.configuration.TargetStorageLocation = this.targetLocationTextBox.Text;
		}

		protected override void Dispose(bool disposing)
		{
			// Without this detach the configuration would keep a reference to the panel and go on
			// calling it.
			if (disposing)
				this.configuration.SavingConfiguration -= this.OnSavingConfiguration;
			base.Dispose(disposing);
		}
	}
}
