/*
 * Collection of searching plugins: it tells the base class which plugin base type to look for, and
 * supplies the controller type to create.
 */
using System;
using Dranefen.PluginsInterface.Searching;
using Dranefen.PluginServices;
using Dranefen.PluginsInterface;

namespace Dranefen.PluginServices.Searching
{
    /// <summary>
    /// Collection of SearchingPluginController
    /// </summary>
    public sealed class SearchingPluginControllers : BasePluginControllers, IPluginControllersCollection
    {
        public SearchingPluginControllers()
            : base(typeof(SearchingPluginBase))
        {}

        /// <summary>
        /// Called with a plugin type to wrap it in a searching controller.
        /// </summary>
        protected override BasePluginController CreateController(System.Type pluginType)
        {
            return new SearchingPluginController(pluginType);
        }
    }
}
