namespace Dranefen.Plugins.Filtering
{
    using System;
    using System.Drawing;
    using Dranefen.PluginsInterface.Filtering;

    /// <summary>
    /// Swirls the image around <see cref="SwirlParameters.Center"/>: a pixel at distance r is taken
    /// from the source turned by EffectFactor * (1 - r / R) radians, R being the distance from the
    /// center to the farthest corner; clockwise unless <see cref="SwirlParameters.Reveresed"/>.
    /// Pixels taken from outside the image get <see cref="SwirlParameters.FillColor"/>.
    /// </summary>
    public sealed class SwirlFilter : CommonFilteringPlugin
    {
        private static readonly Guid guidControl = new Guid("0803cc76-78fa-4b25-a54d-a73d783b0623");

        public SwirlFilter() : base(new FilterConfiguration("Swirl"))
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
            // This is the preview setting: 2 radians, clockwise, black fill, centered at (32,32).
            get { return new SwirlParameters(2f, false, Color.Black, new Point(32, 32)); }
        }

        public override string Category
        {
            get { return "Distort"; }
        }

        public override FilterTypes Type
        {
            get { return FilterTypes.Effect; }
        }

        public override unsafe void Process(Surface source, Surface target, FilterParameters parameters, ProcessArguments processArgs, IProcessedPartDetails partData)
        {
            SwirlParameters swirl = (SwirlParameters)parameters;
            Point center = swirl.Center;
            // The farthest corner is at the larger horizontal and the larger vertical distance
            // from the center. For example, a 100x80 image with center (30,20) gives farX 70, farY
            // 60 and reach about 92.2.
            double farX = Math.Max(center.X, source.Width - center.X);
            double farY = Math.Max(center.Y, source.Height - center.Y);
            double reach = Math.Sqrt(farX * farX + farY * farY);
            // A negative direction turns the swirl counter-clockwise; the sign only flips the
            // angle, not its size.
            double direction = swirl.Reveresed ? -1 : 1;
            int fill = swirl.FillColor.ToArgb();
            Rectangle[] bounds = processArgs.Bounds;
            for (int i = 0; i < bounds.Length; i++)
            {
                // Rows come from the part limits in partData, while columns span the whole bounds
                // rectangle of the same index.
                for (int y = partData.PartTop[i]; y < partData.PartBottom[i]; y++)
                {
                    for (int x = bounds[i].Left; x < bounds[i].Right; x++)
                    {
                        double dx = x - center.X, dy = y - center.Y;
                        double r = Math.Sqrt(dx * dx + dy * dy);
                        // the target pixel shows the source pixel turned back by the swirl angle
                        double angle = -direction * swirl.EffectFactor * (1 - r / reach);
                        double cos = Math.Cos(angle), sin = Math.Sin(angle);
                        // Rounding to the nearest source pixel gives nearest-neighbour sampling
                        // with no interpolation.
                        int sx = (int)Math.Round(center.X + dx * cos - dy * sin);
                        int sy = (int)Math.Round(center.Y + dx * sin + dy * cos);
                        // A rotated point can land outside the source, mostly near the edges and
                        // corners, and those targets get the fill color.
                        if (sx >= 0 && sy >= 0 && sx < source.Width && sy < source.Height)
                            *target.GetPixelPointerAsInt(x, y) = *source.GetPixelPointerAsInt(sx, sy);
                        else
                            *target.GetPixelPointerAsInt(x, y) = fill;
                        // This counts every written pixel, including filled ones, so progress
                        // reaches the full part size.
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
            get { return "Swirl"; }
        }

        public override string Description
        {
            get { return "Swirls the image around a center"; }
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
