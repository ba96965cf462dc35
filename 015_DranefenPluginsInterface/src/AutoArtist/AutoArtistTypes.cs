namespace Dranefen.PluginsInterface.AutoArtist
{
    // The auto-artist types are named by AutoArtistPluginBase, IArtisticItem and the work items;
    // nothing reads a member of them.

    public class Layer
    {
    }

    public class TemplateParameters
    {
    }

    public class TemplateGlobalParameters
    {
    }

    public class UserParameters
    {
    }

    [System.ComponentModel.ToolboxItem(false)]
    public class BaseAutoArtistDialog : SynchronizedSettingsControl
    {
    }
}

namespace Dranefen.PluginsInterface.AutoArtist.Internal
{
    /// <summary>
    /// Type of LayerRenderState.Processor, which nothing reads.
    /// </summary>
    internal sealed class LayerProcessor
    {
    }
}
