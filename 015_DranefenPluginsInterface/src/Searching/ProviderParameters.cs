namespace Dranefen.PluginsInterface.Searching
{
    /// <summary>
    /// Represents parameters for a Searching Provider. Use this as a base class for adding advanced parameters,
    /// for example.
    /// </summary>
    public abstract class ProviderParameters
    {
        /// <summary>
        /// Initializes a new instance of the ProviderParameters class.
        /// </summary>
        protected ProviderParameters()
        {
        }
    }
}
