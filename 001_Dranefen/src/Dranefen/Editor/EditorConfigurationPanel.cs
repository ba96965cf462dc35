/*
 * A settings page that shows the values of an EditorConfiguration and writes edits back to it. The
 * constructor keeps the configuration, builds the controls and subscribes to its
 * SavingConfiguration event. UpdateConfigurationPanel copies the configuration into the controls,
 * and the saving handler copies the controls back when the configuration saves. Disposing the
 * panel removes that subscription.
 */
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
		private ZalbeTia.GroupBox groupGeneral;
		private ZalbeTia.GroupBox groupFilterPreview;
        private ZalbeTia.CheckBox cbUseScaledPreview;
        private System.Windows.Forms.Label lblLivePreviewDelayUnits;
        private System.Windows.Forms.NumericUpDown nudLivePreviewDelay;
        private System.Windows.Forms.Label lblLivePreviewDelay;
		private EditorConfiguration m_Config;

		public EditorConfigurationPanel(EditorConfiguration config)
		{
			m_Config = config;
			InitializeComponent();
			// Subscribing only after InitializeComponent means the saving handler cannot run
			// before the controls it reads exist.
			m_Config.SavingConfiguration += new EventHandler(configurationPanelSavingHandler);
			// Unsubscribing on Disposed stops the configuration from keeping a reference to the
			// panel and calling into disposed controls.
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
			this.groupGeneral = new ZalbeTia.GroupBox();
			this.groupFilterPreview = new ZalbeTia.GroupBox();
			this.cbUseScaledPreview = new ZalbeTia.CheckBox();
			this.lblLivePreviewDelayUnits = new System.Windows.Forms.Label();
			this.nudLivePreviewDelay = new System.Windows.Forms.NumericUpDown();
			this.lblLivePreviewDelay = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxHistoryItems)).BeginInit();
			this.groupGeneral.SuspendLayout();
			this.groupFilterPreview.SuspendLayout();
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
			// groupGeneral
			// 
			this.groupGeneral.CaptionColor = System.Drawing.Color.Black;
			this.groupGeneral.Controls.Add(this.chbEnableWarnings);
			this.groupGeneral.Controls.Add(this.lblMaxHistoryItems);
			this.groupGeneral.Controls.Add(this.nudMaxHistoryItems);
			this.groupGeneral.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupGeneral.Location = new System.Drawing.Point(0, 0);
			this.groupGeneral.Name = TextHelpers.DecodeBase64Text("ZwByAG8AdQBwAEIAbwB4ADYA");
			this.groupGeneral.Size = new System.Drawing.Size(490, 63);
			this.groupGeneral.TabIndex = 5;
			this.groupGeneral.Text = TextHelpers.DecodeBase64Text("RwBlAG4AZQByAGEAbAA=");
			// 
			// groupFilterPreview
			// 
			this.groupFilterPreview.CaptionColor = System.Drawing.Color.Black;
			this.groupFilterPreview.Controls.Add(this.cbUseScaledPreview);
			this.groupFilterPreview.Controls.Add(this.lblLivePreviewDelayUnits);
			this.groupFilterPreview.Controls.Add(this.nudLivePreviewDelay);
			this.groupFilterPreview.Controls.Add(this.lblLivePreviewDelay);
			this.groupFilterPreview.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupFilterPreview.Location = new System.Drawing.Point(0, 63);
			this.groupFilterPreview.Name = TextHelpers.DecodeBase64Text("ZwByAG8AdQBwADIA");
			this.groupFilterPreview.Size = new System.Drawing.Size(490, 64);
			this.groupFilterPreview.TabIndex = 6;
			this.groupFilterPreview.Text = TextHelpers.DecodeBase64Text("RgBpAGwAdABlAHIAIABwAHIAZQB2AGkAZQB3AA==");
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
			// lblLivePreviewDelayUnits
			// 
			this.lblLivePreviewDelayUnits.AutoSize = true;
			this.lblLivePreviewDelayUnits.Location = new System.Drawing.Point(260, 38);
			this.lblLivePreviewDelayUnits.Name = TextHelpers.DecodeBase64Text("bABhAGIAZQBsADMA");
			this.lblLivePreviewDelayUnits.Size = new System.Drawing.Size(20, 13);
			this.lblLivePreviewDelayUnits.TabIndex = 9;
			this.lblLivePreviewDelayUnits.Text = TextHelpers.DecodeBase64Text("bQBpAGwAbABpAHMAZQBjAG8AbgBkAHMA");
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
			// lblLivePreviewDelay
			// 
			this.lblLivePreviewDelay.AutoSize = true;
			this.lblLivePreviewDelay.Location = new System.Drawing.Point(9, 38);
			this.lblLivePreviewDelay.Name = TextHelpers.DecodeBase64Text("bABhAGIAZQBsADIA");
			this.lblLivePreviewDelay.Size = new System.Drawing.Size(186, 13);
			this.lblLivePreviewDelay.TabIndex = 7;
			this.lblLivePreviewDelay.Text = TextHelpers.DecodeBase64Text("UAByAGUAdgBpAGUAdwAgAGQAZQBsAGEAeQA6AA==");
			// 
			// EditorConfigurationPanel
			// 
			this.Controls.Add(this.groupFilterPreview);
			this.Controls.Add(this.groupGeneral);
			this.Font = new System.Drawing.Font(TextHelpers.DecodeBase64Text("VABhAGgAbwBtAGEA"), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.Name = TextHelpers.DecodeBase64Text("RQBkAGkAdABvAHIAQwBvAG4AZgBpAGcAdQByAGEAdABpAG8AbgBQAGEAbgBlAGwA");
			this.Size = new System.Drawing.Size(490, 433);
			((System.ComponentModel.ISupportInitialize)(this.nudMaxHistoryItems)).EndInit();
			this.groupGeneral.ResumeLayout(false);
			this.groupGeneral.PerformLayout();
			this.groupFilterPreview.ResumeLayout(false);
			this.groupFilterPreview.PerformLayout();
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
			// Removal works because a new delegate for the same method and target compares equal
			// to the one that was added.
			m_Config.SavingConfiguration -= new EventHandler( configurationPanelSavingHandler);
		}
		#endregion


		#region ConfigurationPanel Members

		public override void UpdateConfigurationPanel()
		{
			base.UpdateConfigurationPanel ();
			chbEnableWarnings.Checked = m_Config.EnableWarnings;
			// NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, so
			// the history count must be 3 to 500 and the delay 100 to 5000 or loading fails.
			nudMaxHistoryItems.Value = m_Config.MaximumHistoryItems;
			nudLivePreviewDelay.Value = m_Config.FilterPreviewDelay;
            this.cbUseScaledPreview.Checked = this.m_Config.UseScaledPreview;
		}

		private void configurationPanelSavingHandler( object sender, EventArgs e )
		{
			m_Config.EnableWarnings = chbEnableWarnings.Checked;
			// The spinners show no decimal places and their ranges fit in an int, so the casts
			// keep the whole value.
			m_Config.MaximumHistoryItems = (int)nudMaxHistoryItems.Value;
			m_Config.FilterPreviewDelay = (int)nudLivePreviewDelay.Value;
			m_Config.UseScaledPreview = cbUseScaledPreview.Checked;
		}
		#endregion
    }
}
