namespace Dranefen.PluginsInterface.Automation
{
    /// <summary>
    /// Provides a readonly interface to a rule property.
    /// </summary>
    public interface IReadableRuleProperty
    {
        /// <summary>
        /// Retrieves the name of this property.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Retrieves the value of this property with all variables ellipsed.
        /// </summary>
        string Value { get; }
    }
}
