/*
 * Holds a layer together with its index, a layer processor and a target bitmap in public, writable
 * fields.
 */
using System.Drawing;
using Dranefen.PluginsInterface.AutoArtist;
using Dranefen.PluginsInterface.AutoArtist.Internal;

namespace Dranefen.PluginsInterface.AutoArtist.Internal
{
    sealed class LayerRenderState
    {
        public Layer Layer;
        public int LayerIndex;
        public LayerProcessor Processor;
        public Bitmap TargetBitmap;
    }
}
