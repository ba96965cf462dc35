using System;

namespace Dranefen.PluginsInterface.Automation
{
    /// <summary>
    /// Provides an interface to the unique ID of a rule.
    /// </summary>
    public interface IRuleMeta
    {
        /// <summary>
        /// Gets or sets the plugin guid associated with the item
        /// </summary>
        Guid SourcePluginGUID { get; set; }

        /// <summary>
        /// Gets or sets the rule type
        /// </summary>
        RuleType Type { get;set; }

        /// <summary>
        /// Gets or sets the rule category
        /// </summary>
        /// <remarks>A categroy usually identifies a unique rule category. Sub categories 
        /// are used to identify weight loaded types.</remarks>
        string Category { get;set; }

        /// <summary>
        /// Gets or sets the rule subcategory
        /// </summary>
        string SubCategory { get; set; }
        /// <summary>
        /// Gets or sets the name of the method for instance creation
        /// </summary>
        string Method { get; set; }
    }
}
