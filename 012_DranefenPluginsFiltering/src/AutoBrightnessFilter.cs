/*
 * Stretches image brightness automatically. A histogram pass finds a dark and a light cut-off
 * level, then every pixel is rescaled so that range fills 0 to 255. PreProcess builds a 256-bin
 * intensity histogram of the whole target surface and writes the cut-offs onto the
 * AutoBrightnessParameters object. Process reads them back from that object, so PreProcess must
 * run first with the same parameters instance. Process then rewrites the target in place over the
 * given bounds, and the remaining members return fixed plugin metadata.
 */
namespace Dranefen.Plugins.Filtering
{
    using System;
    using System.Drawing;
    using Dranefen.PluginsInterface.Filtering;

    public sealed class AutoBrightnessFilter : CommonFilteringPlugin
    {
        private static readonly Guid guidControl;
        private static readonly string nameControl;
        private static readonly string descriptionControl;
        private static readonly Version versionControl;
        private static readonly string categoryControl;
        private static readonly string authorControl;
        private readonly DateTime releaseDateControl = new DateTime(0x7dF, 10, 14);
        private readonly string webSiteControl = Strings.Get("");

        public AutoBrightnessFilter() : base(new AutoBrightnessConfiguration())
        {
        }

        /// <summary>
        /// Runs once for the type, so every instance shares the identity and metadata values that
        /// the properties below return.
        /// </summary>
        static AutoBrightnessFilter()
        {
            guidControl = new Guid(Strings.Get("YwBhADMANgBkADgAMgBkAC0AOAAxADUAMQAtADQAMwBhADUALQBiAGMAZQA2AC0AZgA2ADMAMAA1ADUANAAzAGQAMgA1ADAA"));
            nameControl = Strings.Get("QQB1AHQAbwAgAGIAcgBpAGcAaAB0AG4AZQBzAHMA");
            descriptionControl = Strings.Get("QQB1AHQAbwAgAGYAaQB4ACAAaQBtAGEAZwBlACAAYgByAGkAZwBoAHQAbgBlAHMAcwA=");
            versionControl = new Version(1, 0, 0, 0);
            categoryControl = Strings.Get("RwBlAG4AZQByAGEAbAA=");
            authorControl = Strings.Get("");
        }

        public override FilterSettingsEditor CreateSettingsDialog()
        {
            return new Dranefen.Plugins.Filtering.AutoBrightnessSettings();
        }

        public override PreviewImageTypes PreviewImageType
        {
            get
            {
                return PreviewImageTypes.DynamicSingle;
            }
        }

        public override FilterParameters PreviewParameters
        {
            get
            {
                // The preview uses a fixed sensitivity of 0.025 rather than the dialog's value.
                // With it the threshold is zero for any surface under 10,240 pixels, because 0.025
                // times at most 39 truncates to 0.
                return new AutoBrightnessParameters(0.025f);
            }
        }

        public override string Category
        {
            get
            {
                return categoryControl;
            }
        }

        public override Dranefen.PluginsInterface.Filtering.FilterTypes Type
        {
            get
            {
                return FilterTypes.Fix;
            }
        }

        public override unsafe void PreProcess(PluginsInterface.Filtering.Surface source, PluginsInterface.Filtering.Surface target, FilterParameters parameters, PluginsInterface.Filtering.ProcessArguments processArgs)
        {
            int x;
            int y;
            AutoBrightnessParameters brightnessParameters = (AutoBrightnessParameters) parameters;
            byte minimumLight = 0xff;
            byte maximumLight = 0;
            byte intensityValue = 0;
            long[] histogram = new long[0x100];
            long pixelCount = target.Size.Width * target.Size.Height;
            // The threshold is the sensitivity times the average bin height, and that average uses
            // integer division. For a 640x480 target, 307200/256 = 1200, and a sensitivity of
            // 0.2575 gives 309 pixels that a bin must exceed.
            long threshold = (long) (brightnessParameters.Sensitivity * (pixelCount / 0x100L));
            // The histogram covers every pixel of the target, not only the bounds that Process
            // later changes.
            for (x = 0; x < target.Size.Width; x++)
            {
                for (y = 0; y < target.Size.Height; y++)
                {
                    byte* pixelPointerAsByte = target.GetPixelPointerAsByte(x, y);
                    intensityValue = (byte) General.Imaging.GetPixelIntensity(pixelPointerAsByte);
                    histogram[intensityValue]++;
                }
            }
            minimumLight = 0xff;
            // Scanning down and overwriting on each hit leaves the lowest bin in 0..127 that is
            // above the threshold. If no bin qualifies, the value stays 255.
            for (x = 0x7f; x >= 0; x--)
            {
                if (histogram[x] > threshold)
                {
                    minimumLight = (byte) x;
                }
            }
            maximumLight = 0;
            // Scanning up leaves the highest qualifying bin in 128..255, or 0 if no bin qualifies.
            for (x = 0x80; x <= 0xff; x++)
            {
                if (histogram[x] > threshold)
                {
                    maximumLight = (byte) x;
                }
            }
            // The clamps keep the minimum at most 127 and the maximum at least 128, so the divisor
            // in Process is at least 1. An empty dark half gives 127 and an empty light half gives
            // 128.
            brightnessParameters.MinimumLightValue = Math.Min(minimumLight, (byte) 0x7f);
            brightnessParameters.MaximumLightValue = Math.Max(maximumLight, (byte) 0x80);
        }

