using System.Windows.Forms;

namespace Dranefen.Editor
{
	partial class EditorPanel
	{
		private ToolStrip toolStrip;
		private ToolStripButton openButton;
		private ToolStripButton saveButton;
		private ToolStripButton undoButton;
		private ToolStripButton redoButton;
		private ToolStripButton rotateButton;
		private ToolStripButton resizeButton;
		private ToolStripButton selectionButton;
		private ToolStripButton exifButton;
		private ToolStripButton fixButton;
		private ToolStripButton adjustmentButton;
		private ToolStripButton effectButton;
		private ZalbeTia.AdvancedPictureBox pictureBox;
		private FilterPanels.FilterPanel filterPanel;

		private void InitializeComponent()
		{
			this.toolStrip = new ToolStrip();
			this.openButton = new ToolStripButton();
			this.saveButton = new ToolStripButton();
			this.undoButton = new ToolStripButton();
			this.redoButton = new ToolStripButton();
			this.rotateButton = new ToolStripButton();
			this.resizeButton = new ToolStripButton();
			this.selectionButton = new ToolStripButton();
			this.exifButton = new ToolStripButton();
			this.fixButton = new ToolStripButton();
			this.adjustmentButton = new ToolStripButton();
			this.effectButton = new ToolStripButton();
			this.pictureBox = new ZalbeTia.AdvancedPictureBox();
			this.filterPanel = new FilterPanels.FilterPanel();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new ToolStripItem[] {
				this.openButton,
				this.saveButton,
				this.undoButton,
				this.redoButton,
				this.rotateButton,
				this.resizeButton,
				this.selectionButton,
				this.exifButton,
				new ToolStripSeparator(),
				this.fixButton,
				this.adjustmentButton,
				this.effectButton});
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.TabIndex = 0;
			// 
			// openButton
			// 
			this.openButton.Name = "openButton";
			this.openButton.Text = TextHelpers.DecodeBase64Text("TwBwAGUAbgA=");
			this.openButton.Click += new System.EventHandler(this.openButton_Click);
			// 
			// saveButton
			// 
			this.saveButton.Name = "saveButton";
			this.saveButton.Text = TextHelpers.DecodeBase64Text("UwBhAHYAZQA=");
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// undoButton
			// 
			this.undoButton.Name = "undoButton";
			this.undoButton.Text = TextHelpers.DecodeBase64Text("VQBuAGQAbwA=");
			this.undoButton.Click += new System.EventHandler(this.undoButton_Click);
			// 
			// redoButton
			// 
			this.redoButton.Name = "redoButton";
			this.redoButton.Text = TextHelpers.DecodeBase64Text("UgBlAGQAbwA=");
			this.redoButton.Click += new System.EventHandler(this.redoButton_Click);
			// 
			// rotateButton
			// 
			this.rotateButton.Name = "rotateButton";
			this.rotateButton.Text = TextHelpers.DecodeBase64Text("UgBvAHQAYQB0AGUA");
			this.rotateButton.Click += new System.EventHandler(this.rotateButton_Click);
			// 
			// resizeButton
			// 
			this.resizeButton.Name = "resizeButton";
			this.resizeButton.Text = TextHelpers.DecodeBase64Text("UgBlAHMAaQB6AGUA");
			this.resizeButton.Click += new System.EventHandler(this.resizeButton_Click);
			// 
			// selectionButton
			// 
			this.selectionButton.Name = "selectionButton";
			this.selectionButton.Text = TextHelpers.DecodeBase64Text("UwBlAGwAZQBjAHQAaQBvAG4A");
			this.selectionButton.Click += new System.EventHandler(this.selectionButton_Click);
			// 
			// exifButton
			// 
			this.exifButton.Name = "exifButton";
			this.exifButton.Text = TextHelpers.DecodeBase64Text("RQB4AGkAZgA=");
			this.exifButton.Visible = false;
			// 
			// fixButton
			// 
			this.fixButton.Name = "fixButton";
			this.fixButton.Tag = Dranefen.PluginsInterface.Filtering.FilterTypes.Fix;
			this.fixButton.Text = TextHelpers.DecodeBase64Text("RgBpAHgA");
			this.fixButton.Click += new System.EventHandler(this.filterTypeButton_Click);
			// 
			// adjustmentButton
			// 
			this.adjustmentButton.Name = "adjustmentButton";
			this.adjustmentButton.Tag = Dranefen.PluginsInterface.Filtering.FilterTypes.Adjustment;
			this.adjustmentButton.Text = TextHelpers.DecodeBase64Text("QQBkAGoAdQBzAHQAbQBlAG4AdAA=");
			this.adjustmentButton.Click += new System.EventHandler(this.filterTypeButton_Click);
			// 
			// effectButton
			// 
			this.effectButton.Name = "effectButton";
			this.effectButton.Tag = Dranefen.PluginsInterface.Filtering.FilterTypes.Effect;
			this.effectButton.Text = TextHelpers.DecodeBase64Text("RQBmAGYAZQBjAHQA");
			this.effectButton.Click += new System.EventHandler(this.filterTypeButton_Click);
			// 
			// pictureBox
			// 
			this.pictureBox.Dock = DockStyle.Fill;
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.TabIndex = 1;
			// 
			// filterPanel
			// 
			this.filterPanel.Dock = DockStyle.Right;
			this.filterPanel.Name = "filterPanel";
			this.filterPanel.Size = new System.Drawing.Size(355, 400);
			this.filterPanel.TabIndex = 2;
			this.filterPanel.FilterProgress += new System.EventHandler<Dranefen.Editor.Events.FilteringPluginEventArgs>(this.filterPanel_FilterProgress);
			// 
			// EditorPanel
			// 
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.filterPanel);
			this.Controls.Add(this.toolStrip);
			this.Name = TextHelpers.DecodeBase64Text("RQBkAGkAdABvAHIAUABhAG4AZQBsAA==");
			this.Size = new System.Drawing.Size(800, 500);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
