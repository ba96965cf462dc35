using System;

namespace Dranefen.PluginsInterface.Automation
{
    /// <summary>
    /// Provides a readonly interface to the properties belonging to a rule.
    /// </summary>
    public interface IReadableRuleProperties
    {
        /// <summary>
        /// Determines if the advanced properies should be ignored.
        /// </summary>
        bool SkipAdvancedProperties { get; }
        /// <summary>
        /// Retrieves the value of a specified property. If none is specified, the standard
        /// property is being returned.
        /// </summary>
        /// <param name="type">Type of property to return the value for</param>
        /// <returns>Value of the requested property</returns>
        string GetPropertyValue(string type);

        /// <summary>
        /// Retrieves the number of properties this instance holds.
        /// </summary>
        int Count { get; }
    }
}
