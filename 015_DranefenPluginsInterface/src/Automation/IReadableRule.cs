namespace Dranefen.PluginsInterface.Automation
{
    /// <summary>
    /// Provides a readonly interface to a automation rule.
    /// </summary>
    public interface IReadableRule : IReadableRuleMeta
    {
        /// <summary>
        /// Retrieves the associated rule properties.
        /// </summary>
        IReadableRuleProperties Properties { get; }
    }
}
