using System;
using System.Drawing;
using Dranefen.General;
using ZalbeTia;
using ZalbeTia.Components;

namespace Dranefen.Showroom
{
	public partial class ShowroomConfigurationPanel : ConfigurationPanel
	{
		private void BuildSettingsControls()
		{
			this.optionsGroupBox = new System.Windows.Forms.GroupBox();
			this.tabsHost = new ZalbeTia.TabbedPanelsHost();
			this.tourTabPanel = new ZalbeTia.HostedPanel();
			this.thumbnailGroup = new ZalbeTia.GroupBox();
			this.actualSizeCheckBox = new ZalbeTia.CheckBox();
			this.imageTrackerCheckBox = new ZalbeTia.CheckBox();
			this.previewGroup = new ZalbeTia.GroupBox();
			this.animateThumbnailsCheckBox = new ZalbeTia.CheckBox();
			this.animationDurationUpDown = new System.Windows.Forms.NumericUpDown();
			this.previewSizeLabel = new System.Windows.Forms.Label();
			this.multiSamplingLabel = new System.Windows.Forms.Label();
			this.askTransferCheckBox = new ZalbeTia.CheckBox();
			this.imagePreviewCheckBox = new ZalbeTia.CheckBox();
			this.imagePreviewSizeComboBox = new System.Windows.Forms.ComboBox();
			this.animationLabel = new System.Windows.Forms.Label();
			this.boardsCountUpDown = new System.Windows.Forms.NumericUpDown();
			this.boardsLimitCheckBox = new ZalbeTia.CheckBox();
			this.availableMemoryCheckBox = new ZalbeTia.CheckBox();
			this.skyBoxCheckBox = new ZalbeTia.CheckBox();
			this.fitBoardsWidthCheckBox = new ZalbeTia.CheckBox();
			this.boardRatioNarrowRadio = new ZalbeTia.RadioButton();
			this.boardRatioMediumRadio = new ZalbeTia.RadioButton();
			this.boardRatioWideRadio = new ZalbeTia.RadioButton();
			this.boardRatioOneRadio = new ZalbeTia.RadioButton();
			this.boardsLimitLabel = new System.Windows.Forms.Label();
			this.slideshowTabPanel = new ZalbeTia.HostedPanel();
			this.slideshowGroup = new ZalbeTia.GroupBox();
			this.transitionTimeUpDown = new System.Windows.Forms.NumericUpDown();
			this.tourIntervalLabel = new System.Windows.Forms.Label();
			this.transitionLabel = new System.Windows.Forms.Label();
			this.thumbnailSizeLabel = new System.Windows.Forms.Label();
			this.textTransitionComboBox = new System.Windows.Forms.ComboBox();
			this.textTransitionLabel = new System.Windows.Forms.Label();
			this.slideTimeUpDown = new System.Windows.Forms.NumericUpDown();
			this.ratioLabel = new System.Windows.Forms.Label();
			this.fitLabel = new System.Windows.Forms.Label();
			this.imageTransitionComboBox = new System.Windows.Forms.ComboBox();
			this.slideTimeLabel = new System.Windows.Forms.Label();
			this.tourGroup = new ZalbeTia.GroupBox();
			this.engineLabel = new System.Windows.Forms.Label();
			this.previewLabel = new System.Windows.Forms.Label();
			this.engineComboBox = new System.Windows.Forms.ComboBox();
			this.fitFillRadio = new ZalbeTia.RadioButton();
			this.imageTransitionLabel = new System.Windows.Forms.Label();
			this.fitCropRadio = new ZalbeTia.RadioButton();
			this.thumbnailPanel = new ZalbeTia.Panel();
			this.backgroundPanel = new System.Windows.Forms.Panel();
			this.fitAutoRadio = new ZalbeTia.RadioButton();
			this.windowWidthLabel = new System.Windows.Forms.Label();
			this.noResizeRadio = new ZalbeTia.RadioButton();
			this.windowHeightLabel = new System.Windows.Forms.Label();
			this.tourLabel = new System.Windows.Forms.Label();
			this.fullScreenLabel = new System.Windows.Forms.Label();
			this.engineOptionsPanel = new ZalbeTia.Panel();
			this.textColorPanel = new System.Windows.Forms.Panel();
			this.windowWidthUpDown = new System.Windows.Forms.NumericUpDown();
			this.fullScreenCheckBox = new ZalbeTia.CheckBox();
			this.backgroundLabel = new System.Windows.Forms.Label();
			this.windowHeightUpDown = new System.Windows.Forms.NumericUpDown();
			this.showTextCheckBox = new ZalbeTia.CheckBox();
			this.tourPanel = new ZalbeTia.HostedPanel();
			this.thumbnailSizeTrackBar = new ZalbeTia.HorizontalTrackBar();
			this.tourChangeThumbnailsCheckBox = new ZalbeTia.CheckBox();
			this.tourBoardIntervalUpDown = new System.Windows.Forms.NumericUpDown();
			this.tourSizeLabel = new System.Windows.Forms.Label();
			this.transitionTimeLabel = new System.Windows.Forms.Label();
			this.boardIntervalLabel = new System.Windows.Forms.Label();
			this.thumbnailsIntervalLabel = new System.Windows.Forms.Label();
			this.tourIntervalUpDown = new System.Windows.Forms.NumericUpDown();
			this.toolTip = new ZalbeTia.Components.ToolTip();
			this.multiSamplingComboBox = new System.Windows.Forms.ComboBox();
			this.screenWidthLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.tabsHost)).BeginInit();
			this.tabsHost.SuspendLayout();
			this.tourTabPanel.SuspendLayout();
			this.thumbnailGroup.SuspendLayout();
			this.previewGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.animationDurationUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.boardsCountUpDown)).BeginInit();
			this.slideshowTabPanel.SuspendLayout();
			this.slideshowGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.transitionTimeUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.slideTimeUpDown)).BeginInit();
			this.tourGroup.SuspendLayout();
			this.thumbnailPanel.SuspendLayout();
			this.engineOptionsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.windowWidthUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.windowHeightUpDown)).BeginInit();
			this.tourPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tourBoardIntervalUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tourIntervalUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// optionsGroupBox
			// 
			this.optionsGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.optionsGroupBox.Location = new System.Drawing.Point(3, 3);
			this.optionsGroupBox.Name = TextHelpers.DecodeBase64Text("ZwByAG8AdQBwAEIAbwB4ADIA");
			this.optionsGroupBox.Size = new System.Drawing.Size(338, 100);
			this.optionsGroupBox.TabIndex = 0;
			this.optionsGroupBox.TabStop = false;
			this.optionsGroupBox.Text = TextHelpers.DecodeBase64Text("QQBwAHAAZQBhAHIAYQBuAGMAZQA=");
			this.toolTip.SetToolTipText(this.optionsGroupBox, null);
			// 
			// tabsHost
			// 
			this.tabsHost.Controls.Add(this.tourTabPanel);
			this.tabsHost.Controls.Add(this.slideshowTabPanel);
			this.tabsHost.Controls.Add(this.tourPanel);
			this.tabsHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabsHost.ItemsSizeMode = ZalbeTia.TabbedPanelsHost.ItemsSizeModes.Fill;
			this.tabsHost.Location = new System.Drawing.Point(0, 0);
			this.tabsHost.Name = TextHelpers.DecodeBase64Text("");
			this.tabsHost.SelectedIndex = 0;
			this.tabsHost.SelectedPanel = this.tourTabPanel;
			this.tabsHost.Size = new System.Drawing.Size(490, 433);
			this.tabsHost.TabIndex = 17;
			this.toolTip.SetToolTipText(this.tabsHost, null);
			// 
			// tourTabPanel
			// 
			this.tourTabPanel.Controls.Add(this.thumbnailGroup);
			this.tourTabPanel.Controls.Add(this.previewGroup);
			this.tourTabPanel.Image = ((System.Drawing.Bitmap)(null));
			this.tourTabPanel.Location = new System.Drawing.Point(4, 34);
			this.tourTabPanel.Name = TextHelpers.DecodeBase64Text("");
			this.tourTabPanel.Size = new System.Drawing.Size(482, 395);
			this.tourTabPanel.Text = TextHelpers.DecodeBase64Text("RwBlAG4AZQByAGEAbAA=");
			this.toolTip.SetToolTipText(this.tourTabPanel, null);
			// 
			// thumbnailGroup
			// 
			this.thumbnailGroup.CaptionColor = System.Drawing.Color.Black;
			this.thumbnailGroup.CaptionFont = new System.Drawing.Font(TextHelpers.DecodeBase64Text(""), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)(0));
			this.thumbnailGroup.Controls.Add(this.actualSizeCheckBox);
			this.thumbnailGroup.Controls.Add(this.imageTrackerCheckBox);
			this.thumbnailGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this.thumbnailGroup.Location = new System.Drawing.Point(0, 311);
			this.thumbnailGroup.Name = TextHelpers.DecodeBase64Text("ZwBiAEkAbQBhAGcAZQBWAGkAZQB3AGkAbgBnAA==");
			this.thumbnailGroup.Size = new System.Drawing.Size(482, 65);
			this.thumbnailGroup.TabIndex = 27;
			this.thumbnailGroup.Text = "Showroom Behavior";
			this.toolTip.SetToolTipText(this.thumbnailGroup, null);
			// 
			// actualSizeCheckBox
			// 
			this.actualSizeCheckBox.Checked = false;
			this.actualSizeCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.actualSizeCheckBox.Location = new System.Drawing.Point(22, 36);
			this.actualSizeCheckBox.Name = TextHelpers.DecodeBase64Text("YwBoAGIAQQBjAHQAdQBhAGwAUwBpAHoAZQA=");
			this.actualSizeCheckBox.Pushed = false;
			this.actualSizeCheckBox.Size = new System.Drawing.Size(263, 17);
			this.actualSizeCheckBox.SkinPath = TextHelpers.DecodeBase64Text("");
			this.actualSizeCheckBox.TabIndex = 1;
			this.actualSizeCheckBox.Text = TextHelpers.DecodeBase64Text("RABpAHMAcABsAGEAeQAgAGkAbQBhAGcAZQAgAGEAYwB0AHUAYQBsACAAcwBpAHoAZQAgAGIAeQAgAGQAZQBmAGEAdQBsAHQA");
			this.actualSizeCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.actualSizeCheckBox.ThreeState = false;
			this.toolTip.SetToolTipText(this.actualSizeCheckBox, null);
			// 
			// imageTrackerCheckBox
			// 
			this.imageTrackerCheckBox.Checked = false;
			this.imageTrackerCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.imageTrackerCheckBox.Location = new System.Drawing.Point(22, 18);
			this.imageTrackerCheckBox.Name = TextHelpers.DecodeBase64Text("YwBoAGIASQBtAGEAZwBlAFQAcgBhAGMAawBlAHIA");
			this.imageTrackerCheckBox.Pushed = false;
			this.imageTrackerCheckBox.Size = new System.Drawing.Size(263, 17);
			this.imageTrackerCheckBox.SkinPath = TextHelpers.DecodeBase64Text("");
			this.imageTrackerCheckBox.TabIndex = 1;
			this.imageTrackerCheckBox.Text = TextHelpers.DecodeBase64Text("UwBoAG8AdwAgAGkAbQBhAGcAZQAgAHQAcgBhAGMAawBlAHIA");
			this.imageTrackerCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.imageTrackerCheckBox.ThreeState = false;
			this.toolTip.SetToolTipText(this.imageTrackerCheckBox, null);
			// 
			// previewGroup
			// 
			this.previewGroup.CaptionColor = System.Drawing.Color.Black;
			this.previewGroup.CaptionFont = new System.Drawing.Font(TextHelpers.DecodeBase64Text(""), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)(0));
			this.previewGroup.Controls.Add(this.multiSamplingComboBox);
			this.previewGroup.Controls.Add(this.screenWidthLabel);
			this.previewGroup.Controls.Add(this.animateThumbnailsCheckBox);
			this.previewGroup.Controls.Add(this.animationDurationUpDown);
			this.previewGroup.Controls.Add(this.previewSizeLabel);
			this.previewGroup.Controls.Add(this.multiSamplingLabel);
			this.previewGroup.Controls.Add(this.askTransferCheckBox);
			this.previewGroup.Controls.Add(this.imagePreviewCheckBox);
			this.previewGroup.Controls.Add(this.imagePreviewSizeComboBox);
			this.previewGroup.Controls.Add(this.animationLabel);
			this.previewGroup.Controls.Add(this.boardsCountUpDown);
			this.previewGroup.Controls.Add(this.boardsLimitCheckBox);
			this.previewGroup.Controls.Add(this.availableMemoryCheckBox);
			this.previewGroup.Controls.Add(this.skyBoxCheckBox);
			this.previewGroup.Controls.Add(this.fitBoardsWidthCheckBox);
			this.previewGroup.Controls.Add(this.boardRatioNarrowRadio);
			this.previewGroup.Controls.Add(this.boardRatioMediumRadio);
			this.previewGroup.Controls.Add(this.boardRatioWideRadio);
			this.previewGroup.Controls.Add(this.boardRatioOneRadio);
			this.previewGroup.Controls.Add(this.boardsLimitLabel);
			this.previewGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this.previewGroup.Location = new System.Drawing.Point(0, 0);
			this.previewGroup.Name = TextHelpers.DecodeBase64Text("ZwBiAEQAaQByAGUAYwB0ADMARAA=");
			this.previewGroup.Size = new System.Drawing.Size(482, 311);
			this.previewGroup.TabIndex = 28;
			this.previewGroup.Text = TextHelpers.DecodeBase64Text("QQBwAHAAZQBhAHIAYQBuAGMAZQA=");
			this.toolTip.SetToolTipText(this.previewGroup, null);
			// 
			// animateThumbnailsCheckBox
			// 
			this.animateThumbnailsCheckBox.Checked = false;
			this.animateThumbnailsCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.animateThumbnailsCheckBox.Location = new System.Drawing.Point(22, 137);
			this.animateThumbnailsCheckBox.Name = TextHelpers.DecodeBase64Text("YwBoAGIAQQBuAGkAbQBhAHQAZQBUAGgAdQBtAGIAbgBhAGkAbABzAFMAaQB6AGUA");
			this.animateThumbnailsCheckBox.Pushed = false;
			this.animateThumbnailsCheckBox.Size = new System.Drawing.Size(263, 17);
			this.animateThumbnailsCheckBox.SkinPath = TextHelpers.DecodeBase64Text("UwBrAGkAbgBfAEQAYQB0AGEAXwBDAGgAZQBjAGsAQgBvAHgA");
			this.animateThumbnailsCheckBox.TabIndex = 33;
			this.animateThumbnailsCheckBox.Text = TextHelpers.DecodeBase64Text("QQBuAGkAbQBhAHQAZQAgAHQAaAB1AG0AYgBuAGEAaQBsAHMAIABzAGkAegBlACAAYwBoAGEAbgBnAGUA");
			this.animateThumbnailsCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.animateThumbnailsCheckBox.ThreeState = false;
			this.toolTip.SetToolTipText(this.animateThumbnailsCheckBox, null);
			// 
			// animationDurationUpDown
			// 
			this.animationDurationUpDown.Location = new System.Drawing.Point(117, 255);
			this.animationDurationUpDown.Maximum = new decimal(new int[] {
																		   150,
																		   0,
																		   0,
																		   0});
			this.animationDurationUpDown.Minimum = new decimal(new int[] {
																		   20,
																		   0,
																		   0,
																		   0});
			this.animationDurationUpDown.Name = TextHelpers.DecodeBase64Text("bgB1AGQAQQBuAGkAbQBhAHQAaQBvAG4ARAB1AHIAYQB0AGkAbwBuAA==");
			this.animationDurationUpDown.Size = new System.Drawing.Size(52, 20);
			this.animationDurationUpDown.TabIndex = 32;
			this.toolTip.SetToolTipText(this.animationDurationUpDown, null);
			this.animationDurationUpDown.Value = new decimal(new int[] {
																		 60,
																		 0,
																		 0,
																		 0});
			// 
			// previewSizeLabel
			// 
			this.previewSizeLabel.AutoSize = true;
			this.previewSizeLabel.Location = new System.Drawing.Point(171, 257);
			this.previewSizeLabel.Name = "labelImagePreviewQuality";
			this.previewSizeLabel.Size = new System.Drawing.Size(63, 13);
			this.previewSizeLabel.TabIndex = 31;
			this.previewSizeLabel.Text = TextHelpers.DecodeBase64Text("bQBpAGwAbABpAHMAZQBjAG8AbgBkAHMA");
			this.toolTip.SetToolTipText(this.previewSizeLabel, null);
			// 
			// multiSamplingLabel
			// 
			this.multiSamplingLabel.AutoSize = true;
			this.multiSamplingLabel.Location = new System.Drawing.Point(19, 257);
			this.multiSamplingLabel.Name = "checkBshowImagePreview";
			this.multiSamplingLabel.Size = new System.Drawing.Size(99, 13);
			this.multiSamplingLabel.TabIndex = 31;
			this.multiSamplingLabel.Text = "Switch Back";
			this.toolTip.SetToolTipText(this.multiSamplingLabel, null);
			// 
			// askTransferCheckBox
			// 
			this.askTransferCheckBox.Checked = false;
			this.askTransferCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.askTransferCheckBox.Location = new System.Drawing.Point(22, 234);
			this.askTransferCheckBox.Name = TextHelpers.DecodeBase64Text("YwBoAGIAQQBzAGsAQgBlAGYAbwByAGUAVAByAGEAbgBzAGYAZQByAA==");
			this.askTransferCheckBox.Pushed = false;
			this.askTransferCheckBox.Size = new System.Drawing.Size(235, 17);
			this.askTransferCheckBox.SkinPath = TextHelpers.DecodeBase64Text("");
			this.askTransferCheckBox.TabIndex = 30;
			this.askTransferCheckBox.Text = TextHelpers.DecodeBase64Text("QQBwAHAAcgBvAHYAZQAgAGIAZQBmAG8AcgBlACAAdAByAGEAbgBzAGYAZQByAHIAaQBuAGcAIABpAG0AYQBnAGUAcwA=");
			this.askTransferCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.askTransferCheckBox.ThreeState = false;
			this.toolTip.SetToolTipText(this.askTransferCheckBox, null);
			// 
			// imagePreviewCheckBox
			// 
			this.imagePreviewCheckBox.Checked = false;
			this.imagePreviewCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.imagePreviewCheckBox.Location = new System.Drawing.Point(22, 192);
			this.imagePreviewCheckBox.Name = TextHelpers.DecodeBase64Text("YwBoAGIAUwBoAG8AdwBJAG0AYQBnAGUAUAByAGUAdgBpAGUAdwA=");
			this.imagePreviewCheckBox.Pushed = false;
			this.imagePreviewCheckBox.Size = new System.Drawing.Size(137, 17);
			this.imagePreviewCheckBox.SkinPath = TextHelpers.DecodeBase64Text("");
			this.imagePreviewCheckBox.TabIndex = 29;
			this.imagePreviewCheckBox.Text = TextHelpers.DecodeBase64Text("UwBoAG8AdwAgAGkAbQBhAGcAZQAgAHAAcgBlAHYAaQBlAHcA");
			this.imagePreviewCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.imagePreviewCheckBox.ThreeState = false;
			this.toolTip.SetToolTipText(this.imagePreviewCheckBox, null);
			// 
			// imagePreviewSizeComboBox
			// 
			this.imagePreviewSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.imagePreviewSizeComboBox.FormattingEnabled = true;
			this.imagePreviewSizeComboBox.Location = new System.Drawing.Point(124, 210);
			this.imagePreviewSizeComboBox.Name = TextHelpers.DecodeBase64Text("");
			this.imagePreviewSizeComboBox.Size = new System.Drawing.Size(86, 21);
			this.imagePreviewSizeComboBox.TabIndex = 28;
			this.toolTip.SetToolTipText(this.imagePreviewSizeComboBox, null);
			// 
			// animationLabel
			// 
			this.animationLabel.AutoSize = true;
			this.animationLabel.Location = new System.Drawing.Point(52, 213);
			this.animationLabel.Name = TextHelpers.DecodeBase64Text("bABiAGwASQBtAGEAZwBlAFAAcgBlAHYAaQBlAHcAUQB1AGEAbABpAHQAeQA=");
			this.animationLabel.Size = new System.Drawing.Size(71, 13);
			this.animationLabel.TabIndex = 27;
			this.animationLabel.Text = TextHelpers.DecodeBase64Text("UAByAGUAdgBpAGUAdwAgAFMAaQB6AGUAOgA=");
			this.toolTip.SetToolTipText(this.animationLabel, null);
			// 
			// boardsCountUpDown
			// 
			this.boardsCountUpDown.Location = new System.Drawing.Point(205, 173);
			this.boardsCountUpDown.Minimum = new decimal(new int[] {
																		   5,
																		   0,
																		   0,
																		   0});
			this.boardsCountUpDown.Name = TextHelpers.DecodeBase64Text("");
			this.boardsCountUpDown.Size = new System.Drawing.Size(52, 20);
			this.boardsCountUpDown.TabIndex = 26;
			this.toolTip.SetToolTipText(this.boardsCountUpDown, null);
			this.boardsCountUpDown.Value = new decimal(new int[] {
																	 5,
																	 0,
																	 0,
																	 0});
			// 
			// boardsLimitCheckBox
			// 
			this.boardsLimitCheckBox.Checked = false;
			this.boardsLimitCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.boardsLimitCheckBox.Location = new System.Drawing.Point(22, 173);
			this.boardsLimitCheckBox.Name = TextHelpers.DecodeBase64Text("YwBoAGIAQwBoAGUAYwBrAEIAbwBhAHIAZABzAEMAbwB1AG4AdAA=");
			this.boardsLimitCheckBox.Pushed = false;
			this.boardsLimitCheckBox.Size = new System.Drawing.Size(149, 17);
			this.boardsLimitCheckBox.SkinPath = TextHelpers.DecodeBase64Text("");
			this.boardsLimitCheckBox.TabIndex = 23;
			this.boardsLimitCheckBox.Text = TextHelpers.DecodeBase64Text("TABpAG0AaQB0ACAAcwBoAG8AdwByAG8AbwBtACAAYwBhAHAAYQBjAGkAdAB5AA==");
			this.boardsLimitCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.boardsLimitCheckBox.ThreeState = false;
			this.toolTip.SetToolTipText(this.boardsLimitCheckBox, null);
			// 
			// availableMemoryCheckBox
			// 
			this.availableMemoryCheckBox.Checked = false;
			this.availableMemoryCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.availableMemoryCheckBox.Location = new System.Drawing.Point(22, 155);
			this.availableMemoryCheckBox.Name = TextHelpers.DecodeBase64Text("YwBoAGIAQwBoAGUAYwBrAFYAaQBkAGUAbwBNAGUAbQBvAHIAeQA=");
			this.availableMemoryCheckBox.Pushed = false;
			this.availableMemoryCheckBox.Size = new System.Drawing.Size(263, 17);
			this.availableMemoryCheckBox.SkinPath = TextHelpers.DecodeBase64Text("");
			this.availableMemoryCheckBox.TabIndex = 22;
			this.availableMemoryCheckBox.Text = TextHelpers.DecodeBase64Text("QwBoAGUAYwBrACAAdgBpAGQAZQBvACAAbQBlAG0AbwByAHkAIABiAGUAZgBvAHIAZQAgAGEAZABkAGkAbgBnACAAYgBvAGEAcgBkAHMA");
			this.availableMemoryCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.availableMemoryCheckBox.ThreeState = false;
			this.toolTip.SetToolTipText(this.availableMemoryCheckBox, null);
			// 
			// skyBoxCheckBox
			// 
			this.skyBoxCheckBox.Checked = false;
			this.skyBoxCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.skyBoxCheckBox.Location = new System.Drawing.Point(22, 119);
			this.skyBoxCheckBox.Name = TextHelpers.DecodeBase64Text("YwBoAGsARABpAHMAcABsAGEAeQBTAGsAeQBCAG8AeAA=");
			this.skyBoxCheckBox.Pushed = false;
			this.skyBoxCheckBox.Size = new System.Drawing.Size(263, 17);
			this.skyBoxCheckBox.SkinPath = TextHelpers.DecodeBase64Text("");
			this.skyBoxCheckBox.TabIndex = 0;
			this.skyBoxCheckBox.Text = TextHelpers.DecodeBase64Text("RABpAHMAcABsAGEAeQAgAHMAawB5AGIAbwB4AA==");
			this.skyBoxCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.skyBoxCheckBox.ThreeState = false;
			this.toolTip.SetToolTipText(this.skyBoxCheckBox, null);
			this.skyBoxCheckBox.CheckedChanged += new ZalbeTia.CheckBox.CheckedChangedHandler(UpdateRatioControls);
			// 
			// fitBoardsWidthCheckBox
			// 
			this.fitBoardsWidthCheckBox.Checked = false;
			this.fitBoardsWidthCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.fitBoardsWidthCheckBox.Location = new System.Drawing.Point(22, 19);
			this.fitBoardsWidthCheckBox.Name = TextHelpers.DecodeBase64Text("");
			this.fitBoardsWidthCheckBox.Pushed = false;
			this.fitBoardsWidthCheckBox.Size = new System.Drawing.Size(263, 17);
			this.fitBoardsWidthCheckBox.SkinPath = TextHelpers.DecodeBase64Text("");
			this.fitBoardsWidthCheckBox.TabIndex = 0;
			this.fitBoardsWidthCheckBox.Text = TextHelpers.DecodeBase64Text("QQB1AHQAbwAgAGMAaABhAG4AZwBlACAAYgBvAGEAcgBkAHMAIABhAHMAcABlAGMAdAAgAHIAYQB0AGkAbwAgAHQAbwAgAGYAaQB0ACAAcwBjAHIAZQBlAG4AOgA=");
			this.fitBoardsWidthCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.fitBoardsWidthCheckBox.ThreeState = false;
			this.toolTip.SetToolTipText(this.fitBoardsWidthCheckBox, null);
			this.fitBoardsWidthCheckBox.CheckedChanged += new ZalbeTia.CheckBox.CheckedChangedHandler(UpdateRatioControls);
			// 
			// boardRatioNarrowRadio
			// 
			this.boardRatioNarrowRadio.Checked = false;
			this.boardRatioNarrowRadio.Location = new System.Drawing.Point(34, 40);
			this.boardRatioNarrowRadio.Name = TextHelpers.DecodeBase64Text("cgBiAEYAaQB0ADQAMwA=");
			this.boardRatioNarrowRadio.Pushed = false;
			this.boardRatioNarrowRadio.Size = new System.Drawing.Size(137, 16);
			this.boardRatioNarrowRadio.SkinPath = TextHelpers.DecodeBase64Text("");
			this.boardRatioNarrowRadio.TabIndex = 18;
			this.boardRatioNarrowRadio.Text = TextHelpers.DecodeBase64Text("TABpAG0AaQB0ACAAdABvACAANAA6ADMA");
			this.boardRatioNarrowRadio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTipText(this.boardRatioNarrowRadio, null);
			// 
			// boardRatioMediumRadio
			// 
			this.boardRatioMediumRadio.Checked = false;
			this.boardRatioMediumRadio.Location = new System.Drawing.Point(34, 58);
			this.boardRatioMediumRadio.Name = TextHelpers.DecodeBase64Text("cgBiAEYAaQB0ADEANgA5AA==");
			this.boardRatioMediumRadio.Pushed = false;
			this.boardRatioMediumRadio.Size = new System.Drawing.Size(203, 16);
			this.boardRatioMediumRadio.SkinPath = TextHelpers.DecodeBase64Text("");
			this.boardRatioMediumRadio.TabIndex = 18;
			this.boardRatioMediumRadio.Text = TextHelpers.DecodeBase64Text("TABpAG0AaQB0ACAAdABvACAAMQA2ADoAOQA=");
			this.boardRatioMediumRadio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTipText(this.boardRatioMediumRadio, null);
			// 
			// boardRatioWideRadio
			// 
			this.boardRatioWideRadio.Checked = false;
			this.boardRatioWideRadio.Location = new System.Drawing.Point(34, 77);
			this.boardRatioWideRadio.Name = TextHelpers.DecodeBase64Text("cgBiAEYAaQB0ADIAMwA1AA==");
			this.boardRatioWideRadio.Pushed = false;
			this.boardRatioWideRadio.Size = new System.Drawing.Size(203, 16);
			this.boardRatioWideRadio.SkinPath = TextHelpers.DecodeBase64Text("UwBrAGkAbgBfAEQAYQB0AGEAXwBSAGEAZABpAG8AQgB1AHQAdABvAG4A");
			this.boardRatioWideRadio.TabIndex = 18;
			this.boardRatioWideRadio.Text = TextHelpers.DecodeBase64Text("TABpAG0AaQB0ACAAdABvACAAMgAuADMANQA6ADEA");
			this.boardRatioWideRadio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTipText(this.boardRatioWideRadio, null);
			// 
			// boardRatioOneRadio
			// 
			this.boardRatioOneRadio.Checked = false;
			this.boardRatioOneRadio.Location = new System.Drawing.Point(34, 95);
			this.boardRatioOneRadio.Name = TextHelpers.DecodeBase64Text("cgBiAEYAaQB0AFUAbgBsAGkAbQBpAHQAZQBkAA==");
			this.boardRatioOneRadio.Pushed = false;
			this.boardRatioOneRadio.Size = new System.Drawing.Size(203, 16);
			this.boardRatioOneRadio.SkinPath = TextHelpers.DecodeBase64Text("");
			this.boardRatioOneRadio.TabIndex = 21;
			this.boardRatioOneRadio.Text = "Normal";
			this.boardRatioOneRadio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTipText(this.boardRatioOneRadio, null);
			// 
			// boardsLimitLabel
			// 
			this.boardsLimitLabel.AutoSize = true;
			this.boardsLimitLabel.Location = new System.Drawing.Point(176, 175);
			this.boardsLimitLabel.Name = TextHelpers.DecodeBase64Text("");
			this.boardsLimitLabel.Size = new System.Drawing.Size(31, 13);
			this.boardsLimitLabel.TabIndex = 25;
			this.boardsLimitLabel.Text = TextHelpers.DecodeBase64Text("TABpAG0AaQB0ADoA");
			this.toolTip.SetToolTipText(this.boardsLimitLabel, null);
			// 
			// slideshowTabPanel
			// 
			this.slideshowTabPanel.AutoScroll = true;
			this.slideshowTabPanel.Controls.Add(this.slideshowGroup);
			this.slideshowTabPanel.Controls.Add(this.tourGroup);
			this.slideshowTabPanel.Image = ((System.Drawing.Bitmap)(null));
			this.slideshowTabPanel.Location = new System.Drawing.Point(4, 34);
			this.slideshowTabPanel.Name = TextHelpers.DecodeBase64Text("");
			this.slideshowTabPanel.Size = new System.Drawing.Size(482, 395);
			this.slideshowTabPanel.Text = "Tour";
			this.toolTip.SetToolTipText(this.slideshowTabPanel, null);
			// 
			// slideshowGroup
			// 
			this.slideshowGroup.CaptionColor = System.Drawing.Color.Black;
			this.slideshowGroup.CaptionFont = new System.Drawing.Font(TextHelpers.DecodeBase64Text(""), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)(0));
			this.slideshowGroup.Controls.Add(this.transitionTimeUpDown);
			this.slideshowGroup.Controls.Add(this.tourIntervalLabel);
			this.slideshowGroup.Controls.Add(this.transitionLabel);
			this.slideshowGroup.Controls.Add(this.thumbnailSizeLabel);
			this.slideshowGroup.Controls.Add(this.textTransitionComboBox);
			this.slideshowGroup.Controls.Add(this.textTransitionLabel);
			this.slideshowGroup.Controls.Add(this.slideTimeUpDown);
			this.slideshowGroup.Controls.Add(this.ratioLabel);
			this.slideshowGroup.Controls.Add(this.fitLabel);
			this.slideshowGroup.Controls.Add(this.imageTransitionComboBox);
			this.slideshowGroup.Controls.Add(this.slideTimeLabel);
			this.slideshowGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this.slideshowGroup.Location = new System.Drawing.Point(0, 249);
			this.slideshowGroup.Name = TextHelpers.DecodeBase64Text("ZwBiAFQAcgBhAG4AcwBpAHQAaQBvAG4AcwA=");
			this.slideshowGroup.Size = new System.Drawing.Size(482, 146);
			this.slideshowGroup.TabIndex = 26;
			this.slideshowGroup.Text = TextHelpers.DecodeBase64Text("UwBsAGkAZABlAHMA");
			this.toolTip.SetToolTipText(this.slideshowGroup, null);
			// 
			// transitionTimeUpDown
			// 
			this.transitionTimeUpDown.Location = new System.Drawing.Point(125, 46);
			this.transitionTimeUpDown.Name = TextHelpers.DecodeBase64Text("");
			this.transitionTimeUpDown.Size = new System.Drawing.Size(60, 20);
			this.transitionTimeUpDown.TabIndex = 15;
			this.toolTip.SetToolTipText(this.transitionTimeUpDown, null);
			// 
			// tourIntervalLabel
			// 
			this.tourIntervalLabel.AutoSize = true;
			this.tourIntervalLabel.Location = new System.Drawing.Point(186, 48);
			this.tourIntervalLabel.Name = TextHelpers.DecodeBase64Text("bABiAGwAVAByAGEAbgBzAGkAdABpAG8AbgBNAGkAbABsAGkAcwBlAGMAbwBuAGQA");
			this.tourIntervalLabel.Size = new System.Drawing.Size(63, 13);
			this.tourIntervalLabel.TabIndex = 0;
			this.tourIntervalLabel.Text = TextHelpers.DecodeBase64Text("bQBpAGwAbABpAHMAZQBjAG8AbgBkAHMA");
			this.toolTip.SetToolTipText(this.tourIntervalLabel, null);
			// 
			// transitionLabel
			// 
			this.transitionLabel.AutoSize = true;
			this.transitionLabel.Location = new System.Drawing.Point(19, 25);
			this.transitionLabel.Name = TextHelpers.DecodeBase64Text("");
			this.transitionLabel.Size = new System.Drawing.Size(100, 13);
			this.transitionLabel.TabIndex = 0;
			this.transitionLabel.Text = TextHelpers.DecodeBase64Text("UwBoAG8AdwAgAGUAYQBjAGgAIABzAGwAaQBkAGUAIABmAG8AcgA=");
			this.toolTip.SetToolTipText(this.transitionLabel, null);
			// 
			// thumbnailSizeLabel
			// 
			this.thumbnailSizeLabel.AutoSize = true;
			this.thumbnailSizeLabel.Location = new System.Drawing.Point(186, 25);
			this.thumbnailSizeLabel.Name = TextHelpers.DecodeBase64Text("");
			this.thumbnailSizeLabel.Size = new System.Drawing.Size(63, 13);
			this.thumbnailSizeLabel.TabIndex = 0;
			this.thumbnailSizeLabel.Text = TextHelpers.DecodeBase64Text("bQBpAGwAbABpAHMAZQBjAG8AbgBkAHMA");
			this.toolTip.SetToolTipText(this.thumbnailSizeLabel, null);
			// 
			// textTransitionComboBox
			// 
			this.textTransitionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.textTransitionComboBox.FormattingEnabled = true;
			this.textTransitionComboBox.Location = new System.Drawing.Point(79, 110);
			this.textTransitionComboBox.Name = TextHelpers.DecodeBase64Text("");
			this.textTransitionComboBox.Size = new System.Drawing.Size(149, 21);
			this.textTransitionComboBox.TabIndex = 8;
			this.toolTip.SetToolTipText(this.textTransitionComboBox, null);
			// 
			// textTransitionLabel
			// 
			this.textTransitionLabel.AutoSize = true;
			this.textTransitionLabel.Location = new System.Drawing.Point(34, 90);
			this.textTransitionLabel.Name = TextHelpers.DecodeBase64Text("bABiAGwAUwBsAGkAZABlAEUAZgBmAGUAYwB0AA==");
			this.textTransitionLabel.Size = new System.Drawing.Size(41, 13);
			this.textTransitionLabel.TabIndex = 7;
			this.textTransitionLabel.Text = TextHelpers.DecodeBase64Text("SQBtAGEAZwBlAHMA");
			this.toolTip.SetToolTipText(this.textTransitionLabel, TextHelpers.DecodeBase64Text("UwBlAHQAIAB0AHIAYQBuAHMAaQB0AGkAbwBuAHMAIABlAGYAZgBlAGMAdAAgAGIAZQB0AHcAZQBlAG4AIABzAGwAaQBkAGUAcwAgAGYAbwByACAAaQBtAGEAZwBlAHMAIABpAG4AIAB0AGgAZQAgAHMAbABpAGQAZQBzAGgAbwB3AC4A"));
			// 
			// slideTimeUpDown
			// 
			this.slideTimeUpDown.Location = new System.Drawing.Point(125, 23);
			this.slideTimeUpDown.Name = TextHelpers.DecodeBase64Text("dAB4AHQAUwBsAGkAZABlAFQAaQBtAGUA");
			this.slideTimeUpDown.Size = new System.Drawing.Size(60, 20);
			this.slideTimeUpDown.TabIndex = 14;
			this.toolTip.SetToolTipText(this.slideTimeUpDown, null);
			// 
			// ratioLabel
			// 
			this.ratioLabel.AutoSize = true;
			this.ratioLabel.Location = new System.Drawing.Point(34, 113);
			this.ratioLabel.Name = TextHelpers.DecodeBase64Text("");
			this.ratioLabel.Size = new System.Drawing.Size(33, 13);
			this.ratioLabel.TabIndex = 9;
			this.ratioLabel.Text = TextHelpers.DecodeBase64Text("VABlAHgAdABzAA==");
			this.toolTip.SetToolTipText(this.ratioLabel, TextHelpers.DecodeBase64Text("UwBlAHQAIAB0AHIAYQBuAHMAaQB0AGkAbwBuAHMAIABlAGYAZgBlAGMAdAAgAGIAZQB0AHcAZQBlAG4AIABzAGwAaQBkAGUAcwAgAGYAbwByACAAdABlAHgAdABzACAAaQBuACAAdABoAGUAIABzAGwAaQBkAGUAcwBoAG8AdwAuAA=="));
			// 
			// fitLabel
			// 
			this.fitLabel.AutoSize = true;
			this.fitLabel.Location = new System.Drawing.Point(19, 48);
			this.fitLabel.Name = TextHelpers.DecodeBase64Text("bABiAGwAVAByAGEAbgBzAGkAdABpAG8AbgBUAGkAbQBlAA==");
			this.fitLabel.Size = new System.Drawing.Size(102, 13);
			this.fitLabel.TabIndex = 2;
			this.fitLabel.Text = TextHelpers.DecodeBase64Text("VAByAGEAbgBzAGkAdABpAG8AbgBzACAAZAB1AHIAYQB0AGkAbwBuADoA");
			this.toolTip.SetToolTipText(this.fitLabel, null);
			// 
			// imageTransitionComboBox
			// 
			this.imageTransitionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.imageTransitionComboBox.FormattingEnabled = true;
			this.imageTransitionComboBox.Location = new System.Drawing.Point(79, 87);
			this.imageTransitionComboBox.Name = TextHelpers.DecodeBase64Text("YwBtAGIAUwBsAGkAZABlAEUAZgBmAGUAYwB0AA==");
			this.imageTransitionComboBox.Size = new System.Drawing.Size(149, 21);
			this.imageTransitionComboBox.TabIndex = 6;
			this.toolTip.SetToolTipText(this.imageTransitionComboBox, null);
			// 
			// slideTimeLabel
			// 
			this.slideTimeLabel.AutoSize = true;
			this.slideTimeLabel.Location = new System.Drawing.Point(19, 72);
			this.slideTimeLabel.Name = TextHelpers.DecodeBase64Text("");
			this.slideTimeLabel.Size = new System.Drawing.Size(43, 13);
			this.slideTimeLabel.TabIndex = 10;
			this.slideTimeLabel.Text = TextHelpers.DecodeBase64Text("RQBmAGYAZQBjAHQAcwA6AA==");
			this.toolTip.SetToolTipText(this.slideTimeLabel, null);
			// 
			// tourGroup
			// 
			this.tourGroup.CaptionColor = System.Drawing.Color.Black;
			this.tourGroup.CaptionFont = new System.Drawing.Font(TextHelpers.DecodeBase64Text("VABhAGgAbwBtAGEA"), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)(0));
			this.tourGroup.Controls.Add(this.engineLabel);
			this.tourGroup.Controls.Add(this.previewLabel);
			this.tourGroup.Controls.Add(this.engineComboBox);
			this.tourGroup.Controls.Add(this.fitFillRadio);
			this.tourGroup.Controls.Add(this.imageTransitionLabel);
			this.tourGroup.Controls.Add(this.fitCropRadio);
			this.tourGroup.Controls.Add(this.thumbnailPanel);
			this.tourGroup.Controls.Add(this.fitAutoRadio);
			this.tourGroup.Controls.Add(this.windowWidthLabel);
			this.tourGroup.Controls.Add(this.noResizeRadio);
			this.tourGroup.Controls.Add(this.windowHeightLabel);
			this.tourGroup.Controls.Add(this.tourLabel);
			this.tourGroup.Controls.Add(this.fullScreenLabel);
			this.tourGroup.Controls.Add(this.engineOptionsPanel);
			this.tourGroup.Controls.Add(this.windowWidthUpDown);
			this.tourGroup.Controls.Add(this.fullScreenCheckBox);
			this.tourGroup.Controls.Add(this.backgroundLabel);
			this.tourGroup.Controls.Add(this.windowHeightUpDown);
			this.tourGroup.Controls.Add(this.showTextCheckBox);
			this.tourGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this.tourGroup.Location = new System.Drawing.Point(0, 0);
			this.tourGroup.Name = TextHelpers.DecodeBase64Text("ZwBiAEEAcABwAGUAYQByAGEAbgBjAGUA");
			this.tourGroup.Size = new System.Drawing.Size(482, 249);
			this.tourGroup.TabIndex = 25;
			this.tourGroup.Text = TextHelpers.DecodeBase64Text("QQBwAHAAZQBhAHIAYQBuAGMAZQA=");
			this.toolTip.SetToolTipText(this.tourGroup, null);
			// 
			// engineLabel
			// 
			this.engineLabel.AutoSize = true;
			this.engineLabel.Location = new System.Drawing.Point(272, 19);
			this.engineLabel.Name = TextHelpers.DecodeBase64Text("");
			this.engineLabel.Size = new System.Drawing.Size(94, 13);
			this.engineLabel.TabIndex = 5;
			this.engineLabel.Text = TextHelpers.DecodeBase64Text("UwBsAGkAZABlAHMAaABvAHcAIABlAG4AZwBpAG4AZQA6AA==");
			this.toolTip.SetToolTipText(this.engineLabel, TextHelpers.DecodeBase64Text("VABoAGUAIABlAG4AZwBpAG4AZQAgAHQAaABhAHQAIABkAHIAYQB3AHMAIAB0AGgAZQAgAHMAbABpAGQAZQBzAGgAbwB3AA=="));
			// 
			// previewLabel
			// 
			this.previewLabel.AutoSize = true;
			this.previewLabel.Location = new System.Drawing.Point(19, 65);
			this.previewLabel.Name = TextHelpers.DecodeBase64Text("");
			this.previewLabel.Size = new System.Drawing.Size(39, 13);
			this.previewLabel.TabIndex = 22;
			this.previewLabel.Text = TextHelpers.DecodeBase64Text("QwBvAGwAbwByAHMAOgA=");
			this.toolTip.SetToolTipText(this.previewLabel, null);
			// 
			// engineComboBox
			// 
			this.engineComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.engineComboBox.FormattingEnabled = true;
			this.engineComboBox.Location = new System.Drawing.Point(275, 40);
			this.engineComboBox.Name = TextHelpers.DecodeBase64Text("YwBtAGIARQBuAGcAaQBuAGUAVAB5AHAAZQBzAA==");
			this.engineComboBox.Size = new System.Drawing.Size(105, 21);
			this.engineComboBox.TabIndex = 0;
			this.toolTip.SetToolTipText(this.engineComboBox, null);
			// 
			// fitFillRadio
			// 
			this.fitFillRadio.Checked = false;
			this.fitFillRadio.Location = new System.Drawing.Point(34, 177);
			this.fitFillRadio.Name = TextHelpers.DecodeBase64Text("cgBiAEYAaQB0AFcAaQB0AGgAbwB1AHQAUwB0AHIAZQB0AGMAaAA=");
			this.fitFillRadio.Pushed = false;
			this.fitFillRadio.Size = new System.Drawing.Size(203, 16);
			this.fitFillRadio.SkinPath = TextHelpers.DecodeBase64Text("");
			this.fitFillRadio.TabIndex = 21;
			this.fitFillRadio.Text = TextHelpers.DecodeBase64Text("QwByAG8AcAAgAGkAbQBhAGcAZQBzACAAdABvACAAZgBpAHQAIAB3AGkAbgBkAG8AdwAgAHMAaQB6AGUA");
			this.fitFillRadio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTipText(this.fitFillRadio, null);
			// 
			// imageTransitionLabel
			// 
			this.imageTransitionLabel.AutoSize = true;
			this.imageTransitionLabel.Location = new System.Drawing.Point(19, 19);
			this.imageTransitionLabel.Name = TextHelpers.DecodeBase64Text("");
			this.imageTransitionLabel.Size = new System.Drawing.Size(118, 13);
			this.imageTransitionLabel.TabIndex = 2;
			this.imageTransitionLabel.Text = TextHelpers.DecodeBase64Text("UwBsAGkAZABlAHMAaABvAHcAIAB3AGkAbgBkAG8AdwAgAHMAaQB6AGUAOgA=");
			this.toolTip.SetToolTipText(this.imageTransitionLabel, TextHelpers.DecodeBase64Text("UwBlAHQAIABzAGwAaQBkAGUAcwBoAG8AdwAnAHMAIABkAGkAcwBwAGwAYQB5ACAAcwBpAHoAZQAgAGkAbgAgAHcAaQBuAGQAbwB3AGUAZAAgAG0AbwBkAGUALgA="));
			// 
			// fitCropRadio
			// 
			this.fitCropRadio.Checked = false;
			this.fitCropRadio.Location = new System.Drawing.Point(34, 159);
			this.fitCropRadio.Name = TextHelpers.DecodeBase64Text("cgBiAFAAcgBvAHAAbwByAHQAaQBvAG4AYQBsAEYAaQB0AA==");
			this.fitCropRadio.Pushed = false;
			this.fitCropRadio.Size = new System.Drawing.Size(274, 16);
			this.fitCropRadio.SkinPath = TextHelpers.DecodeBase64Text("");
			this.fitCropRadio.TabIndex = 20;
			this.fitCropRadio.Text = TextHelpers.DecodeBase64Text("RgBpAGwAbAAgAHcAaQBuAGQAbwB3ACwAIABpAGcAbgBvAHIAaQBuAGcAIABwAHIAbwBwAG8AcgB0AGkAbwBuAHMA");
			this.fitCropRadio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTipText(this.fitCropRadio, null);
			// 
			// thumbnailPanel
			// 
			this.thumbnailPanel.BaseColor = System.Drawing.Color.LightGray;
			this.thumbnailPanel.BaseColorType = ZalbeTia.SkinType.Custom;
			this.thumbnailPanel.Controls.Add(this.backgroundPanel);
			this.thumbnailPanel.Location = new System.Drawing.Point(99, 79);
			this.thumbnailPanel.Name = TextHelpers.DecodeBase64Text("cABuAGwAQgBhAGMAawBDAG8AbgB0AGEAaQBuAGUAcgA=");
			this.thumbnailPanel.Size = new System.Drawing.Size(25, 25);
			this.thumbnailPanel.TabIndex = 9;
			this.thumbnailPanel.TabStop = false;
			this.thumbnailPanel.Text = TextHelpers.DecodeBase64Text("");
			this.thumbnailPanel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.toolTip.SetToolTipText(this.thumbnailPanel, null);
			// 
			// backgroundPanel
			// 
			this.backgroundPanel.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(255)));
			this.backgroundPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.backgroundPanel.Location = new System.Drawing.Point(0, 0);
			this.backgroundPanel.Name = TextHelpers.DecodeBase64Text("");
			this.backgroundPanel.Size = new System.Drawing.Size(15, 15);
			this.backgroundPanel.TabIndex = 0;
			this.toolTip.SetToolTipText(this.backgroundPanel, null);
			this.backgroundPanel.Click += new System.EventHandler(ChooseBackgroundColor);
			// 
			// fitAutoRadio
			// 
			this.fitAutoRadio.Checked = false;
			this.fitAutoRadio.Location = new System.Drawing.Point(34, 141);
			this.fitAutoRadio.Name = TextHelpers.DecodeBase64Text("cgBiAFMAdAByAGUAdABjAGgAVABvAEYAaQB0AA==");
			this.fitAutoRadio.Pushed = false;
			this.fitAutoRadio.Size = new System.Drawing.Size(203, 16);
			this.fitAutoRadio.SkinPath = TextHelpers.DecodeBase64Text("");
			this.fitAutoRadio.TabIndex = 18;
			this.fitAutoRadio.Text = TextHelpers.DecodeBase64Text("UwB0AHIAZQB0AGMAaAAgAGkAbQBhAGcAZQBzACAAdABvACAAZgBpAHQAIAB3AGkAbgBkAG8AdwAgAHMAaQB6AGUA");
			this.fitAutoRadio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTipText(this.fitAutoRadio, null);
			// 
			// windowWidthLabel
			// 
			this.windowWidthLabel.AutoSize = true;
			this.windowWidthLabel.Location = new System.Drawing.Point(34, 84);
			this.windowWidthLabel.Name = TextHelpers.DecodeBase64Text("");
			this.windowWidthLabel.Size = new System.Drawing.Size(65, 13);
			this.windowWidthLabel.TabIndex = 8;
			this.windowWidthLabel.Text = TextHelpers.DecodeBase64Text("QgBhAGMAawBnAHIAbwB1AG4AZAA=");
			this.toolTip.SetToolTipText(this.windowWidthLabel, TextHelpers.DecodeBase64Text("QwBvAGwAbwByACAAYgBlAGgAaQBuAGQAIAB0AGgAZQAgAHMAbABpAGQAZQBzADsAIABjAGwAaQBjAGsAIAB0AGgAZQAgAGIAbwB4ACAAdABvACAAYwBoAGEAbgBnAGUAIABpAHQA"));
			// 
			// noResizeRadio
			// 
			this.noResizeRadio.Checked = false;
			this.noResizeRadio.Location = new System.Drawing.Point(34, 123);
			this.noResizeRadio.Name = TextHelpers.DecodeBase64Text("cgBiAE4AbwBSAGUAcwBpAHoAZQA=");
			this.noResizeRadio.Pushed = false;
			this.noResizeRadio.Size = new System.Drawing.Size(137, 16);
			this.noResizeRadio.SkinPath = TextHelpers.DecodeBase64Text("UwBrAGkAbgBfAEQAYQB0AGEAXwBSAGEAZABpAG8AQgB1AHQAdABvAG4A");
			this.noResizeRadio.TabIndex = 18;
			this.noResizeRadio.Text = TextHelpers.DecodeBase64Text("RABvACAAbgBvAHQAIAByAGUAcwBpAHoAZQAgAGkAbQBhAGcAZQBzAA==");
			this.noResizeRadio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTipText(this.noResizeRadio, null);
			// 
			// windowHeightLabel
			// 
			this.windowHeightLabel.AutoSize = true;
			this.windowHeightLabel.Location = new System.Drawing.Point(19, 107);
			this.windowHeightLabel.Name = TextHelpers.DecodeBase64Text("bABiAGwARgBpAHQAVAB5AHAAZQA=");
			this.windowHeightLabel.Size = new System.Drawing.Size(79, 13);
			this.windowHeightLabel.TabIndex = 11;
			this.windowHeightLabel.Text = TextHelpers.DecodeBase64Text("SQBtAGEAZwBlAHMAIABMAGEAeQBvAHUAdAA6AA==");
			this.toolTip.SetToolTipText(this.windowHeightLabel, TextHelpers.DecodeBase64Text("UwBlAHQAIAB0AGgAZQAgAHcAYQB5ACAAdABoAGUAIABpAG0AYQBnAGUAcwAgAGYAaQB0AHMAIAB0AGgAZQAgAHcAaQBuAGQAbwB3ACAAbwByACAAcwBjAHIAZQBlAG4AIABpAG4AIABmAHUAbABsACAAcwBjAHIAZQBlAG4AIABtAG8AZABlAC4A"));
			// 
			// tourLabel
			// 
			this.tourLabel.AutoSize = true;
			this.tourLabel.Location = new System.Drawing.Point(130, 84);
			this.tourLabel.Name = TextHelpers.DecodeBase64Text("");
			this.tourLabel.Size = new System.Drawing.Size(28, 13);
			this.tourLabel.TabIndex = 17;
			this.tourLabel.Text = TextHelpers.DecodeBase64Text("VABlAHgAdAA=");
			this.toolTip.SetToolTipText(this.tourLabel, TextHelpers.DecodeBase64Text("QwBvAGwAbwByACAAbwBmACAAdABoAGUAIABmAGkAbABlACAAbgBhAG0AZQBzACAAbwBuACAAcwBsAGkAZABlAHMAOwAgAGMAbABpAGMAawAgAHQAaABlACAAYgBvAHgAIAB0AG8AIABjAGgAYQBuAGcAZQAgAGkAdAA="));
			// 
			// fullScreenLabel
			// 
			this.fullScreenLabel.AutoSize = true;
			this.fullScreenLabel.Location = new System.Drawing.Point(132, 43);
			this.fullScreenLabel.Name = TextHelpers.DecodeBase64Text("");
			this.fullScreenLabel.Size = new System.Drawing.Size(38, 13);
			this.fullScreenLabel.TabIndex = 7;
			this.fullScreenLabel.Text = TextHelpers.DecodeBase64Text("SABlAGkAZwBoAHQA");
			this.toolTip.SetToolTipText(this.fullScreenLabel, null);
			// 
			// engineOptionsPanel
			// 
			this.engineOptionsPanel.BaseColor = System.Drawing.Color.LightGray;
			this.engineOptionsPanel.BaseColorType = ZalbeTia.SkinType.Custom;
			this.engineOptionsPanel.Controls.Add(this.textColorPanel);
			this.engineOptionsPanel.Location = new System.Drawing.Point(158, 79);
			this.engineOptionsPanel.Name = TextHelpers.DecodeBase64Text("cABuAGwAVABlAHgAdABDAG8AbABvAHIAQwBvAG4AdABhAGkAbgBlAHIA");
			this.engineOptionsPanel.Size = new System.Drawing.Size(25, 25);
			this.engineOptionsPanel.TabIndex = 16;
			this.engineOptionsPanel.TabStop = false;
			this.engineOptionsPanel.Text = TextHelpers.DecodeBase64Text("");
			this.engineOptionsPanel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.toolTip.SetToolTipText(this.engineOptionsPanel, null);
			// 
			// textColorPanel
			// 
			this.textColorPanel.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(255)));
			this.textColorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textColorPanel.Location = new System.Drawing.Point(0, 0);
			this.textColorPanel.Name = TextHelpers.DecodeBase64Text("");
			this.textColorPanel.Size = new System.Drawing.Size(15, 15);
			this.textColorPanel.TabIndex = 0;
			this.toolTip.SetToolTipText(this.textColorPanel, null);
			this.textColorPanel.Click += new System.EventHandler(ChooseTextColor);
			// 
			// windowWidthUpDown
			// 
			this.windowWidthUpDown.Location = new System.Drawing.Point(69, 41);
			this.windowWidthUpDown.Name = TextHelpers.DecodeBase64Text("dAB4AHQAVwBpAGQAdABoAA==");
			this.windowWidthUpDown.Size = new System.Drawing.Size(54, 20);
			this.windowWidthUpDown.TabIndex = 12;
			this.toolTip.SetToolTipText(this.windowWidthUpDown, null);
			// 
			// fullScreenCheckBox
			// 
			this.fullScreenCheckBox.Checked = false;
			this.fullScreenCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.fullScreenCheckBox.Location = new System.Drawing.Point(22, 202);
			this.fullScreenCheckBox.Name = TextHelpers.DecodeBase64Text("");
			this.fullScreenCheckBox.Pushed = false;
			this.fullScreenCheckBox.Size = new System.Drawing.Size(180, 17);
			this.fullScreenCheckBox.SkinPath = TextHelpers.DecodeBase64Text("UwBrAGkAbgBfAEQAYQB0AGEAXwBDAGgAZQBjAGsAQgBvAHgA");
			this.fullScreenCheckBox.TabIndex = 0;
			this.fullScreenCheckBox.Text = TextHelpers.DecodeBase64Text("UwBoAG8AdwAgAHMAbABpAGQAZQBzAGgAbwB3ACAAaQBuACAAZgB1AGwAbAAgAHMAYwByAGUAZQBuAA==");
			this.fullScreenCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.fullScreenCheckBox.ThreeState = false;
			this.toolTip.SetToolTipText(this.fullScreenCheckBox, null);
			// 
			// backgroundLabel
			// 
			this.backgroundLabel.AutoSize = true;
			this.backgroundLabel.Location = new System.Drawing.Point(34, 43);
			this.backgroundLabel.Name = TextHelpers.DecodeBase64Text("");
			this.backgroundLabel.Size = new System.Drawing.Size(35, 13);
			this.backgroundLabel.TabIndex = 6;
			this.backgroundLabel.Text = TextHelpers.DecodeBase64Text("VwBpAGQAdABoAA==");
			this.toolTip.SetToolTipText(this.backgroundLabel, null);
			// 
			// windowHeightUpDown
			// 
			this.windowHeightUpDown.Location = new System.Drawing.Point(174, 41);
			this.windowHeightUpDown.Name = TextHelpers.DecodeBase64Text("");
			this.windowHeightUpDown.Size = new System.Drawing.Size(54, 20);
			this.windowHeightUpDown.TabIndex = 13;
			this.toolTip.SetToolTipText(this.windowHeightUpDown, null);
			// 
			// showTextCheckBox
			// 
			this.showTextCheckBox.Checked = false;
			this.showTextCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.showTextCheckBox.Location = new System.Drawing.Point(22, 220);
			this.showTextCheckBox.Name = TextHelpers.DecodeBase64Text("YwBoAGsAUwBoAG8AdwBUAGUAeAB0AA==");
			this.showTextCheckBox.Pushed = false;
			this.showTextCheckBox.Size = new System.Drawing.Size(200, 17);
			this.showTextCheckBox.SkinPath = TextHelpers.DecodeBase64Text("UwBrAGkAbgBfAEQAYQB0AGEAXwBDAGgAZQBjAGsAQgBvAHgA");
			this.showTextCheckBox.TabIndex = 14;
			this.showTextCheckBox.Text = TextHelpers.DecodeBase64Text("UwBoAG8AdwAgAGYAaQBsAGUAIABuAGEAbQBlAHMAIABvAG4AIABzAGwAaQBkAGUAcwA=");
			this.showTextCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.showTextCheckBox.ThreeState = false;
			this.toolTip.SetToolTipText(this.showTextCheckBox, null);
			// 
			// tourPanel
			// 
			this.tourPanel.Controls.Add(this.thumbnailSizeTrackBar);
			this.tourPanel.Controls.Add(this.tourChangeThumbnailsCheckBox);
			this.tourPanel.Controls.Add(this.tourBoardIntervalUpDown);
			this.tourPanel.Controls.Add(this.tourSizeLabel);
			this.tourPanel.Controls.Add(this.transitionTimeLabel);
			this.tourPanel.Controls.Add(this.boardIntervalLabel);
			this.tourPanel.Controls.Add(this.thumbnailsIntervalLabel);
			this.tourPanel.Controls.Add(this.tourIntervalUpDown);
			this.tourPanel.Image = ((System.Drawing.Bitmap)(null));
			this.tourPanel.Location = new System.Drawing.Point(4, 34);
			this.tourPanel.Name = TextHelpers.DecodeBase64Text("");
			this.tourPanel.Size = new System.Drawing.Size(482, 395);
			this.tourPanel.Text = TextHelpers.DecodeBase64Text("VABvAHUAcgA=");
			this.toolTip.SetToolTipText(this.tourPanel, null);
			// 
			// thumbnailSizeTrackBar
			// 
			this.thumbnailSizeTrackBar.BaseColor = System.Drawing.Color.Empty;
			this.thumbnailSizeTrackBar.CustomValues = null;
			this.thumbnailSizeTrackBar.ImageList = null;
			this.thumbnailSizeTrackBar.LineRulerThickness = ((byte)(1));
			this.thumbnailSizeTrackBar.Location = new System.Drawing.Point(175, 6);
			this.thumbnailSizeTrackBar.Maximum = 1000;
			this.thumbnailSizeTrackBar.Minimum = 100;
			this.thumbnailSizeTrackBar.Name = TextHelpers.DecodeBase64Text("aAB0AGIAVABvAHUAcgBUAGgAdQBtAGIAbgBhAGkAbABzAFMAaQB6AGUA");
			this.thumbnailSizeTrackBar.Pushed = false;
			this.thumbnailSizeTrackBar.RulersColor = System.Drawing.Color.FromArgb(((int)(51)), ((int)(51)), ((int)(51)));
			this.thumbnailSizeTrackBar.RulersType = ZalbeTia.TrackBarBase.RulerTypes.Both;
			this.thumbnailSizeTrackBar.ShadowEnabled = ZalbeTia.ExpandedBoolean.True;
			this.thumbnailSizeTrackBar.Size = new System.Drawing.Size(200, 26);
			this.thumbnailSizeTrackBar.TabIndex = 34;
			this.thumbnailSizeTrackBar.Text = TextHelpers.DecodeBase64Text("MQAwADAA");
			this.thumbnailSizeTrackBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.toolTip.SetToolTipText(this.thumbnailSizeTrackBar, null);
			this.thumbnailSizeTrackBar.Value = 100;
			this.thumbnailSizeTrackBar.ValuesFormat = TextHelpers.DecodeBase64Text("ewAwAH0A");
			// 
			// tourChangeThumbnailsCheckBox
			// 
			this.tourChangeThumbnailsCheckBox.Checked = false;
			this.tourChangeThumbnailsCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tourChangeThumbnailsCheckBox.Location = new System.Drawing.Point(12, 9);
			this.tourChangeThumbnailsCheckBox.Name = TextHelpers.DecodeBase64Text("YwBoAGIAVABvAHUAcgBDAGgAYQBuAGcAZQBUAGgAdQBtAGIAbgBhAGkAbABzAFMAaQB6AGUA");
			this.tourChangeThumbnailsCheckBox.Pushed = false;
			this.tourChangeThumbnailsCheckBox.Size = new System.Drawing.Size(157, 17);
			this.tourChangeThumbnailsCheckBox.SkinPath = TextHelpers.DecodeBase64Text("");
			this.tourChangeThumbnailsCheckBox.TabIndex = 33;
			this.tourChangeThumbnailsCheckBox.Text = TextHelpers.DecodeBase64Text("QwBoAGEAbgBnAGUAIAB0AGgAdQBtAGIAbgBhAGkAbABzACAAcwBpAHoAZQAgAHQAbwA6AA==");
			this.tourChangeThumbnailsCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tourChangeThumbnailsCheckBox.ThreeState = false;
			this.toolTip.SetToolTipText(this.tourChangeThumbnailsCheckBox, null);
			// 
			// tourBoardIntervalUpDown
			// 
			this.tourBoardIntervalUpDown.Location = new System.Drawing.Point(115, 57);
			this.tourBoardIntervalUpDown.Maximum = new decimal(new int[] {
																	10000,
																	0,
																	0,
																	0});
			this.tourBoardIntervalUpDown.Minimum = new decimal(new int[] {
																	500,
																	0,
																	0,
																	0});
			this.tourBoardIntervalUpDown.Name = TextHelpers.DecodeBase64Text("bgB1AGQAVABvAHUAcgBCAG8AYQByAGQASQBuAHQAZQByAHYAYQBsAA==");
			this.tourBoardIntervalUpDown.Size = new System.Drawing.Size(60, 20);
			this.tourBoardIntervalUpDown.TabIndex = 37;
			this.toolTip.SetToolTipText(this.tourBoardIntervalUpDown, null);
			this.tourBoardIntervalUpDown.Value = new decimal(new int[] {
																	500,
																	0,
																	0,
																	0});
			// 
			// tourSizeLabel
			// 
			this.tourSizeLabel.AutoSize = true;
			this.tourSizeLabel.Location = new System.Drawing.Point(176, 59);
			this.tourSizeLabel.Name = TextHelpers.DecodeBase64Text("");
			this.tourSizeLabel.Size = new System.Drawing.Size(63, 13);
			this.tourSizeLabel.TabIndex = 35;
			this.tourSizeLabel.Text = TextHelpers.DecodeBase64Text("bQBpAGwAbABpAHMAZQBjAG8AbgBkAHMA");
			this.toolTip.SetToolTipText(this.tourSizeLabel, null);
			// 
			// transitionTimeLabel
			// 
			this.transitionTimeLabel.AutoSize = true;
			this.transitionTimeLabel.Location = new System.Drawing.Point(9, 59);
			this.transitionTimeLabel.Name = TextHelpers.DecodeBase64Text("bABiAGwAVABvAHUAcgBUAHIAYQBuAHMAaQB0AGkAbwBuAA==");
			this.transitionTimeLabel.Size = new System.Drawing.Size(102, 13);
			this.transitionTimeLabel.TabIndex = 36;
			this.transitionTimeLabel.Text = TextHelpers.DecodeBase64Text("VAByAGEAbgBzAGkAdABpAG8AbgBzACAAZAB1AHIAYQB0AGkAbwBuADoA");
			this.toolTip.SetToolTipText(this.transitionTimeLabel, null);
			// 
			// boardIntervalLabel
			// 
			this.boardIntervalLabel.AutoSize = true;
			this.boardIntervalLabel.Location = new System.Drawing.Point(9, 36);
			this.boardIntervalLabel.Name = TextHelpers.DecodeBase64Text("");
			this.boardIntervalLabel.Size = new System.Drawing.Size(154, 13);
			this.boardIntervalLabel.TabIndex = 31;
			this.boardIntervalLabel.Text = TextHelpers.DecodeBase64Text("UwBoAG8AdwAgAGUAYQBjAGgAIAB0AGgAdQBtAGIAbgBhAGkAbABzACAAbABlAHYAZQBsACAAZgBvAHIA");
			this.toolTip.SetToolTipText(this.boardIntervalLabel, null);
			// 
			// thumbnailsIntervalLabel
			// 
			this.thumbnailsIntervalLabel.AutoSize = true;
			this.thumbnailsIntervalLabel.Location = new System.Drawing.Point(225, 36);
			this.thumbnailsIntervalLabel.Name = TextHelpers.DecodeBase64Text("");
			this.thumbnailsIntervalLabel.Size = new System.Drawing.Size(63, 13);
			this.thumbnailsIntervalLabel.TabIndex = 30;
			this.thumbnailsIntervalLabel.Text = TextHelpers.DecodeBase64Text("bQBpAGwAbABpAHMAZQBjAG8AbgBkAHMA");
			this.toolTip.SetToolTipText(this.thumbnailsIntervalLabel, null);
			// 
			// tourIntervalUpDown
			// 
			this.tourIntervalUpDown.Location = new System.Drawing.Point(164, 34);
			this.tourIntervalUpDown.Maximum = new decimal(new int[] {
																				10000,
																				0,
																				0,
																				0});
			this.tourIntervalUpDown.Minimum = new decimal(new int[] {
																				500,
																				0,
																				0,
																				0});
			this.tourIntervalUpDown.Name = TextHelpers.DecodeBase64Text("");
			this.tourIntervalUpDown.Size = new System.Drawing.Size(61, 20);
			this.tourIntervalUpDown.TabIndex = 32;
			this.toolTip.SetToolTipText(this.tourIntervalUpDown, null);
			this.tourIntervalUpDown.Value = new decimal(new int[] {
																		 500,
																		 0,
																		 0,
																		 0});
			// 
			// toolTip
			// 
			this.toolTip.Title = "";
			// 
			// multiSamplingComboBox
			// 
			this.multiSamplingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.multiSamplingComboBox.FormattingEnabled = true;
			this.multiSamplingComboBox.Location = new System.Drawing.Point(98, 279);
			this.multiSamplingComboBox.Name = TextHelpers.DecodeBase64Text("YwBtAGIATQB1AGwAdABpAHMAYQBtAHAAbABpAG4AZwA=");
			this.multiSamplingComboBox.Size = new System.Drawing.Size(119, 21);
			this.multiSamplingComboBox.TabIndex = 35;
			this.toolTip.SetToolTipText(this.multiSamplingComboBox, null);
			// 
			// screenWidthLabel
			// 
			this.screenWidthLabel.AutoSize = true;
			this.screenWidthLabel.Location = new System.Drawing.Point(19, 282);
			this.screenWidthLabel.Name = TextHelpers.DecodeBase64Text("");
			this.screenWidthLabel.Size = new System.Drawing.Size(78, 13);
			this.screenWidthLabel.TabIndex = 34;
			this.screenWidthLabel.Text = TextHelpers.DecodeBase64Text("TQB1AGwAdABpACAAUwBhAG0AcABsAGkAbgBnADoA");
			this.toolTip.SetToolTipText(this.screenWidthLabel, null);
			// 
			// ShowroomConfigurationPanel
			// 
			this.Controls.Add(this.tabsHost);
			this.Name = TextHelpers.DecodeBase64Text("UwBoAG8AdwByAG8AbwBtAEMAbwBuAGYAaQBnAHUAcgBhAHQAaQBvAG4AUABhAG4AZQBsAA==");
			this.Size = new System.Drawing.Size(490, 433);
			this.toolTip.SetToolTipText(this, null);
			((System.ComponentModel.ISupportInitialize)(this.tabsHost)).EndInit();
			this.tabsHost.ResumeLayout(false);
			this.tourTabPanel.ResumeLayout(false);
			this.thumbnailGroup.ResumeLayout(false);
			this.thumbnailGroup.PerformLayout();
			this.previewGroup.ResumeLayout(false);
			this.previewGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.animationDurationUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.boardsCountUpDown)).EndInit();
			this.slideshowTabPanel.ResumeLayout(false);
			this.slideshowGroup.ResumeLayout(false);
			this.slideshowGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.transitionTimeUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.slideTimeUpDown)).EndInit();
			this.tourGroup.ResumeLayout(false);
			this.tourGroup.PerformLayout();
			this.thumbnailPanel.ResumeLayout(false);
			this.engineOptionsPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.windowWidthUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.windowHeightUpDown)).EndInit();
			this.tourPanel.ResumeLayout(false);
			this.tourPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.tourBoardIntervalUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tourIntervalUpDown)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
