/*
 * Stretches each colour channel of an image so that its lowest level becomes 0 and its highest
 * 255. PreProcess scans the whole surface once and keeps the per-channel extremes in instance
 * fields. Process then remaps the pixels of its share of rows with those values, so PreProcess
 * must run on the same instance before any Process call.
 */
namespace Dranefen.Plugins.Filtering
{
    using System;
    using System.Drawing;
    using Dranefen.PluginsInterface.Filtering;

    /// <summary>
    /// Fixes the colours: each channel is stretched on its own from its lowest to its highest level,
    /// which removes a colour cast. Takes no parameters.
    /// </summary>
    public sealed class AutoColorFilter : CommonFilteringPlugin
    {
        private static readonly Guid guidControl = new Guid("d4acbc13-3ca1-4e2b-8ef9-1a31b0dad18a");

        /// <summary>
        /// Lowest and highest level per channel (blue, green, red), found by the pre-processing.
        /// </summary>
        private int[] lowest;
        private int[] highest;

        public AutoColorFilter() : base(new AutoColorConfiguration())
        {
        }

        /// <summary>
        /// No settings editor is offered, as the filter reads no parameters.
        /// </summary>
        public override FilterSettingsEditor CreateSettingsDialog()
        {
            return null;
        }

        public override PreviewImageTypes PreviewImageType
        {
            get { return PreviewImageTypes.DynamicSingle; }
        }

        public override FilterParameters PreviewParameters
        {
            get { return null; }
        }

        public override string Category
        {
            get { return "Color"; }
        }

        public override FilterTypes Type
        {
            get { return FilterTypes.Fix; }
        }

        /// <summary>
        /// Scans every pixel of the target, not just the selected bounds, so the extremes, and
        /// hence the stretch, come from the whole image. On an empty surface low stays 255 and high
        /// stays 0, and Process then changes no channel.
        /// </summary>
        public override unsafe void PreProcess(Surface source, Surface target, FilterParameters parameters, ProcessArguments processArgs)
        {
            int[] low = { 255, 255, 255 };
            int[] high = { 0, 0, 0 };
            for (int y = 0; y < target.Height; y++)
            {
                for (int x = 0; x < target.Width; x++)
                {
                    // Bytes 0 to 2 are blue, green and red; the fourth byte is never read or
                    // written.
                    byte* pixel = target.GetPixelPointerAsByte(x, y);
                    for (int c = 0; c < 3; c++)
                    {
                        low[c] = Math.Min(low[c], pixel[c]);
                        high[c] = Math.Max(high[c], pixel[c]);
                    }
                }
            }
            lowest = low;
            highest = high;
        }

        public override unsafe void Process(Surface source, Surface target, FilterParameters parameters, ProcessArguments processArgs, IProcessedPartDetails partData)
        {
            Rectangle[] bounds = processArgs.Bounds;
            for (int i = 0; i < bounds.Length; i++)
            {
                for (int y = partData.PartTop[i]; y < partData.PartBottom[i]; y++)
                {
                    for (int x = bounds[i].Left; x < bounds[i].Right; x++)
                    {
                        byte* pixel = target.GetPixelPointerAsByte(x, y);
                        for (int c = 0; c < 3; c++)
                        {
                            // A flat channel (one level only) is skipped, which also avoids
                            // dividing by zero. The maths is integer: with lowest 20 and highest
                            // 220, a level of 120 gives 255 * 100 / 200 = 127.
                            if (highest[c] > lowest[c])
                                pixel[c] = (byte)(255 * (pixel[c] - lowest[c]) / (highest[c] - lowest[c]));
                        }
                        // Counted per pixel so that FilterProcessor can sum the parts' counts into
                        // its progress.
                        partData.CompletedPixels += 1;
                    }
                }
            }
        }

        public override Guid GUID
        {
            get { return guidControl; }
        }

        public override string Name
        {
            get { return "Auto color"; }
        }

        public override string Description
        {
            get { return "Removes a colour cast from the image"; }
        }

        public override string Author
        {
            get { return string.Empty; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0, 0); }
        }

        public override DateTime ReleaseDate
        {
            get { return new DateTime(2015, 10, 14); }
        }

        public override string WebSite
        {
            get { return string.Empty; }
        }
    }
}
