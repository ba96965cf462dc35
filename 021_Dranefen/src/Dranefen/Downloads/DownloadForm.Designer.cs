namespace Dranefen.Downloads
{
	partial class DownloadForm
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.titleLabel = new System.Windows.Forms.Label();
			this.messageLabel = new System.Windows.Forms.Label();
			this.downloadLinkLabel = new System.Windows.Forms.LinkLabel();
			this.alternateLinkLabel = new System.Windows.Forms.LinkLabel();
			this.infoLabel = new System.Windows.Forms.Label();
			this.confirmButton = new ZalbeTia.Button();
			this.cancelButton = new ZalbeTia.Button();
			this.linkContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.openLinkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyLinkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ContainerPanel.SuspendLayout();
			this.contentPanel.SuspendLayout();
			this.linkContextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont, System.Drawing.FontStyle.Bold);
			this.titleLabel.Location = new System.Drawing.Point(12, 10);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(376, 18);
			this.titleLabel.Text = "A component is missing";
			// 
			// messageLabel
			// 
			this.messageLabel.Location = new System.Drawing.Point(12, 32);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(376, 44);
			this.messageLabel.Text = "The 3-D view could not start its graphics device. Download and install the missing runtime from one of these pages:";
			// 
			// downloadLinkLabel
			// 
			this.downloadLinkLabel.ContextMenuStrip = this.linkContextMenu;
			this.downloadLinkLabel.Location = new System.Drawing.Point(12, 80);
			this.downloadLinkLabel.Name = "downloadLinkLabel";
			this.downloadLinkLabel.Size = new System.Drawing.Size(180, 18);
			this.downloadLinkLabel.TabIndex = 2;
			this.downloadLinkLabel.TabStop = true;
			this.downloadLinkLabel.Text = "Download page";
			this.downloadLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnDownloadLinkClicked);
			// 
			// alternateLinkLabel
			// 
			this.alternateLinkLabel.ContextMenuStrip = this.linkContextMenu;
			this.alternateLinkLabel.Location = new System.Drawing.Point(200, 80);
			this.alternateLinkLabel.Name = "alternateLinkLabel";
			this.alternateLinkLabel.Size = new System.Drawing.Size(180, 18);
			this.alternateLinkLabel.TabIndex = 3;
			this.alternateLinkLabel.TabStop = true;
			this.alternateLinkLabel.Text = "Alternate download";
			this.alternateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnAlternateLinkClicked);
			// 
			// infoLabel
			// 
			this.infoLabel.Location = new System.Drawing.Point(12, 104);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size(376, 32);
			this.infoLabel.Text = "Press Continue once it is installed to start the 3-D view again, or Cancel to go on without it.";
			// 
			// confirmButton
			// 
			this.confirmButton.Location = new System.Drawing.Point(224, 142);
			this.confirmButton.Name = "confirmButton";
			this.confirmButton.Size = new System.Drawing.Size(80, 23);
			this.confirmButton.TabIndex = 0;
			this.confirmButton.Text = "C&ontinue";
			this.confirmButton.Click += new System.EventHandler(this.OnConfirmButtonClick);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(308, 142);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
			// 
			// linkContextMenu
			// 
			this.linkContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.openLinkMenuItem,
				this.copyLinkMenuItem});
			this.linkContextMenu.Name = "linkContextMenu";
			// 
			// openLinkMenuItem
			// 
			this.openLinkMenuItem.Name = "openLinkMenuItem";
			this.openLinkMenuItem.Text = "&Open link";
			this.openLinkMenuItem.Click += new System.EventHandler(this.OnOpenLinkMenuItemClick);
			// 
			// copyLinkMenuItem
			// 
			this.copyLinkMenuItem.Name = "copyLinkMenuItem";
			this.copyLinkMenuItem.Text = "&Copy link";
			this.copyLinkMenuItem.Click += new System.EventHandler(this.OnCopyLinkMenuItemClick);
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.titleLabel);
			this.contentPanel.Controls.Add(this.messageLabel);
			this.contentPanel.Controls.Add(this.downloadLinkLabel);
			this.contentPanel.Controls.Add(this.alternateLinkLabel);
			this.contentPanel.Controls.Add(this.infoLabel);
			this.contentPanel.Controls.Add(this.confirmButton);
			this.contentPanel.Controls.Add(this.cancelButton);
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Name = "contentPanel";
			// 
			// ContainerPanel
			// 
			this.ContainerPanel.Controls.Add(this.contentPanel);
			this.ContainerPanel.Size = new System.Drawing.Size(400, 176);
			// 
			// DownloadForm
			// 
			this.AcceptButton = this.confirmButton;
			this.CancelButton = this.cancelButton;
			this.CanSize = false;
			this.ClientSize = new System.Drawing.Size(410, 208);
			this.Name = "DownloadForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Download";
			this.linkContextMenu.ResumeLayout(false);
			this.contentPanel.ResumeLayout(false);
			this.ContainerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
