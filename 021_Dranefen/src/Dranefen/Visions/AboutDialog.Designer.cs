namespace Dranefen.Visions
{
	partial class About
	{
		private void InitializeComponent()
		{
			ZalbeTia.Button closeButton = new ZalbeTia.Button();
			System.Windows.Forms.LinkLabel websiteLinkLabel = new System.Windows.Forms.LinkLabel();
			System.Windows.Forms.LinkLabel secondLinkLabel = new System.Windows.Forms.LinkLabel();
			System.Windows.Forms.LinkLabel thirdLinkLabel = new System.Windows.Forms.LinkLabel();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.bannerPictureBox = new System.Windows.Forms.PictureBox();
			this.logoPictureBox = new System.Windows.Forms.PictureBox();
			this.productLabel = new System.Windows.Forms.Label();
			this.versionLabel = new System.Windows.Forms.Label();
			this.copyrightLabel = new System.Windows.Forms.Label();
			this.creditsTextBox = new System.Windows.Forms.RichTextBox();
			this.ContainerPanel.SuspendLayout();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// bannerPictureBox
			// 
			this.bannerPictureBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.bannerPictureBox.Name = "bannerPictureBox";
			this.bannerPictureBox.Size = new System.Drawing.Size(400, 8);
			this.bannerPictureBox.TabStop = false;
			// 
			// logoPictureBox
			// 
			this.logoPictureBox.Location = new System.Drawing.Point(12, 20);
			this.logoPictureBox.Name = "logoPictureBox";
			this.logoPictureBox.Size = new System.Drawing.Size(64, 64);
			this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.logoPictureBox.TabStop = false;
			// 
			// productLabel
			// 
			this.productLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 12F, System.Drawing.FontStyle.Bold);
			this.productLabel.Location = new System.Drawing.Point(88, 20);
			this.productLabel.Name = "productLabel";
			this.productLabel.Size = new System.Drawing.Size(300, 24);
			this.productLabel.Text = "Dranefen Visions";
			// 
			// versionLabel
			// 
			this.versionLabel.Location = new System.Drawing.Point(88, 46);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new System.Drawing.Size(300, 18);
			// 
			// copyrightLabel
			// 
			this.copyrightLabel.Location = new System.Drawing.Point(88, 66);
			this.copyrightLabel.Name = "copyrightLabel";
			this.copyrightLabel.Size = new System.Drawing.Size(300, 18);
			// 
			// websiteLinkLabel
			// 
			websiteLinkLabel.Location = new System.Drawing.Point(88, 90);
			websiteLinkLabel.Name = "websiteLinkLabel";
			websiteLinkLabel.Size = new System.Drawing.Size(90, 18);
			websiteLinkLabel.TabIndex = 1;
			websiteLinkLabel.TabStop = true;
			websiteLinkLabel.Text = "Website";
			websiteLinkLabel.Click += new System.EventHandler(this.OnWebsiteLinkClick);
			// 
			// secondLinkLabel
			// 
			secondLinkLabel.Location = new System.Drawing.Point(184, 90);
			secondLinkLabel.Name = "secondLinkLabel";
			secondLinkLabel.Size = new System.Drawing.Size(90, 18);
			secondLinkLabel.TabIndex = 2;
			secondLinkLabel.TabStop = true;
			secondLinkLabel.Text = "Link 2";
			secondLinkLabel.Click += new System.EventHandler(this.OnSecondLinkClick);
			// 
			// thirdLinkLabel
			// 
			thirdLinkLabel.Location = new System.Drawing.Point(280, 90);
			thirdLinkLabel.Name = "thirdLinkLabel";
			thirdLinkLabel.Size = new System.Drawing.Size(90, 18);
			thirdLinkLabel.TabIndex = 3;
			thirdLinkLabel.TabStop = true;
			thirdLinkLabel.Text = "Link 3";
			thirdLinkLabel.Click += new System.EventHandler(this.OnThirdLinkClick);
			// 
			// creditsTextBox
			// 
			this.creditsTextBox.Location = new System.Drawing.Point(12, 116);
			this.creditsTextBox.Name = "creditsTextBox";
			this.creditsTextBox.ReadOnly = true;
			this.creditsTextBox.Size = new System.Drawing.Size(376, 80);
			this.creditsTextBox.TabIndex = 4;
			this.creditsTextBox.Text = "";
			// 
			// closeButton
			// 
			closeButton.Location = new System.Drawing.Point(308, 204);
			closeButton.Name = "closeButton";
			closeButton.Size = new System.Drawing.Size(80, 23);
			closeButton.TabIndex = 0;
			closeButton.Text = "&Close";
			closeButton.Click += new System.EventHandler(this.OnCloseButtonClick);
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.bannerPictureBox);
			this.contentPanel.Controls.Add(this.logoPictureBox);
			this.contentPanel.Controls.Add(this.productLabel);
			this.contentPanel.Controls.Add(this.versionLabel);
			this.contentPanel.Controls.Add(this.copyrightLabel);
			this.contentPanel.Controls.Add(websiteLinkLabel);
			this.contentPanel.Controls.Add(secondLinkLabel);
			this.contentPanel.Controls.Add(thirdLinkLabel);
			this.contentPanel.Controls.Add(this.creditsTextBox);
			this.contentPanel.Controls.Add(closeButton);
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Name = "contentPanel";
			// 
			// ContainerPanel
			// 
			this.ContainerPanel.Controls.Add(this.contentPanel);
			this.ContainerPanel.Size = new System.Drawing.Size(400, 236);
			// 
			// About
			// 
			this.CancelButton = closeButton;
			this.CanSize = false;
			this.ClientSize = new System.Drawing.Size(410, 268);
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About Dranefen Visions";
			this.contentPanel.ResumeLayout(false);
			this.ContainerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
