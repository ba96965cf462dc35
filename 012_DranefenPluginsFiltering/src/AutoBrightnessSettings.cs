/*
 * A settings panel with a single track bar, ranging from 10 to 100 with a default of 25. It turns
 * the bar value into an AutoBrightnessParameters sensitivity and saves or restores that value as
 * dialog state.
 */
namespace Dranefen.Plugins.Filtering
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ZalbeTia;
    using Dranefen.PluginsInterface;
    using Dranefen.PluginsInterface.Filtering;
    using Label = System.Windows.Forms.Label;

    [ToolboxItem(false)]
    public sealed class AutoBrightnessSettings : FilterSettingsEditor
    {
        private IContainer components;
        private HorizontalTrackBar sensitivityTrackBar;
        private Label labelSENSITIVITY;
        private Label labelTitle;

        public AutoBrightnessSettings()
        {
            this.InitializeComponent();
        }

        public override bool CanResetSettings
        {
            get
            {
                return true;
            }
        }

        public override void ResetSettings()
        {
            this.sensitivityTrackBar.Value = 0x19;
        }

        public override FilterParameters Parameters
        {
            get
            {
                // Maps a bar value v to (0.99v + 1)/100. For example, 10 gives 0.109, 25 gives
                // 0.2575 and 100 gives 1.0.
                return new AutoBrightnessParameters((((this.sensitivityTrackBar.Value * 0.99f) + 1f) / 100f));
            }
        }

        private void OnValueSettingsChange(object sender, EventArgs e)
        {
            // Refreshes the label from the new value, then raises the base settings-changed
            // notification.
            this.labelSENSITIVITY.Text = string.Format(Strings.Get("ewAwAH0AJQA="), this.sensitivityTrackBar.Value.ToString());
            base.InitiateSettingChangedEvent();
        }

        public override void LoadState(DialogState state)
        {
            // Reads back the value that SaveState stored under the same key. int.Parse throws on
            // text that is not an integer.
            this.sensitivityTrackBar.Value = int.Parse(state.GetControlState(Strings.Get("aAB0AGIAUwBlAG4AcwBpAHQAaQB2AGkAdAB5AA=="), Strings.Get("MgA1AA==")));
        }

        public override DialogState SaveState()
        {
            DialogState state = new DialogState();
            // The value is kept as text, under the same key that LoadState reads.
            state.AddControlState(Strings.Get("aAB0AGIAUwBlAG4AcwBpAHQAaQB2AGkAdAB5AA=="), this.sensitivityTrackBar.Value.ToString());
            return state;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelSENSITIVITY = new Label();
            this.sensitivityTrackBar = new HorizontalTrackBar();
            this.labelTitle = new Label();
            base.SuspendLayout();
            this.labelSENSITIVITY.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelSENSITIVITY.Location = new Point(0x105, 9);
            this.labelSENSITIVITY.Name = Strings.Get("bABhAGIAZQBsAEEAQgBEAGEAcgBrAG4AZQBzAHMA");
            this.labelSENSITIVITY.Size = new Size(0x25, 15);
            this.labelSENSITIVITY.TabIndex = 9;
            this.labelSENSITIVITY.Text = Strings.Get("MgA1ACUA");
            this.labelSENSITIVITY.TextAlign = ContentAlignment.MiddleLeft;
            this.sensitivityTrackBar.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            this.sensitivityTrackBar.BaseColor = Color.Empty;
            this.sensitivityTrackBar.CustomValues = null;
            this.sensitivityTrackBar.Font = new Font(Strings.Get(""), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xb1);
            this.sensitivityTrackBar.ImageList = null;
            this.sensitivityTrackBar.LineRulerThickness = 1;
            this.sensitivityTrackBar.Location = new Point(0x44, 3);
            this.sensitivityTrackBar.Maximum = 0x64;
            this.sensitivityTrackBar.Minimum = 10;
            this.sensitivityTrackBar.Name = Strings.Get("aAB0AGIAUwBlAG4AcwBpAHQAaQB2AGkAdAB5AA==");
            this.sensitivityTrackBar.Pushed = false;
            this.sensitivityTrackBar.RulersColor = Color.FromArgb(0x48, 0x52, 0x5c);
            this.sensitivityTrackBar.RulersType = HorizontalTrackBar.RulerTypes.Default;
            this.sensitivityTrackBar.ShadowEnabled = ExpandedBoolean.False;
            this.sensitivityTrackBar.Size = new Size(0xc0, 0x1a);
            this.sensitivityTrackBar.TabIndex = 13;
            this.sensitivityTrackBar.Text = Strings.Get("MgA1AA==");
            this.sensitivityTrackBar.TextAlign = ContentAlignment.MiddleCenter;
            this.sensitivityTrackBar.Value = 0x19;
            this.sensitivityTrackBar.ValuesFormat = Strings.Get("ewAwAH0A");
            this.sensitivityTrackBar.ValueChanged += new TrackBarBase.ValueChangedHandler(this.OnValueSettingsChange);
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new Point(5, 10);
            this.labelTitle.Name = Strings.Get("bABiAGwAUwBjAGEAdAB0AGUAcgBSAGEAbgBnAGUAVABpAHQAbABlAA==");
            this.labelTitle.Size = new Size(0x39, 13);
            this.labelTitle.TabIndex = 15;
            this.labelTitle.Text = Strings.Get("UwBlAG4AcwBpAHQAaQB2AGkAdAB5ADoA");
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.labelTitle);
            base.Controls.Add(this.sensitivityTrackBar);
            base.Controls.Add(this.labelSENSITIVITY);
            base.Name = Strings.Get("QQB1AHQAbwBCAHIAaQBnAGgAdABuAGUAcwBzAFMAZQB0AHQAaQBuAGcAcwA=");
            base.Size = new Size(300, 0x20);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
