using System;
using Dranefen.PluginsInterface;
using Dranefen.PluginsInterface.Automation;

namespace Dranefen.PluginServices.Automation
{
    /// <summary>
    /// Collection of the automation plugin controllers.
    /// </summary>
    public sealed class AutomationPluginControllers : BasePluginControllers, IPluginControllersCollection
    {
        public AutomationPluginControllers()
            : base(typeof(AutomationPluginBase))
        {
        }

        protected override BasePluginController CreateController(Type pluginType)
        {
            return new AutomationPluginController(pluginType);
        }
    }

    /// <summary>
    /// Plugin controller of an automation plugin.
    /// </summary>
    public sealed class AutomationPluginController : BasePluginController
    {
        public AutomationPluginController(Type pluginType)
            : base(pluginType)
        {
        }

        protected override PluginBase CreateInstance()
        {
            // With "as", a type that does not derive from AutomationPluginBase yields null instead
            // of an exception. Activator itself throws if the type has no public parameterless
            // constructor.
            return Activator.CreateInstance(PluginType) as AutomationPluginBase;
        }
    }
}
