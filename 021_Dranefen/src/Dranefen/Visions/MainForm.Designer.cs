namespace Dranefen.Visions
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuStrip mainMenu;
		private System.Windows.Forms.ToolStripMenuItem panelsMenuItem;
		private System.Windows.Forms.Panel panelsHost;
		private System.Windows.Forms.Panel basketPanel;
		private System.Windows.Forms.ListView basketListView;
		private System.Windows.Forms.ImageList basketImageList;
		private System.Windows.Forms.Panel detailsPanel;
		private System.Windows.Forms.Label extraCaptionLabel;
		private System.Windows.Forms.Label extraContentLabel;
		private System.Windows.Forms.Label basketCountLabel;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private System.Windows.Forms.ToolStripMenuItem MenuItem(string text, System.EventHandler click)
		{
			System.Windows.Forms.ToolStripMenuItem item = new System.Windows.Forms.ToolStripMenuItem(text);
			item.Click += click;
			return item;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu = new System.Windows.Forms.MenuStrip();
			this.panelsMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Panels");
			this.panelsHost = new System.Windows.Forms.Panel();
			this.basketPanel = new System.Windows.Forms.Panel();
			this.basketListView = new System.Windows.Forms.ListView();
			this.basketImageList = new System.Windows.Forms.ImageList(this.components);
			this.detailsPanel = new System.Windows.Forms.Panel();
			this.extraCaptionLabel = new System.Windows.Forms.Label();
			this.extraContentLabel = new System.Windows.Forms.Label();
			this.basketCountLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.ToolStripMenuItem fileMenuItem = new System.Windows.Forms.ToolStripMenuItem("&File");
			System.Windows.Forms.ToolStripMenuItem toolsMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Tools");
			System.Windows.Forms.ToolStripMenuItem helpMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Help");
			this.ContainerPanel.SuspendLayout();
			this.mainMenu.SuspendLayout();
			this.basketPanel.SuspendLayout();
			this.detailsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.MenuItem("&Add images to basket...", this.OnAddImagesMenuItemClick),
				this.MenuItem("&Remove selected images", this.OnRemoveImagesMenuItemClick),
				this.MenuItem("&Clear basket", this.OnClearBasketMenuItemClick),
				new System.Windows.Forms.ToolStripSeparator(),
				this.MenuItem("&Preferences...", this.OnPreferencesMenuItemClick),
				new System.Windows.Forms.ToolStripSeparator(),
				this.MenuItem("E&xit", this.OnExitMenuItemClick)});
			toolsMenuItem.DropDownItems.Add(this.MenuItem("&Find picture folders...", this.OnFindPictureFoldersMenuItemClick));
			helpMenuItem.DropDownItems.Add(this.MenuItem("&About...", this.OnAboutMenuItemClick));
			this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				fileMenuItem,
				this.panelsMenuItem,
				toolsMenuItem,
				helpMenuItem});
			this.mainMenu.Name = "mainMenu";
			this.mainMenu.Dock = System.Windows.Forms.DockStyle.Top;
			// 
			// panelsHost
			// 
			this.panelsHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelsHost.Name = "panelsHost";
			// 
			// basketImageList
			// 
			this.basketImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.basketImageList.ImageSize = new System.Drawing.Size(64, 64);
			// 
			// basketListView
			// 
			this.basketListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.basketListView.HideSelection = false;
			this.basketListView.LargeImageList = this.basketImageList;
			this.basketListView.Name = "basketListView";
			this.basketListView.ShowItemToolTips = true;
			this.basketListView.TabIndex = 0;
			this.basketListView.View = System.Windows.Forms.View.LargeIcon;
			this.basketListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnBasketMouseClick);
			this.basketListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnBasketMouseDoubleClick);
			this.basketListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnBasketMouseUp);
			this.basketListView.SelectedIndexChanged += new System.EventHandler(this.OnBasketSelectedIndexChanged);
			this.basketListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnBasketItemDrag);
			// 
			// extraCaptionLabel
			// 
			this.extraCaptionLabel.AutoEllipsis = true;
			this.extraCaptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.extraCaptionLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont, System.Drawing.FontStyle.Bold);
			this.extraCaptionLabel.Name = "extraCaptionLabel";
			this.extraCaptionLabel.Size = new System.Drawing.Size(240, 20);
			// 
			// extraContentLabel
			// 
			this.extraContentLabel.AutoEllipsis = true;
			this.extraContentLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extraContentLabel.Name = "extraContentLabel";
			// 
			// basketCountLabel
			// 
			this.basketCountLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.basketCountLabel.Name = "basketCountLabel";
			this.basketCountLabel.Size = new System.Drawing.Size(240, 20);
			this.basketCountLabel.Text = "The basket is empty";
			// 
			// detailsPanel
			// 
			this.detailsPanel.Controls.Add(this.extraContentLabel);
			this.detailsPanel.Controls.Add(this.extraCaptionLabel);
			this.detailsPanel.Controls.Add(this.basketCountLabel);
			this.detailsPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.detailsPanel.Name = "detailsPanel";
			this.detailsPanel.Padding = new System.Windows.Forms.Padding(6);
			this.detailsPanel.Size = new System.Drawing.Size(252, 120);
			// 
			// basketPanel
			// 
			this.basketPanel.Controls.Add(this.basketListView);
			this.basketPanel.Controls.Add(this.detailsPanel);
			this.basketPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.basketPanel.Name = "basketPanel";
			this.basketPanel.Size = new System.Drawing.Size(800, 120);
			// 
			// ContainerPanel
			// 
			this.ContainerPanel.Controls.Add(this.panelsHost);
			this.ContainerPanel.Controls.Add(this.basketPanel);
			this.ContainerPanel.Controls.Add(this.mainMenu);
			this.ContainerPanel.Size = new System.Drawing.Size(800, 560);
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(810, 592);
			this.KeyPreview = true;
			this.MainMenuStrip = this.mainMenu;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Dranefen Visions";
			this.detailsPanel.ResumeLayout(false);
			this.basketPanel.ResumeLayout(false);
			this.mainMenu.ResumeLayout(false);
			this.mainMenu.PerformLayout();
			this.ContainerPanel.ResumeLayout(false);
			this.ContainerPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
