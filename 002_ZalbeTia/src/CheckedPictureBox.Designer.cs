namespace ZalbeTia
{
    public sealed partial class CheckedPictureBox
    {
        /// <summary>
        /// Designer part: the picture inside an outline panel (its colour shows the state) and the check box
        /// with the image name under it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelPictureBoxOutline = new Panel();
            this.pictureBox = new PictureBox();
            this.checkBox = new CheckBox();
            this.panelPictureBoxOutline.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Click += new System.EventHandler(this.pictureBox_Click);
            this.pictureBox.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.pictureBox.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            this.pictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseMove);
            // 
            // panelPictureBoxOutline
            // 
            this.panelPictureBoxOutline.Controls.Add(this.pictureBox);
            this.panelPictureBoxOutline.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPictureBoxOutline.Name = "panelPictureBoxOutline";
            this.panelPictureBoxOutline.Padding = new System.Windows.Forms.Padding(2);
            // 
            // checkBox
            // 
            this.checkBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.checkBox.Name = "checkBox";
            this.checkBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBox.MouseEnter += new System.EventHandler(this.checkBox_MouseEnter);
            this.checkBox.CheckStateChanged += new CheckBox.CheckStateChangedHandler(this.checkBox_CheckStateChanged);
            // 
            // CheckedPictureBox
            // 
            this.Controls.Add(this.panelPictureBoxOutline);
            this.Controls.Add(this.checkBox);
            this.Name = "CheckedPictureBox";
            this.Size = new System.Drawing.Size(110, 130);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.UserControl_KeyUp);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.UserControl_PreviewKeyDown);
            this.panelPictureBoxOutline.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
