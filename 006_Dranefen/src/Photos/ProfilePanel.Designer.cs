using System;
using System.Drawing;
using System.Windows.Forms;

namespace Photos
{
	internal sealed partial class ProfilePanel
	{
		private void AddRow(Control parent, System.Windows.Forms.Label caption, string text, Control value, int row)
		{
			caption.Text = text;
			caption.SetBounds(6, 20 + row * 20, 90, 18);
			value.SetBounds(98, 20 + row * 20, 200, 18);
			value.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			parent.Controls.Add(caption);
			parent.Controls.Add(value);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblNSID = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.gbUser = new ZalbeTia.GroupBox();
			this.gbLinks = new ZalbeTia.GroupBox();
			this.gbPhotos = new ZalbeTia.GroupBox();
			this.llblPhotos = new LinkLabel();
			this.llblProfile = new LinkLabel();
			this.lblLocation = new System.Windows.Forms.Label();
			this.lblRealName = new System.Windows.Forms.Label();
			this.lblUserName = new System.Windows.Forms.Label();
			this.lblCount = new System.Windows.Forms.Label();
			this.lblFirstTaken = new System.Windows.Forms.Label();
			this.lblFirstUpdated = new System.Windows.Forms.Label();
			this.cmsLogged = new ContextMenuStrip(this.components);
			this.tsmiCopyLink = new ToolStripMenuItem();
			this.tsmiLinkCopy = new ToolStripMenuItem();
			this.tsmiLinkOpen = new ToolStripMenuItem();
			this.cmsProfile = new ContextMenuStrip(this.components);
			this.ctxProfileCopy = new ToolStripMenuItem();
			this.ctxProfileOpen = new ToolStripMenuItem();
			this.btRefresh = new ZalbeTia.IconButton();
			this.SuspendLayout();
			// 
			// gbUser
			// 
			this.gbUser.Text = "User";
			this.gbUser.SetBounds(4, 4, 310, 104);
			this.gbUser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.AddRow(this.gbUser, this.label1, "ID:", this.lblNSID, 0);
			this.AddRow(this.gbUser, this.label2, "User name:", this.lblUserName, 1);
			this.AddRow(this.gbUser, this.label3, "Real name:", this.lblRealName, 2);
			this.AddRow(this.gbUser, this.label4, "Location:", this.lblLocation, 3);
			// 
			// gbLinks
			// 
			this.gbLinks.Text = "Links";
			this.gbLinks.SetBounds(4, 112, 310, 64);
			this.gbLinks.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.AddRow(this.gbLinks, this.label5, "Photos:", this.llblPhotos, 0);
			this.AddRow(this.gbLinks, this.label6, "Profile:", this.llblProfile, 1);
			this.llblPhotos.ContextMenuStrip = this.cmsLogged;
			this.llblPhotos.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llblPhotos_LinkClicked);
			this.llblProfile.ContextMenuStrip = this.cmsProfile;
			this.llblProfile.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llblProfile_LinkClicked);
			// 
			// gbPhotos
			// 
			this.gbPhotos.Text = "Photos";
			this.gbPhotos.SetBounds(4, 180, 310, 84);
			this.gbPhotos.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.AddRow(this.gbPhotos, this.label7, "Count:", this.lblCount, 0);
			this.AddRow(this.gbPhotos, this.label8, "First taken:", this.lblFirstTaken, 1);
			this.AddRow(this.gbPhotos, this.label9, "First uploaded:", this.lblFirstUpdated, 2);
			// 
			// context menus
			// 
			this.tsmiLinkOpen.Text = "&Open";
			this.tsmiLinkOpen.Click += new EventHandler(this.tsmiLinkOpen_Click);
			this.tsmiLinkCopy.Text = "&Copy";
			this.tsmiLinkCopy.Click += new EventHandler(this.tsmiLinkCopy_Click);
			this.tsmiCopyLink.Text = "Copy &Link";
			this.tsmiCopyLink.Click += new EventHandler(this.tsmiCopyLink_Click);
			this.cmsLogged.Items.AddRange(new ToolStripItem[] { this.tsmiLinkOpen, this.tsmiLinkCopy, this.tsmiCopyLink });
			this.ctxProfileOpen.Text = "&Open";
			this.ctxProfileOpen.Click += new EventHandler(this.ctxProfileOpen_Click);
			this.ctxProfileCopy.Text = "&Copy";
			this.ctxProfileCopy.Click += new EventHandler(this.ctxProfileCopy_Click);
			this.cmsProfile.Items.AddRange(new ToolStripItem[] { this.ctxProfileOpen, this.ctxProfileCopy });
			// Off until a profile is loaded, as ResetProfileView leaves them.
			this.cmsLogged.Enabled = false;
			this.cmsProfile.Enabled = false;
			// 
			// btRefresh
			// 
			this.btRefresh.Text = "Refresh";
			this.btRefresh.SetBounds(4, 268, 80, 22);
			this.btRefresh.Enabled = false;
			this.btRefresh.Click += new EventHandler(this.btRefresh_Click);
			// 
			// ProfilePanel
			// 
			this.Controls.AddRange(new Control[] { this.gbUser, this.gbLinks, this.gbPhotos, this.btRefresh });
			this.Name = "ProfilePanel";
			this.Size = new Size(318, 296);
			this.ResumeLayout(false);
		}
	}
}
