using System;

namespace Dranefen.PluginsInterface.Automation
{
    /// <summary>
    /// Provides a readonly interface to the unique ID of a rule.
    /// </summary>
    public interface IReadableRuleMeta
    {
        /// <summary>
        /// Retrieves the associated plugins guid.
        /// </summary>
        Guid SourcePluginGUID { get; }

        /// <summary>
        /// Retrieves the associated rule type.
        /// </summary>
        RuleType Type { get; }
        /// <summary>
        /// Retrieves the rule category
        /// </summary>
        /// <remarks>A categroy usually identifies a unique rule category. Sub categories 
        /// are used to identify weight loaded types.</remarks>
        string Category { get;}
        /// <summary>
        /// Retrieves the rule subcategory.
        /// </summary>
        string SubCategory { get; }
        /// <summary>
        /// Retrieves the name of the rule, which can be used to weight load it.
        /// </summary>
        string Method { get; }
    }
}
