using System.Runtime.CompilerServices;

using System.Windows.Forms;
using System.Resources;

using System.Net.NetworkInformation;
using System.Drawing.Text;

using Dranefen.General;
using System.Management;

namespace Dranefen.Cultures
{
    /// <summary>
    /// Manages control resources
    /// </summary>
    public class ManagedResource
    {
        #region Public Fields

        /// <summary>
        /// Holds a reference to the resource manager
        /// </summary>
        public ResourceManager Manager;

        /// <summary>
        /// Holds a reference to the control
        /// </summary>
        public Control Control;

        /// <summary>
        /// Holds the key to the resource in control's Text property
        /// </summary>
        public string Key;

        /// <summary>
        /// Specifies whether to apply the new culture to all the control's children
        /// </summary>
        public bool ApplyToChildren;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="manager">The resource manager.</param>
        /// <param name="control">The control.</param>
        /// <param name="key">The resource key of the control's text.</param>
        /// <param name="applyToChildren">Whether the child controls are updated too.</param>
        public ManagedResource(ResourceManager manager, Control control, string key, bool applyToChildren)
        {
            ApplyToChildren = applyToChildren;
            Manager = manager;
            Control = control;
            Key = key;
        }

        static ManagedResource()
        {
        }
        #endregion
    }
}
