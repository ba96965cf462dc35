namespace Dranefen.Visions
{
	partial class PreferencesDialog
	{
		private System.Windows.Forms.TabControl pagesTabControl;
		private System.Windows.Forms.TabPage fileAssociationsPage;
		private Dranefen.GlobalConfiguration.FileAssociationsSettings fileAssociationsSettings;
		private ZalbeTia.Button okButton;
		private ZalbeTia.Button cancelButton;

		private void InitializeComponent()
		{
			this.pagesTabControl = new System.Windows.Forms.TabControl();
			this.fileAssociationsPage = new System.Windows.Forms.TabPage();
			this.fileAssociationsSettings = new Dranefen.GlobalConfiguration.FileAssociationsSettings();
			this.okButton = new ZalbeTia.Button();
			this.cancelButton = new ZalbeTia.Button();
			this.ContainerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// pagesTabControl
			// 
			this.pagesTabControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pagesTabControl.Location = new System.Drawing.Point(8, 8);
			this.pagesTabControl.Name = "pagesTabControl";
			this.pagesTabControl.ShowToolTips = true;
			this.pagesTabControl.Size = new System.Drawing.Size(504, 464);
			this.pagesTabControl.TabIndex = 0;
			// 
			// fileAssociationsPage
			// 
			this.fileAssociationsPage.Controls.Add(this.fileAssociationsSettings);
			this.fileAssociationsPage.Name = "fileAssociationsPage";
			this.fileAssociationsPage.Text = "File associations";
			// 
			// fileAssociationsSettings
			// 
			this.fileAssociationsSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fileAssociationsSettings.Name = "fileAssociationsSettings";
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.Location = new System.Drawing.Point(348, 480);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "&OK";
			this.okButton.Click += new System.EventHandler(this.OnOkButtonClick);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(432, 480);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 23);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "&Cancel";
			// 
			// ContainerPanel
			// 
			this.ContainerPanel.Controls.Add(this.pagesTabControl);
			this.ContainerPanel.Controls.Add(this.okButton);
			this.ContainerPanel.Controls.Add(this.cancelButton);
			this.ContainerPanel.Size = new System.Drawing.Size(520, 512);
			// 
			// PreferencesDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(530, 544);
			this.Name = "PreferencesDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Preferences";
			this.ContainerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
