namespace Dranefen.PluginsInterface.Automation
{
    /// <summary>
    /// Determines the result of a rule
    /// </summary>
    public enum ExecutionResult
    {
        /// <summary>
        /// Defines a rule return value of success
        /// </summary>
        Success = 0,
        /// <summary>
        /// Defines a rule return value of failure
        /// </summary>
        Failure = 1

    }
}
