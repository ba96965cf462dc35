using System;
using System.Runtime.CompilerServices;

using System.Windows.Forms;

using System.Net.NetworkInformation;
using System.Drawing.Text;

using Dranefen.General;


using System.Management;

namespace Dranefen.General
{
    /// <summary>
    /// Event arguments for ApplicationPanel events.
    /// </summary>
    public sealed class ApplicationPanelEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the panel that the event regards to.
        /// </summary>
        private BaseApplicationPanel _applicationPanel;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="panel">The panel the new event arguments regard to</param>
        public ApplicationPanelEventArgs(BaseApplicationPanel panel)
        {
            _applicationPanel = panel;
        }

        static ApplicationPanelEventArgs()
        {
        }

        /// <summary>
        /// Gets the panel that the event regards to.
        /// </summary>
        public BaseApplicationPanel Panel
        {
            get { return _applicationPanel; }
        }

    }
}
