using System;
using Dranefen.PluginsInterface;
using Dranefen.PluginsInterface.Filtering;

namespace Dranefen.PluginServices.Filtering
{
    /// <summary>
    /// Plugin controller of a filtering plugin.
    /// </summary>
    public sealed class FilteringPluginController : BasePluginController
    {
        public FilteringPluginController(Type pluginType)
            : base(pluginType)
        {
        }

        public FilteringPluginBase Instance
        {
            // This is null when the base instance is not a FilteringPluginBase.
            get { return BaseInstance as FilteringPluginBase; }
        }

        protected override PluginBase CreateInstance()
        {
            // With "as", a non-filtering type gives null here rather than an invalid cast
            // exception.
            return Activator.CreateInstance(PluginType) as FilteringPluginBase;
        }
    }
}
