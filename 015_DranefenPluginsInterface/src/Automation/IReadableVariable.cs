namespace Dranefen.PluginsInterface.Automation
{
    /// <summary>
    /// Provides a readonly interface to a automation variable.
    /// </summary>
    public interface IReadableVariable : IReadableVariableBase
    {
        /// <summary>
        /// Retrieves the parameters that are part of this variable.
        /// </summary>
        IReadableVariableParamaters Parameters { get; }
    }
}