        /// <summary>
        /// Nothing is left to finish once Process has rewritten the pixels.
        /// </summary>
        public override unsafe void PostProcess(PluginsInterface.Filtering.Surface source, PluginsInterface.Filtering.Surface target, FilterParameters parameters, PluginsInterface.Filtering.ProcessArguments processArgs)
        {
        }

        public override unsafe void Process(PluginsInterface.Filtering.Surface source, PluginsInterface.Filtering.Surface target, FilterParameters parameters, PluginsInterface.Filtering.ProcessArguments processArgs, PluginsInterface.Filtering.IProcessedPartDetails partData)
        {
            AutoBrightnessParameters brightnessParameters = (AutoBrightnessParameters) parameters;
            Rectangle[] bounds = processArgs.Bounds;
            // Each bounds rectangle supplies its columns, and its rows come from the matching
            // PartTop and PartBottom entries. Those arrays must therefore be at least as long as
            // Bounds.
            for (int i = 0; i < processArgs.Bounds.Length; i++)
            {
                int left;
                for (left = bounds[i].Left; left < processArgs.Bounds[i].Right; left++)
                {
                    for (int j = partData.PartTop[i]; j < partData.PartBottom[i]; j++)
                    {
                        byte* pixelPointerAsByte = target.GetPixelPointerAsByte(left, j);
                        int intensity = (int) General.Imaging.GetPixelIntensity(pixelPointerAsByte);
                        // Maps intensity from [Min, Max] linearly onto [0, 255] and truncates
                        // toward zero. With Min 20, Max 200 and intensity 100: 255*80 = 20400, and
                        // 20400/180 = 113. Intensities below Min produce negative values.
                        float stretched = 0xff * (intensity - brightnessParameters.MinimumLightValue);
                        int stretchedIntensity = (int) (stretched / (brightnessParameters.MaximumLightValue - brightnessParameters.MinimumLightValue));
                        // A black pixel is zeroed directly, which also avoids dividing by a zero
                        // intensity below.
                        if (intensity == 0)
                        {
                            pixelPointerAsByte[2] = pixelPointerAsByte[1] = 0;
                            pixelPointerAsByte[0] = 0;
                        }
                        else
                        {
                            // Each channel is scaled by stretchedIntensity/intensity, which keeps
                            // the channel ratios. In the example above a channel of 150 becomes
                            // 150*113/100 = 169, and CropToByte is applied before storing.
                            pixelPointerAsByte[2] = General.Memory.CropToByte((pixelPointerAsByte[2] * stretchedIntensity) / intensity);
                            pixelPointerAsByte[1] = General.Memory.CropToByte((pixelPointerAsByte[1] * stretchedIntensity) / intensity);
                            pixelPointerAsByte[0] = General.Memory.CropToByte((pixelPointerAsByte[0] * stretchedIntensity) / intensity);
                        }
                        // Counted once per finished pixel on partData.
                        partData.CompletedPixels += 1;
                    }
                }
            }
        }

        public override Guid GUID
        {
            get
            {
                return guidControl;
            }
        }

        public override string Author
        {
            get
            {
                return authorControl;
            }
        }

        public override string Name
        {
            get
            {
                return nameControl;
            }
        }

        public override string Description
        {
            get
            {
                return descriptionControl;
            }
        }

        public override Version Version
        {
            get
            {
                return versionControl;
            }
        }

        public override DateTime ReleaseDate
        {
            get
            {
                return this.releaseDateControl;
            }
        }

        public override string WebSite
        {
            get
            {
                return this.webSiteControl;
            }
        }
    }
}
