namespace ZalbeTia
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using ZalbeTia;

    internal sealed partial class MessageBoxForm
    {
        private ZalbeTia.Button NewButton(string text, EventHandler click)
        {
            ZalbeTia.Button button = new ZalbeTia.Button();
            button.Size = new Size(75, 23);
            button.Text = text;
            button.Click += click;
            return button;
        }

        private HostedPanel NewButtonsPanel(string name, params ZalbeTia.Button[] panelButtons)
        {
            HostedPanel panel = new HostedPanel();
            panel.Name = name;
            panel.TabVisible = false;
            panel.Controls.AddRange(panelButtons);
            buttonsHost.Controls.Add(panel);
            return panel;
        }

        /// <summary>
        /// Designer part: the caption comes from Caption; the content holds the icon, the message, the preview
        /// image and the "apply to all" box; the button pages sit in buttonsHost, one HostedPanel per button set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.messageLabel = new System.Windows.Forms.Label();
            this.iconPanel = new System.Windows.Forms.Panel();
            this.iconPictureBox = new System.Windows.Forms.PictureBox();
            this.imagePanel = new System.Windows.Forms.Panel();
            this.imagePictureBox = new ZalbeTia.PictureBox();
            this.applyToAllCheckBox = new ZalbeTia.CheckBox();
            this.buttonsHost = new PanelsHost();
            this.ContainerPanel.SuspendLayout();
            this.SuspendLayout();

            this.okButton = NewButton("OK", OnOkClick);
            this.abortButton = NewButton("Abort", OnAbortClick);
            this.retryButton = NewButton("Retry", OnRetryClick);
            this.ignoreButton = NewButton("Ignore", OnIgnoreClick);
            this.retryCancelRetryButton = NewButton("Retry", OnRetryClick);
            this.retryCancelCancelButton = NewButton("Cancel", OnCancelClick);
            this.okCancelOkButton = NewButton("OK", OnOkClick);
            this.okCancelCancelButton = NewButton("Cancel", OnCancelClick);
            this.yesNoCancelYesButton = NewButton("Yes", OnYesClick);
            this.yesNoCancelNoButton = NewButton("No", OnNoClick);
            this.yesNoCancelCancelButton = NewButton("Cancel", OnCancelClick);
            this.yesNoYesButton = NewButton("Yes", OnYesClick);
            this.yesNoNoButton = NewButton("No", OnNoClick);
            // 
            // buttonsHost
            // 
            this.buttonsHost.Dock = DockStyle.Bottom;
            this.buttonsHost.Height = 30;
            this.okPanel = NewButtonsPanel("okPanel", this.okButton);
            this.abortRetryIgnorePanel = NewButtonsPanel("abortRetryIgnorePanel", this.abortButton, this.retryButton, this.ignoreButton);
            this.retryCancelPanel = NewButtonsPanel("retryCancelPanel", this.retryCancelRetryButton, this.retryCancelCancelButton);
            this.okCancelPanel = NewButtonsPanel("okCancelPanel", this.okCancelOkButton, this.okCancelCancelButton);
            this.yesNoCancelPanel = NewButtonsPanel("yesNoCancelPanel", this.yesNoCancelYesButton, this.yesNoCancelNoButton, this.yesNoCancelCancelButton);
            this.yesNoPanel = NewButtonsPanel("yesNoPanel", this.yesNoYesButton, this.yesNoNoButton);
            this.buttonsHost.SelectedPanel = this.okPanel;
            // 
            // iconPanel
            // 
            this.iconPictureBox.Location = new Point(4, 4);
            this.iconPictureBox.Size = new Size(32, 32);
            this.iconPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.iconPanel.Controls.Add(this.iconPictureBox);
            this.iconPanel.Dock = DockStyle.Left;
            this.iconPanel.Width = 40;
            this.iconPanel.Visible = false;
            // 
            // imagePanel
            // 
            this.imagePictureBox.Dock = DockStyle.Fill;
            this.imagePanel.Controls.Add(this.imagePictureBox);
            this.imagePanel.Dock = DockStyle.Right;
            this.imagePanel.Width = 40;
            this.imagePanel.Visible = false;
            // 
            // applyToAllCheckBox
            // 
            this.applyToAllCheckBox.Dock = DockStyle.Bottom;
            this.applyToAllCheckBox.Height = 13;
            this.applyToAllCheckBox.TextAlign = ContentAlignment.MiddleLeft;
            this.applyToAllCheckBox.Visible = false;
            // 
            // messageLabel
            // 
            this.messageLabel.Dock = DockStyle.Fill;
            this.messageLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.messageLabel.Padding = new Padding(4, 0, 4, 0);
            // 
            // contentPanel
            // 
            this.contentPanel.Dock = DockStyle.Fill;
            this.contentPanel.Controls.Add(this.messageLabel);
            this.contentPanel.Controls.Add(this.imagePanel);
            this.contentPanel.Controls.Add(this.iconPanel);
            this.contentPanel.Controls.Add(this.applyToAllCheckBox);
            // 
            // ContainerPanel
            // 
            this.ContainerPanel.Controls.Add(this.contentPanel);
            this.ContainerPanel.Controls.Add(this.buttonsHost);
            // 
            // MessageBoxForm
            // 
            this.CanSize = false;
            this.ClientSize = new Size(270, 120);
            this.MinimumSize = new Size(270, 120);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ContainerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
