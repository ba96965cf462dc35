namespace Dranefen.PluginsInterface.Filtering
{
    /// <summary>
    /// Adds a FilterParameters resize method to the FilterBase class.
    /// </summary>
    /// <remarks>
    /// Inheritance of this interface indicates that the filter is capable
    /// of scaling it's own parameters. During an attempt to cache filter parameters
    /// the parameters of this filter must be resized to fit the dimensions of the
    /// given previewable image</remarks>
    public interface IParameterResizable
    {
        FilterParameters Resize(double ratio);
    }
}
