using System;

namespace Dranefen.PluginsInterface.Automation
{
    /// <summary>
    /// Provides a readonly interface to getting and setting variable identifications.
    /// </summary>
    /// <remarks>
    /// Variables provide getting and setting base rule identifications, because
    /// they have to identify which rule they belong to since the variables infos
    /// aren't transered to the rule itself within the automation file.
    /// </remarks>
    public interface IReadableVariableBase
    {
        /// <summary>
        /// Retrieves the associated plugins guid.
        /// </summary>
        Guid SourcePluginGuid { get; }

        /// <summary>
        /// Retrieves the rule category identification.
        /// </summary>
        string Category { get; }
        /// <summary>
        /// Retrieves the rule subcategory identification.
        /// </summary>
        string SubCategory { get; }
        /// <summary>
        /// Retrieves the name of the rule (also called method) identification.
        /// </summary>
        string Name { get; }
    }
}
