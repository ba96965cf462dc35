/*
 * Groups the graphics object, target bitmap, plugin, user and template parameters and an index
 * needed for one unit of drawing work into a single mutable holder.
 */
using System;
using System.Drawing;

namespace Dranefen.PluginsInterface.AutoArtist
{
    internal sealed class ArtisticWorkItem
    {
        public UserParameters UserParameters;
        public Graphics Graphics;
        public AutoArtistPluginBase Plugin;
        public TemplateParameters TemplateParameters;
        public int Index;
        public Bitmap Surface;
    }
}
