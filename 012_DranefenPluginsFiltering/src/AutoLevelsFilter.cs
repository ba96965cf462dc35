/*
 * Corrects the tone of an image through one lookup table per colour channel. PreProcess scans the
 * whole surface to build the tables, combining a linear stretch with a gamma that moves the median
 * intensity, and stores them on the parameters object. Process then only maps the pixels of its
 * rows through those tables. The same parameters instance therefore has to go to PreProcess before
 * it goes to any Process call.
 */
namespace Dranefen.Plugins.Filtering
{
    using System;
    using System.Drawing;
    using Dranefen.PluginsInterface.Filtering;

    /// <summary>
    /// Fixes the levels: each channel is stretched from its black point (its lowest level, at most
    /// <see cref="AutoLevelsParameters.Shadows"/>) to its highest level, then a gamma brings the median
    /// intensity to <see cref="AutoLevelsParameters.Midtones"/>.
    /// </summary>
    public sealed class AutoLevelsFilter : CommonFilteringPlugin
    {
        private static readonly Guid guidControl = new Guid("a1a64e6e-391a-40c8-929f-eab5daf7ed1a");

        public AutoLevelsFilter() : base(new FilterConfiguration("AutoLevels"))
        {
        }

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
            get { return new AutoLevelsParameters(102, 32); }
        }

        public override string Category
        {
            get { return "Tone"; }
        }

        public override FilterTypes Type
        {
            get { return FilterTypes.Fix; }
        }

        public override unsafe void PreProcess(Surface source, Surface target, FilterParameters parameters, ProcessArguments processArgs)
        {
            // Any other parameters type throws an InvalidCastException here.
            AutoLevelsParameters levels = (AutoLevelsParameters)parameters;
            int[] lowest = { 255, 255, 255 };
            int[] highest = { 0, 0, 0 };
            for (int y = 0; y < target.Height; y++)
            {
                for (int x = 0; x < target.Width; x++)
                {
                    byte* pixel = target.GetPixelPointerAsByte(x, y);
                    for (int c = 0; c < 3; c++)
                    {
                        lowest[c] = Math.Min(lowest[c], pixel[c]);
                        highest[c] = Math.Max(highest[c], pixel[c]);
                    }
                }
            }

            // stretch each channel (blue, green, red) between its black and white point
            byte[][] tables = new byte[3][];
            for (int c = 0; c < 3; c++)
            {
                // Shadows caps the black point: with a lowest level of 40 and Shadows 32 the black
                // point is 32, while a lowest level of 20 stays 20.
                int black = Math.Min(lowest[c], levels.Shadows);
                // A channel whose highest level doesn't lie above the black point is stretched
                // against 255 instead.
                int white = highest[c] > black ? highest[c] : 255;
                tables[c] = new byte[256];
                // With black 32 and white 232, level 132 maps to 255 * 100 / 200 = 127.5 before
                // CropToByte.
                for (int v = 0; v < 256; v++)
                    tables[c][v] = General.Memory.CropToByte(255.0 * (v - black) / (white - black));
            }

            // the gamma that takes the median intensity of the stretched image to the midtones level
            long[] intensities = new long[256];
            for (int y = 0; y < target.Height; y++)
            {
                for (int x = 0; x < target.Width; x++)
                {
                    byte* pixel = target.GetPixelPointerAsByte(x, y);
                    // The histogram is built from the stretched values, so the median below is
                    // measured after the stretch; the channels are passed in red, green, blue
                    // order.
                    intensities[(int)General.Imaging.GetPixelIntensity(tables[2][pixel[2]], tables[1][pixel[1]], tables[0][pixel[0]])]++;
                }
            }
            long half = (long)target.Width * target.Height / 2;
            int median = 0;
            // Walks the cumulative count until it first exceeds half the pixels. With 100 pixels
            // and counts 10, 30 and 20 at levels 0 to 2, the sums 10 and 40 stay within 50 and 60
            // exceeds it, so the median is 2.
            for (long count = intensities[0]; count <= half && median < 255; count += intensities[median])
                median++;
            double gamma = 1;
            // The gamma solves (median/255)^gamma = Midtones/255; a median of 64 and Midtones of
            // 128 give about 0.5. At a median of 0 or 255 a logarithm is undefined or zero, so
            // gamma stays 1.
            if (median > 0 && median < 255)
                gamma = Math.Log(levels.Midtones / 255.0) / Math.Log(median / 255.0);
            // The gamma is applied to the stretched table entries, so one lookup per byte does
            // both steps.
            for (int c = 0; c < 3; c++)
                for (int v = 0; v < 256; v++)
                    tables[c][v] = General.Memory.CropToByte(255.0 * Math.Pow(tables[c][v] / 255.0, gamma));
            levels.Tables = tables;
        }

        public override unsafe void Process(Surface source, Surface target, FilterParameters parameters, ProcessArguments processArgs, IProcessedPartDetails partData)
        {
            byte[][] tables = ((AutoLevelsParameters)parameters).Tables;
            Rectangle[] bounds = processArgs.Bounds;
            for (int i = 0; i < bounds.Length; i++)
            {
                for (int y = partData.PartTop[i]; y < partData.PartBottom[i]; y++)
                {
                    for (int x = bounds[i].Left; x < bounds[i].Right; x++)
                    {
                        byte* pixel = target.GetPixelPointerAsByte(x, y);
                        // The fourth byte of each pixel is left as it is.
                        pixel[0] = tables[0][pixel[0]];
                        pixel[1] = tables[1][pixel[1]];
                        pixel[2] = tables[2][pixel[2]];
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
            get { return "Auto levels"; }
        }

        public override string Description
        {
            get { return "Fixes the shadows and the midtones of the image"; }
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
