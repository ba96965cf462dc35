namespace Dranefen.PluginsInterface.Automation
{
    /// <summary>
    /// Provides an interface to a complete atomation ruel.
    /// </summary>
    public interface IRule : IRuleMeta
    {
        /// <summary>
        /// Gets or sets the associated rule properties.
        /// </summary>
        RuleProperties Properties { get;set; }
    }
}
