namespace Dranefen.PluginsInterface.Automation
{
    /// <summary>
    /// Provides a readable interface to the returned result parameters of an option or action rule.
    /// </summary>
    public interface IReadableVariableParamaters
    {
        /// <summary>
        /// Retrieves an <see cref="IReadableParameterValue"/> by the specified parameter 
        /// name, e.g. Extension, Folder, Filename, etc.
        /// </summary>
        /// <param name="name">Name of the parameter to be returned</param>
        IReadableParameterValue this[string name] { get; }
    }
}
