using System.Collections.Generic;
using System.Drawing;

namespace Dranefen.PluginsInterface.AutoArtist
{
    /// <summary>
    /// Base class for auto-generation plugins.
    /// </summary>
    public abstract class AutoArtistPluginBase : PluginBase
    {
        /// <summary>
        /// Pre-processes a single layer (before rendering), if necessary.
        /// </summary>
        /// <param name="layer">The layer being pre-processed.</param>
        /// <param name="layerIndex">The index of the layer being pre-processed.</param>
        /// <param name="targetBitmap">The (target) parent bitmap for the layer.</param>
        /// <param name="parameters">Template parameters.</param>
        public abstract void PreprocessLayer(Layer layer, int layerIndex, ref Bitmap targetBitmap, TemplateParameters parameters);
        /// <summary>
        /// Generates a number of layers.
        /// </summary>
        /// <param name="parameters">Template parameters.</param>
        /// <returns>The generated list of layers.</returns>
        public abstract List<Layer> GenerateLayers(TemplateParameters parameters);
        /// <summary>
        /// Post-processes a single layer (after rendering), if necessary.
        /// </summary>
        /// <param name="layer">The layer being post-processed.</param>
        /// <param name="layerIndex">The index of the layer being post-processed.</param>
        /// <param name="targetBitmap">The (target) parent bitmap for the layer.</param>
        /// <param name="parameters">Template parameters.</param>
        public abstract void PostprocessLayer(Layer layer, int layerIndex, ref Bitmap targetBitmap, TemplateParameters parameters);
        /// <summary>
        /// Creates a new settings dialogue.
        /// </summary>
        public abstract BaseAutoArtistDialog CreateSettingsDialog();

        /// <summary>
        /// Creates a new <see cref="AutoArtistPluginBase"/>.
        /// </summary>
        /// <param name="configuration">Current plugin configuration.</param>
        public AutoArtistPluginBase(StateEnabledPluginConfugration configuration)
            : base(configuration)
        {
        }

        /// <summary>
        /// Provides all global (template-dependent) parameters to the plugin.
        /// </summary>
        public abstract TemplateGlobalParameters TemplateGlobalParameters { get; }
    }
}
