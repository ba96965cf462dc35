using System;

namespace Dranefen.PluginsInterface.Automation
{
    /// <summary>
    /// Determines the type of an automation event raised by a rule.
    /// </summary>
    public enum EventTypes
    {
        /// <summary>
        /// Type of event is not defined (should not be used as a value to pass to a callback)
        /// </summary>
        NotDefined = 0,
        /// <summary>
        /// Informative event
        /// </summary>
        Information = 1,
        /// <summary>
        /// Warning message / not very critical warning
        /// </summary>
        Warning = 2,
        /// <summary>
        /// Causes the automation to abort
        /// </summary>
        Error = 3,

    }
}
