namespace Dranefen.GlobalConfiguration
{
	partial class FileAssociationsSettings
	{
		private void InitializeComponent()
		{
			ZalbeTia.Button unselectAllButton = new ZalbeTia.Button();
			this.fileTypesGroupBox = new ZalbeTia.GroupBox();
			this.iconSizeGroupBox = new ZalbeTia.GroupBox();
			this.explorerGroupBox = new ZalbeTia.GroupBox();
			this.lvwFileAssociations = new System.Windows.Forms.ListView();
			this.selectAllButton = new ZalbeTia.Button();
			this.iconSizeTrackBar = new ZalbeTia.HorizontalTrackBar();
			this.iconPreviewPictureBox = new ZalbeTia.PictureBox();
			this.useDefaultExplorerCheckBox = new ZalbeTia.CheckBox();
			this.buttonsPanel = new System.Windows.Forms.Panel();
			this.applyButton = new ZalbeTia.Button();
			this.fileTypesGroupBox.SuspendLayout();
			this.iconSizeGroupBox.SuspendLayout();
			this.explorerGroupBox.SuspendLayout();
			this.buttonsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// fileTypesGroupBox
			// 
			this.fileTypesGroupBox.Controls.Add(this.lvwFileAssociations);
			this.fileTypesGroupBox.Controls.Add(this.selectAllButton);
			this.fileTypesGroupBox.Controls.Add(unselectAllButton);
			this.fileTypesGroupBox.Location = new System.Drawing.Point(8, 8);
			this.fileTypesGroupBox.Name = "fileTypesGroupBox";
			this.fileTypesGroupBox.Size = new System.Drawing.Size(384, 160);
			this.fileTypesGroupBox.TabIndex = 0;
			this.fileTypesGroupBox.Text = "Open these image files with this program";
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
			// iconSizeGroupBox
			// 
			this.iconSizeGroupBox.Controls.Add(this.iconSizeTrackBar);
			this.iconSizeGroupBox.Controls.Add(this.iconPreviewPictureBox);
			this.iconSizeGroupBox.Location = new System.Drawing.Point(8, 176);
			this.iconSizeGroupBox.Name = "iconSizeGroupBox";
			this.iconSizeGroupBox.Size = new System.Drawing.Size(384, 116);
			this.iconSizeGroupBox.TabIndex = 1;
			this.iconSizeGroupBox.Text = "File icon size";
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
			// iconPreviewPictureBox
			// 
			this.iconPreviewPictureBox.Location = new System.Drawing.Point(280, 12);
			this.iconPreviewPictureBox.Name = "iconPreviewPictureBox";
			this.iconPreviewPictureBox.Size = new System.Drawing.Size(96, 96);
			this.iconPreviewPictureBox.TabIndex = 1;
			// 
			// explorerGroupBox
			// 
			this.explorerGroupBox.Controls.Add(this.useDefaultExplorerCheckBox);
			this.explorerGroupBox.Location = new System.Drawing.Point(8, 300);
			this.explorerGroupBox.Name = "explorerGroupBox";
			this.explorerGroupBox.Size = new System.Drawing.Size(384, 48);
			this.explorerGroupBox.TabIndex = 2;
			this.explorerGroupBox.Text = "Explorer";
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
			// buttonsPanel
			// 
			this.buttonsPanel.Controls.Add(this.applyButton);
			this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonsPanel.Name = "buttonsPanel";
			this.buttonsPanel.Size = new System.Drawing.Size(400, 32);
			this.buttonsPanel.TabIndex = 3;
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
			this.Controls.Add(this.fileTypesGroupBox);
			this.Controls.Add(this.iconSizeGroupBox);
			this.Controls.Add(this.explorerGroupBox);
			this.Controls.Add(this.buttonsPanel);
			this.Name = "FileAssociationsSettings";
			this.Size = new System.Drawing.Size(400, 390);
			this.fileTypesGroupBox.ResumeLayout(false);
			this.iconSizeGroupBox.ResumeLayout(false);
			this.explorerGroupBox.ResumeLayout(false);
			this.buttonsPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
