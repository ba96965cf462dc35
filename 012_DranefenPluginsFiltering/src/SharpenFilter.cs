namespace Dranefen.Plugins.Filtering
{
    using System;
    using System.Drawing;
    using Dranefen.PluginsInterface.Filtering;

    /// <summary>
    /// Sharpens the image: each channel moves away from the mean of the area around the pixel
    /// (radius <see cref="SharpenParameters.StrangeLevel"/>) by the difference times
    /// <see cref="SharpenParameters.EffectFactor"/> / 5.
    /// </summary>
    public sealed class SharpenFilter : CommonFilteringPlugin
    {
        private static readonly Guid guidControl = new Guid("31c22231-98a7-4539-81fa-383dbe278f8c");

        public SharpenFilter() : base(new FilterConfiguration("Sharpen"))
        {
        }

        public override FilterSettingsEditor CreateSettingsDialog()
        {
            return new SharpenSettings();
        }

        public override PreviewImageTypes PreviewImageType
        {
            get { return PreviewImageTypes.DynamicSingle; }
        }

        public override FilterParameters PreviewParameters
        {
            get { return new SharpenParameters(1, 5); }
        }

        public override string Category
        {
            get { return "Sharpness"; }
        }

        public override FilterTypes Type
        {
            get { return FilterTypes.Adjustment; }
        }

        public override unsafe void Process(Surface source, Surface target, FilterParameters parameters, ProcessArguments processArgs, IProcessedPartDetails partData)
        {
            SharpenParameters sharpen = (SharpenParameters)parameters;
            int radius = sharpen.StrangeLevel;
            Rectangle[] bounds = processArgs.Bounds;
            int[] sums = new int[3];
            for (int i = 0; i < bounds.Length; i++)
            {
                for (int y = partData.PartTop[i]; y < partData.PartBottom[i]; y++)
                {
                    for (int x = bounds[i].Left; x < bounds[i].Right; x++)
                    {
                        int count = 0;
                        sums[0] = sums[1] = sums[2] = 0;
                        int top = Math.Max(0, y - radius), bottom = Math.Min(source.Height - 1, y + radius);
                        int left = Math.Max(0, x - radius), right = Math.Min(source.Width - 1, x + radius);
                        for (int sy = top; sy <= bottom; sy++)
                        {
                            for (int sx = left; sx <= right; sx++)
                            {
                                byte* around = source.GetPixelPointerAsByte(sx, sy);
                                sums[0] += around[0];
                                sums[1] += around[1];
                                sums[2] += around[2];
                                count++;
                            }
                        }
                        byte* original = source.GetPixelPointerAsByte(x, y);
                        byte* pixel = target.GetPixelPointerAsByte(x, y);
                        for (int c = 0; c < 3; c++)
                            pixel[c] = General.Memory.CropToByte(original[c] + (original[c] * count - sums[c]) * sharpen.EffectFactor / (5 * count));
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
            get { return "Sharpen"; }
        }

        public override string Description
        {
            get { return "Sharpens the details of the image"; }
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
