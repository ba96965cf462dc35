namespace ExifTagSelection
{
	internal sealed partial class ExifTagSelectionForm
	{
		private void InitializeComponent()
		{
			this.descriptionLabel = new System.Windows.Forms.Label();
			this.tagsListView = new System.Windows.Forms.ListView();
			this.titleColumn = new System.Windows.Forms.ColumnHeader();
			this.idColumn = new System.Windows.Forms.ColumnHeader();
			this.descriptionColumn = new System.Windows.Forms.ColumnHeader();
			this.okButton = new ZalbeTia.Button();
			this.cancelButton = new ZalbeTia.Button();
			this.ContainerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// ContainerPanel
			// 
			this.ContainerPanel.Controls.Add(this.tagsListView);
			this.ContainerPanel.Controls.Add(this.descriptionLabel);
			this.ContainerPanel.Controls.Add(this.okButton);
			this.ContainerPanel.Controls.Add(this.cancelButton);
			this.ContainerPanel.Size = new System.Drawing.Size(440, 300);
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.Location = new System.Drawing.Point(8, 6);
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.Size = new System.Drawing.Size(420, 16);
			this.descriptionLabel.Text = TextHelpers.DecodeBase64Text("UwBlAGwAZQBjAHQAIAB0AGgAZQAgAHQAYQBnAHMAIAB0AG8AIABhAGQAZAA6AA==");
			// 
			// tagsListView
			// 
			this.tagsListView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tagsListView.CheckBoxes = true;
			this.tagsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.titleColumn, this.descriptionColumn, this.idColumn });
			this.tagsListView.FullRowSelect = true;
			this.tagsListView.Location = new System.Drawing.Point(8, 26);
			this.tagsListView.Name = "tagsListView";
			this.tagsListView.Size = new System.Drawing.Size(424, 240);
			this.tagsListView.TabIndex = 0;
			this.tagsListView.View = System.Windows.Forms.View.Details;
			this.tagsListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.TagsListViewItemChecked);
			this.tagsListView.Layout += new System.Windows.Forms.LayoutEventHandler(this.TagsListViewLayout);
			this.titleColumn.Text = TextHelpers.DecodeBase64Text("VABpAHQAbABlAA==");
			this.descriptionColumn.Text = TextHelpers.DecodeBase64Text("RABlAHMAYwByAGkAcAB0AGkAbwBuAA==");
			this.idColumn.Text = TextHelpers.DecodeBase64Text("SQBEAA==");
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.Enabled = false;
			this.okButton.Location = new System.Drawing.Point(266, 274);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 21);
			this.okButton.TabIndex = 1;
			this.okButton.Text = TextHelpers.DecodeBase64Text("JgBPAEsA");
			this.okButton.Click += new System.EventHandler(this.OkButtonClick);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.Location = new System.Drawing.Point(352, 274);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 21);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = TextHelpers.DecodeBase64Text("JgBDAGEAbgBjAGUAbAA=");
			this.cancelButton.Click += new System.EventHandler(this.CancelButtonClick);
			// 
			// ExifTagSelectionForm
			// 
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(450, 332);
			this.Name = TextHelpers.DecodeBase64Text("ZQB4AGkAZgBUAGEAZwBTAGUAbABlAGMAdABpAG8AbgBGAG8AcgBtAA==");
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = TextHelpers.DecodeBase64Text("QQBkAGQAIABFAHgAaQBmACAAdABhAGcAcwA=");
			this.ContainerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
