namespace Dranefen.PluginsInterface.Automation
{
    /// <summary>
    /// Base class of the automation plugins.
    /// </summary>
    public abstract class AutomationPluginBase : PluginBase
    {
        public AutomationPluginBase(PluginConfiguration configuration)
            : base(configuration)
        {
        }
    }

    /// <summary>
    /// The properties of a rule (<see cref="IRule.Properties"/>).
    /// </summary>
    public class RuleProperties
    {
    }

    /// <summary>
    /// The rule held by a rule node (<see cref="IRuleNode.Data"/>).
    /// </summary>
    public class RuleBase
    {
    }
}
