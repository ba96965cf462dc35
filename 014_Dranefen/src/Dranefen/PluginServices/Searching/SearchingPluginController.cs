/*
 * Wraps one searching plugin type: the base controller keeps the type, and this class creates the
 * instance by reflection and exposes it typed as SearchingPluginBase.
 */
using System;
using Dranefen.PluginsInterface.Searching;
using Dranefen.PluginServices;
using Dranefen.PluginsInterface;

namespace Dranefen.PluginServices.Searching
{
    /// <summary>
    /// Plugin controller
    /// </summary>
    public sealed class SearchingPluginController : BasePluginController
    {
        public SearchingPluginController(Type pluginType)
            : base(pluginType)
        {
        }

        /// <summary>
        /// This property gets an instance of the plugin.
        /// </summary>
        public SearchingPluginBase Instance
        {
            get
            {
                // Gives null if the base instance is not a SearchingPluginBase.
                return BaseInstance as SearchingPluginBase;
            }
        }

        protected override PluginBase CreateInstance()
        {
            // Needs a public parameterless constructor on PluginType; a type not deriving from
            // SearchingPluginBase yields null.
            return Activator.CreateInstance(PluginType) as SearchingPluginBase;
        }
    }
}
