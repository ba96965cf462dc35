using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

using ZalbeTia;
using Dranefen.General;


namespace Dranefen.Editor {
	[ToolboxItem(false)]
	public sealed class EditorConfigurationPanel: ConfigurationPanel
    {
        private System.ComponentModel.IContainer components;

		private ZalbeTia.CheckBox chbEnableWarnings;
		private System.Windows.Forms.Label lblMaxHistoryItems;
		private System.Windows.Forms.NumericUpDown nudMaxHistoryItems;
		private ZalbeTia.GroupBox group1;
		private ZalbeTia.GroupBox group2;
        private ZalbeTia.CheckBox cbUseScaledPreview;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudLivePreviewDelay;
        private System.Windows.Forms.Label label1;
		private EditorConfiguration m_Config;

		public EditorConfigurationPanel(EditorConfiguration config)
		{
			m_Config = config;
			InitializeComponent();
			m_Config.SavingConfiguration += new EventHandler(configurationPanelSavingHandler);
			this.Disposed += new EventHandler(configurationPanelUnloadingHandler);
		}

        #region Cleanup

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.chbEnableWarnings = new ZalbeTia.CheckBox();
			this.lblMaxHistoryItems = new System.Windows.Forms.Label();
			this.nudMaxHistoryItems = new System.Windows.Forms.NumericUpDown();
			this.group1 = new ZalbeTia.GroupBox();
			this.group2 = new ZalbeTia.GroupBox();
			this.cbUseScaledPreview = new ZalbeTia.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.nudLivePreviewDelay = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxHistoryItems)).BeginInit();
			this.group1.SuspendLayout();
			this.group2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudLivePreviewDelay)).BeginInit();
			this.SuspendLayout();
			// 
			// chbEnableWarnings
			// 
			this.chbEnableWarnings.Checked = false;
			this.chbEnableWarnings.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.chbEnableWarnings.Font = new System.Drawing.Font(TextHelpers.DecodeBase64Text("VABhAGgAbwBtAGEA"), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chbEnableWarnings.Location = new System.Drawing.Point(12, 16);
			this.chbEnableWarnings.Name = TextHelpers.DecodeBase64Text("YwBoAGIARQBuAGEAYgBsAGUAVwBhAHIAbgBpAG4AZwBzAA==");
			this.chbEnableWarnings.Pushed = false;
			this.chbEnableWarnings.ShadowEnabled = ZalbeTia.ExpandedBoolean.True;
			this.chbEnableWarnings.Size = new System.Drawing.Size(109, 17);
			this.chbEnableWarnings.SkinPath = TextHelpers.DecodeBase64Text("UwBrAGkAbgBfAEQAYQB0AGEAXwBDAGgAZQBjAGsAQgBvAHgA");
			this.chbEnableWarnings.TabIndex = 0;
			this.chbEnableWarnings.Text = TextHelpers.DecodeBase64Text("RQBuAGEAYgBsAGUAIAB3AGEAcgBuAGkAbgBnAHMA");
			this.chbEnableWarnings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.chbEnableWarnings.ThreeState = false;
			// 
			// lblMaxHistoryItems
			// 
			this.lblMaxHistoryItems.AutoSize = true;
			this.lblMaxHistoryItems.Location = new System.Drawing.Point(12, 36);
			this.lblMaxHistoryItems.Name = TextHelpers.DecodeBase64Text("bABhAGIAZQBsADEA");
			this.lblMaxHistoryItems.Size = new System.Drawing.Size(122, 13);
			this.lblMaxHistoryItems.TabIndex = 1;
			this.lblMaxHistoryItems.Text = TextHelpers.DecodeBase64Text("VQBuAGQAbwAgAHMAdABlAHAAcwA6AA==");
			// 
			// nudMaxHistoryItems
			// 
			this.nudMaxHistoryItems.Location = new System.Drawing.Point(134, 34);
			this.nudMaxHistoryItems.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
			this.nudMaxHistoryItems.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.nudMaxHistoryItems.Name = TextHelpers.DecodeBase64Text("Yg==");
			this.nudMaxHistoryItems.Size = new System.Drawing.Size(53, 21);
			this.nudMaxHistoryItems.TabIndex = 2;
			this.nudMaxHistoryItems.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
			// 
			// group1
			// 
			this.group1.CaptionColor = System.Drawing.Color.Black;
			this.group1.Controls.Add(this.chbEnableWarnings);
			this.group1.Controls.Add(this.lblMaxHistoryItems);
			this.group1.Controls.Add(this.nudMaxHistoryItems);
			this.group1.Dock = System.Windows.Forms.DockStyle.Top;
			this.group1.Location = new System.Drawing.Point(0, 0);
			this.group1.Name = TextHelpers.DecodeBase64Text("ZwByAG8AdQBwAEIAbwB4ADYA");
			this.group1.Size = new System.Drawing.Size(490, 63);
			this.group1.TabIndex = 5;
			this.group1.Text = TextHelpers.DecodeBase64Text("RwBlAG4AZQByAGEAbAA=");
			// 
			// group2
			// 
			this.group2.CaptionColor = System.Drawing.Color.Black;
			this.group2.Controls.Add(this.cbUseScaledPreview);
			this.group2.Controls.Add(this.label2);
			this.group2.Controls.Add(this.nudLivePreviewDelay);
			this.group2.Controls.Add(this.label1);
			this.group2.Dock = System.Windows.Forms.DockStyle.Top;
			this.group2.Location = new System.Drawing.Point(0, 63);
			this.group2.Name = TextHelpers.DecodeBase64Text("ZwByAG8AdQBwADIA");
			this.group2.Size = new System.Drawing.Size(490, 64);
			this.group2.TabIndex = 6;
			this.group2.Text = TextHelpers.DecodeBase64Text("RgBpAGwAdABlAHIAIABwAHIAZQB2AGkAZQB3AA==");
			// 
			// cbUseScaledPreview
			// 
			this.cbUseScaledPreview.Checked = false;
			this.cbUseScaledPreview.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.cbUseScaledPreview.Font = new System.Drawing.Font(TextHelpers.DecodeBase64Text("VABhAGgAbwBtAGEA"), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cbUseScaledPreview.Location = new System.Drawing.Point(12, 18);
			this.cbUseScaledPreview.Name = TextHelpers.DecodeBase64Text("YwBoAGsAVQBzAGUAUwBjAGEAbABlAGQAUAByAGUAdgBpAGUAdwA=");
			this.cbUseScaledPreview.Pushed = false;
			this.cbUseScaledPreview.ShadowEnabled = ZalbeTia.ExpandedBoolean.True;
			this.cbUseScaledPreview.Size = new System.Drawing.Size(210, 17);
			this.cbUseScaledPreview.SkinPath = TextHelpers.DecodeBase64Text("UwBrAGkAbgBfAEQAYQB0AGEAXwBDAGgAZQBjAGsAQgBvAHgA");
			this.cbUseScaledPreview.TabIndex = 10;
			this.cbUseScaledPreview.Text = TextHelpers.DecodeBase64Text("VQBzAGUAIABzAGMAYQBsAGUAZAAgAHAAcgBlAHYAaQBlAHcAIABmAG8AcgAgAGwAYQByAGcAZQAgAGkAbQBhAGcAZQBzAA==");
			this.cbUseScaledPreview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cbUseScaledPreview.ThreeState = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(260, 38);
			this.label2.Name = TextHelpers.DecodeBase64Text("bABhAGIAZQBsADMA");
			this.label2.Size = new System.Drawing.Size(20, 13);
			this.label2.TabIndex = 9;
			this.label2.Text = TextHelpers.DecodeBase64Text("bQBpAGwAbABpAHMAZQBjAG8AbgBkAHMA");
			// 
			// nudLivePreviewDelay
			// 
			this.nudLivePreviewDelay.Location = new System.Drawing.Point(201, 36);
			this.nudLivePreviewDelay.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
			this.nudLivePreviewDelay.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.nudLivePreviewDelay.Name = TextHelpers.DecodeBase64Text("ZY==");
			this.nudLivePreviewDelay.Size = new System.Drawing.Size(53, 21);
			this.nudLivePreviewDelay.TabIndex = 8;
			this.nudLivePreviewDelay.Value = new decimal(new int[] {
            250,
            0,
            0,
            0});
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 38);
			this.label1.Name = TextHelpers.DecodeBase64Text("bABhAGIAZQBsADIA");
			this.label1.Size = new System.Drawing.Size(186, 13);
			this.label1.TabIndex = 7;
			this.label1.Text = TextHelpers.DecodeBase64Text("UAByAGUAdgBpAGUAdwAgAGQAZQBsAGEAeQA6AA==");
			// 
			// EditorConfigurationPanel
			// 
			this.Controls.Add(this.group2);
			this.Controls.Add(this.group1);
			this.Font = new System.Drawing.Font(TextHelpers.DecodeBase64Text("VABhAGgAbwBtAGEA"), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.Name = TextHelpers.DecodeBase64Text("RQBkAGkAdABvAHIAQwBvAG4AZgBpAGcAdQByAGEAdABpAG8AbgBQAGEAbgBlAGwA");
			this.Size = new System.Drawing.Size(490, 433);
			((System.ComponentModel.ISupportInitialize)(this.nudMaxHistoryItems)).EndInit();
			this.group1.ResumeLayout(false);
			this.group1.PerformLayout();
			this.group2.ResumeLayout(false);
			this.group2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudLivePreviewDelay)).EndInit();
			this.ResumeLayout(false);

		}
        #endregion

        #endregion


        public override string Title
        {
            get { return TextHelpers.DecodeBase64Text("RQBkAGkAdABvAHIA"); }

        }

        public override string Description
        {
            get { return TextHelpers.DecodeBase64Text("UwBwAGUAYwBpAGYAeQAgAHMAZQB0AHQAaQBuAGcAcwAgAGYAbwByACAAaQBtAGEAZwBlACAAZQBkAGkAdABvAHIALgA="); }

        }


		#region Events
		private void configurationPanelUnloadingHandler(object sender, EventArgs e)
		{
			m_Config.SavingConfiguration -= new EventHandler( configurationPanelSavingHandler);
		}
		#endregion


		#region ConfigurationPanel Members

		public override void UpdateConfigurationPanel()
		{
			base.UpdateConfigurationPanel ();
			chbEnableWarnings.Checked = m_Config.EnableWarnings;
			nudMaxHistoryItems.Value = (decimal)m_Config.MaximumHistoryItems;
			nudLivePreviewDelay.Value = (decimal)m_Config.FilterPreviewDelay;
            this.cbUseScaledPreview.Checked = this.m_Config.UseScaledPreview;
		}

		private void configurationPanelSavingHandler( object sender, EventArgs e )
		{
			m_Config.EnableWarnings = chbEnableWarnings.Checked;
			m_Config.MaximumHistoryItems = (int)nudMaxHistoryItems.Value;
			m_Config.FilterPreviewDelay = (int)nudLivePreviewDelay.Value;
			m_Config.UseScaledPreview = cbUseScaledPreview.Checked;
		}
		#endregion
    }
}
