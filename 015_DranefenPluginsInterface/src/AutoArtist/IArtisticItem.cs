/*
 * Declares a disposable item that draws onto a bitmap surface using global template parameters and
 * user parameters.
 */
using System;
using System.Drawing;

namespace Dranefen.PluginsInterface.AutoArtist
{
    public interface IArtisticItem : IDisposable
    {
        /// <summary>
        /// The surface is passed by ref, so an implementation may replace the bitmap the caller
        /// holds.
        /// </summary>
        void GenerateSurface(ref Bitmap targetSurface, TemplateGlobalParameters parameters, UserParameters userParams);

    }
}
