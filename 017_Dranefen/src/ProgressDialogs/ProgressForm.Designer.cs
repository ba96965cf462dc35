namespace ProgressDialogs
{
    internal sealed class ProgressForm : ZalbeTia.SkinnedForm
    {
        private float progress;
        private string statusText;

        private System.ComponentModel.IContainer components;

        private ZalbeTia.Button actionButton;
        private ZalbeTia.ProgressBar progressBar;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Panel contentPanel;

        public ProgressForm()
        {
            InitializeComponent();
        }

        public event System.EventHandler ActionRequested;

        public string StatusText
        {
            get { return statusText; }
            set
            {
                statusText = value;
                Dranefen.General.InvokeManager.SetText(statusLabel, value);
            }
        }

        public float Progress
        {
            get { return progress; }
        }

        public void SetStatusText(string text)
        {
            StatusText = text;
        }

        /// <summary>
        /// Shows the progress, a part (0..1) of the work.
        /// </summary>
        public void ReportProgress(float value)
        {
            progress = value;
            Dranefen.General.InvokeManager.Generic.InvokeMethod(progressBar, SetProgressBarValue, progressBar, (int)(value * 100));
        }

        private void SetProgressBarValue(params object[] args)
        {
            ZalbeTia.ProgressBar bar = (ZalbeTia.ProgressBar)args[0];
            int value = (int)args[1];
            bar.Value = value;
        }

        private void OnActionRequested(object sender, System.EventArgs e)
        {
            System.EventHandler handler = ActionRequested;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnActionButtonClick(object sender, System.EventArgs e)
        {
            actionButton.Enabled = false;
            OnActionRequested(this, System.EventArgs.Empty);
        }

        public void EnableActionButton()
        {
            Dranefen.General.InvokeManager.SetEnabled(actionButton, true);
        }

        public void DisableActionButton()
        {
            Dranefen.General.InvokeManager.SetEnabled(actionButton, false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.actionButton = new ZalbeTia.Button();
            this.progressBar = new ZalbeTia.ProgressBar();
            this.statusLabel = new System.Windows.Forms.Label();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.ContainerPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContainerPanel
            // 
            this.ContainerPanel.Controls.Add(this.contentPanel);
            this.ContainerPanel.Size = new System.Drawing.Size(390, 61);
            // 
            // actionButton
            // 
            this.actionButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.actionButton.Image = null;
            this.actionButton.Location = new System.Drawing.Point(306, 36);
            this.actionButton.Name = TextHelpers.DecodeBase64Text("YgB0AG4AQwBhAG4AYwBlAGwA");
            this.actionButton.Size = new System.Drawing.Size(80, 21);
            this.actionButton.SkinPath = TextHelpers.DecodeBase64Text("UwBrAGkAbgBfAEQAYQB0AGEAXwBCAHUAdAB0AG8AbgA=");
            this.actionButton.TabIndex = 0;
            this.actionButton.Text = TextHelpers.DecodeBase64Text("QwBhAG4AYwBlAGwA");
            this.actionButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.actionButton.Click += new System.EventHandler(this.OnActionButtonClick);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.progressBar.Location = new System.Drawing.Point(3, 19);
            this.progressBar.Name = TextHelpers.DecodeBase64Text("cAByAGIAVAByAGEAbgBzAGYAZQByAFAAcgBvAGcAcgBlAHMAcwA=");
            this.progressBar.ProgressWrap = ZalbeTia.TextureWrapMode.Stretch;
            this.progressBar.Pushed = false;
            this.progressBar.Size = new System.Drawing.Size(384, 14);
            this.progressBar.TabIndex = 1;
            this.progressBar.TabStop = false;
            this.progressBar.Text = TextHelpers.DecodeBase64Text("MAAlAA==");
            this.progressBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.progressBar.TweenType = Dranefen.General.Tween.TweenType.EaseOut;
            this.progressBar.Value = 0;
            this.progressBar.ValueFormat = TextHelpers.DecodeBase64Text("ewAwAH0AJQA=");
            // 
            // statusLabel
            // 
            this.statusLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.statusLabel.Location = new System.Drawing.Point(2, 3);
            this.statusLabel.Name = TextHelpers.DecodeBase64Text("");
            this.statusLabel.Size = new System.Drawing.Size(381, 16);
            this.statusLabel.TabIndex = 2;
            this.statusLabel.Text = TextHelpers.DecodeBase64Text("UgBlAGEAZAB5AC4ALgAuAA==");
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.statusLabel);
            this.contentPanel.Controls.Add(this.actionButton);
            this.contentPanel.Controls.Add(this.progressBar);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(0, 0);
            this.contentPanel.Name = TextHelpers.DecodeBase64Text("");
            this.contentPanel.Size = new System.Drawing.Size(390, 61);
            this.contentPanel.TabIndex = 3;
            // 
            // ProgressForm
            // 
            this.CanClose = false;
            this.CanSize = false;
            this.ClientSize = new System.Drawing.Size(400, 93);
            this.Name = TextHelpers.DecodeBase64Text("");
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TopMost = true;
            this.ContainerPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
