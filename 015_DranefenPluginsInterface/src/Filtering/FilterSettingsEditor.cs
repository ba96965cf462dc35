using System.ComponentModel;

namespace Dranefen.PluginsInterface.Filtering
{
    /// <summary>
    /// Represents a base settings editor of a filtering plugin.
    /// </summary>
    [ToolboxItem(false)]
    public class FilterSettingsEditor : SynchronizedSettingsControl
    {
        /// <summary>
        /// Gets the filter parameters set in the editor.
        /// </summary>
        public virtual FilterParameters Parameters { get { return null; } }
    }
}
