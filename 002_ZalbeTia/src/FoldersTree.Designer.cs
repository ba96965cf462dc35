namespace ZalbeTia
{
    using System.Windows.Forms;

    public partial class FoldersTree
    {
        /// <summary>
        /// Builds the inner tree view and attaches its handlers; PathChooser adds its check boxes.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tvDirectories = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // tvDirectories
            // 
            this.tvDirectories.Dock = DockStyle.Fill;
            this.tvDirectories.BorderStyle = BorderStyle.Fixed3D;
            this.tvDirectories.HideSelection = false;
            this.tvDirectories.MouseUp += new MouseEventHandler(this.tvDirectories_MouseUp);
            this.tvDirectories.MouseDown += new MouseEventHandler(this.tvDirectories_MouseDown);
            this.tvDirectories.MouseMove += new MouseEventHandler(this.tvDirectories_MouseMove);
            this.tvDirectories.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.tvDirectories_NodeMouseClick);
            this.tvDirectories.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.tvDirectories_NodeMouseDoubleClick);
            this.tvDirectories.NodeMouseHover += new TreeNodeMouseHoverEventHandler(this.tvDirectories_NodeMouseHover);
            this.tvDirectories.AfterExpand += new TreeViewEventHandler(this.tvDirectories_AfterExpand);
            this.tvDirectories.AfterCollapse += new TreeViewEventHandler(this.tvDirectories_AfterCollapse);
            this.tvDirectories.BeforeExpand += new TreeViewCancelEventHandler(this.tvDirectories_BeforeExpand);
            // 
            // FoldersTree
            // 
            this.Controls.Add(this.tvDirectories);
            this.Size = new System.Drawing.Size(200, 250);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// SHGetFileInfo flags used for the folder icons.
        /// </summary>
        internal static class Constants
        {
            public const uint SHGFI_ICON = 0x100;
            public const uint SHGFI_SYSICONINDEX = 0x4000;
            public const uint SHGFI_SMALLICON = 0x1;
            public const uint SHGFI_OPENICON = 0x2;
        }
    }
}
