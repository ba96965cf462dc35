namespace ZalbeTia
{
    public sealed partial class MultiMessage
    {
        /// <summary>
        /// Designer part: the label showing the current message (click or wheel to step) and the timer that
        /// steps to the next one.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label = new Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label.Name = "label";
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnLabelMouseDown);
            this.label.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.OnLabelMouseWheel);
            // 
            // timer
            // 
            this.timer.Interval = 3000;
            this.timer.Tick += new System.EventHandler(this.OnTimerTick);
            // 
            // MultiMessage
            // 
            this.Controls.Add(this.label);
            this.Name = "MultiMessage";
            this.Size = new System.Drawing.Size(200, 20);
            this.ResumeLayout(false);
        }
    }
}
