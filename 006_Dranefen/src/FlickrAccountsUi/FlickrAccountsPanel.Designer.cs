using System;
using System.Drawing;
using System.Windows.Forms;

namespace FlickrAccountsUi
{
	internal sealed partial class FlickrAccountsPanel
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.logoPictureBox = new PictureBox();
			this.titleLabel = new Label();
			this.usersListView = new ListView();
			this.userNameColumn = new ColumnHeader();
			this.addUserButton = new ZalbeTia.Button();
			this.selectUserButton = new ZalbeTia.Button();
			this.SuspendLayout();
			// 
			// logoPictureBox
			// 
			this.logoPictureBox.SetBounds(4, 4, 32, 32);
			this.logoPictureBox.Name = "logoPictureBox";
			// 
			// titleLabel
			// 
			this.titleLabel.SetBounds(40, 4, 170, 32);
			this.titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.titleLabel.TextAlign = ContentAlignment.MiddleLeft;
			this.titleLabel.Text = "Flickr accounts";
			this.titleLabel.Name = "titleLabel";
			// 
			// usersListView
			// 
			this.userNameColumn.Text = "User";
			this.usersListView.Columns.Add(this.userNameColumn);
			this.usersListView.View = View.Details;
			this.usersListView.FullRowSelect = true;
			this.usersListView.MultiSelect = false;
			this.usersListView.HideSelection = false;
			this.usersListView.HeaderStyle = ColumnHeaderStyle.None;
			this.usersListView.SetBounds(4, 40, 208, 280);
			this.usersListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.usersListView.Name = "usersListView";
			this.usersListView.DoubleClick += new EventHandler(this.usersListView_DoubleClick);
			this.usersListView.SelectedIndexChanged += new EventHandler(this.usersListView_SelectedIndexChanged);
			// 
			// addUserButton
			// 
			this.addUserButton.SetBounds(4, 326, 100, 23);
			this.addUserButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.addUserButton.Text = "Add account...";
			this.addUserButton.Name = "addUserButton";
			this.addUserButton.Click += new EventHandler(this.addUserButton_Click);
			// 
			// selectUserButton
			// 
			this.selectUserButton.SetBounds(112, 326, 100, 23);
			this.selectUserButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.selectUserButton.Text = "Select";
			this.selectUserButton.Enabled = false;
			this.selectUserButton.Name = "selectUserButton";
			this.selectUserButton.Click += new EventHandler(this.selectUserButton_Click);
			// 
			// FlickrAccountsPanel
			// 
			this.Controls.AddRange(new Control[] { this.logoPictureBox, this.titleLabel, this.usersListView, this.addUserButton, this.selectUserButton });
			this.Name = "FlickrAccountsPanel";
			this.Size = new Size(216, 356);
			this.ResumeLayout(false);
		}
	}
}
