using System;

namespace Dranefen.PluginsInterface.Automation
{
    /// <summary>
    /// Determines the type of rule the node represents.
    /// </summary>
    [Serializable]
    public enum RuleType
    {
        /// <summary>
        /// Not defined. Defines no node should be used.
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// Action node. Method called determines the work to do.
        /// </summary>
        Action = 1,
        /// <summary>
        /// Condition node. Method called determines what variables to return.
        /// </summary>
        Condition = 2,
        /// <summary>
        /// Option node. Method called determines what variables to return.
        /// </summary>
        Option = 3
    }
}
