namespace Dranefen.GlobalConfiguration
{
	partial class FileAssociationsSettings
	{
		private void InitializeComponent()
		{
			ZalbeTia.Button unselectAllButton = new ZalbeTia.Button();
			this.groupBox1 = new ZalbeTia.GroupBox();
			this.groupBox2 = new ZalbeTia.GroupBox();
			this.groupBox3 = new ZalbeTia.GroupBox();
			this.lvwFileAssociations = new System.Windows.Forms.ListView();
			this.selectAllButton = new ZalbeTia.Button();
			this.iconSizeTrackBar = new ZalbeTia.HorizontalTrackBar();
			this.thumbailPictureBox = new ZalbeTia.PictureBox();
			this.useDefaultExplorerCheckBox = new ZalbeTia.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.applyButton = new ZalbeTia.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lvwFileAssociations);
			this.groupBox1.Controls.Add(this.selectAllButton);
			this.groupBox1.Controls.Add(unselectAllButton);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(384, 160);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.Text = "Open these image files with this program";
			// 
			// lvwFileAssociations
			// 
			this.lvwFileAssociations.CheckBoxes = true;
			this.lvwFileAssociations.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
				new System.Windows.Forms.ListViewItem("jpg"),
				new System.Windows.Forms.ListViewItem("jpeg"),
				new System.Windows.Forms.ListViewItem("jpe"),
				new System.Windows.Forms.ListViewItem("png"),
				new System.Windows.Forms.ListViewItem("bmp"),
				new System.Windows.Forms.ListViewItem("gif"),
				new System.Windows.Forms.ListViewItem("tif"),
				new System.Windows.Forms.ListViewItem("tiff")});
			this.lvwFileAssociations.Location = new System.Drawing.Point(8, 20);
			this.lvwFileAssociations.Name = "lvwFileAssociations";
			this.lvwFileAssociations.Size = new System.Drawing.Size(280, 132);
			this.lvwFileAssociations.TabIndex = 0;
			this.lvwFileAssociations.View = System.Windows.Forms.View.List;
			this.lvwFileAssociations.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvwFileAssociations_ItemChecked);
			// 
			// selectAllButton
			// 
			this.selectAllButton.Location = new System.Drawing.Point(296, 20);
			this.selectAllButton.Name = "selectAllButton";
			this.selectAllButton.Size = new System.Drawing.Size(80, 23);
			this.selectAllButton.TabIndex = 1;
			this.selectAllButton.Text = "Select &all";
			this.selectAllButton.Click += new System.EventHandler(this.selectAllButton_Click);
			// 
			// unselectAllButton
			// 
			unselectAllButton.Location = new System.Drawing.Point(296, 48);
			unselectAllButton.Name = "unselectAllButton";
			unselectAllButton.Size = new System.Drawing.Size(80, 23);
			unselectAllButton.TabIndex = 2;
			unselectAllButton.Text = "Select &none";
			unselectAllButton.Click += new System.EventHandler(this.unselectAllButton_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.iconSizeTrackBar);
			this.groupBox2.Controls.Add(this.thumbailPictureBox);
			this.groupBox2.Location = new System.Drawing.Point(8, 176);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(384, 116);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.Text = "File icon size";
			// 
			// iconSizeTrackBar
			// 
			this.iconSizeTrackBar.Location = new System.Drawing.Point(8, 40);
			this.iconSizeTrackBar.Maximum = 4;
			this.iconSizeTrackBar.Minimum = 1;
			this.iconSizeTrackBar.Name = "iconSizeTrackBar";
			this.iconSizeTrackBar.Size = new System.Drawing.Size(260, 32);
			this.iconSizeTrackBar.TabIndex = 0;
			this.iconSizeTrackBar.Value = 1;
			this.iconSizeTrackBar.ValueChanged += new ZalbeTia.TrackBarBase.ValueChangedHandler(this.iconSizeTrackBar_ValueChanged);
			// 
			// thumbailPictureBox
			// 
			this.thumbailPictureBox.Location = new System.Drawing.Point(280, 12);
			this.thumbailPictureBox.Name = "thumbailPictureBox";
			this.thumbailPictureBox.Size = new System.Drawing.Size(96, 96);
			this.thumbailPictureBox.TabIndex = 1;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.useDefaultExplorerCheckBox);
			this.groupBox3.Location = new System.Drawing.Point(8, 300);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(384, 48);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.Text = "Explorer";
			// 
			// useDefaultExplorerCheckBox
			// 
			this.useDefaultExplorerCheckBox.Location = new System.Drawing.Point(8, 20);
			this.useDefaultExplorerCheckBox.Name = "useDefaultExplorerCheckBox";
			this.useDefaultExplorerCheckBox.Size = new System.Drawing.Size(368, 20);
			this.useDefaultExplorerCheckBox.TabIndex = 0;
			this.useDefaultExplorerCheckBox.Text = "Show the thumbnail view command in the explorer";
			this.useDefaultExplorerCheckBox.CheckedChanged += new ZalbeTia.CheckBox.CheckedChangedHandler(this.Changed);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.applyButton);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(400, 32);
			this.panel1.TabIndex = 3;
			// 
			// applyButton
			// 
			this.applyButton.Location = new System.Drawing.Point(312, 4);
			this.applyButton.Name = "applyButton";
			this.applyButton.Size = new System.Drawing.Size(80, 23);
			this.applyButton.TabIndex = 0;
			this.applyButton.Text = "A&pply";
			this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
			// 
			// FileAssociationsSettings
			// 
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.panel1);
			this.Name = "FileAssociationsSettings";
			this.Size = new System.Drawing.Size(400, 390);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
