using System.ComponentModel;
using System.Windows.Forms;

namespace Dranefen.PluginsInterface.Searching
{
    /// <summary>
    /// Represents a base Searching Provider dialog.
    /// </summary>
    [ToolboxItem(false)]
    public class BaseSearchDialog : SynchronizedSettingsControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseSearchDialog" /> class.
        /// </summary>
        public BaseSearchDialog()
        {
            InitializeComponent();
            SettingsEventDelay = 3000;
        }

        /// <summary>
        /// Gets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public virtual ProviderParameters Settings { get { return null; } }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
