using System.Drawing;
using Dranefen.PluginsInterface.AutoArtist;
using vhO0BAGMgA2QCIrJZ4;

namespace Dranefen.PluginsInterface.AutoArtist.Internal
{
    sealed class LayerRenderState
    {
        public Layer Layer;
        public int LayerIndex;
        /// <summary>
        /// The field's type is used as it stands; nothing shown here reads it.
        /// </summary>
        public rc1DCU7jJgfibJ3xOm Processor;
        public Bitmap TargetBitmap;
    }
}
