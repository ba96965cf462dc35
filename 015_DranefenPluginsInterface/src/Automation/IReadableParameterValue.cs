namespace Dranefen.PluginsInterface.Automation
{
    /// <summary>
    /// Provides a values of variables returned by optiond or action rules.
    /// </summary>
    public interface IReadableParameterValue
    {
        /// <summary>
        /// Retrieves the string value. Only BoolStringConverter.TrueString is true and BoolStringConverter.FalseString is false.
        /// Everything else is always true.
        /// </summary>
        string Value { get; }
    }
}
