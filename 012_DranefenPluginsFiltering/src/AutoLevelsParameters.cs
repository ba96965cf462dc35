namespace Dranefen.Plugins.Filtering
{
    using Dranefen.PluginsInterface.Filtering;

    public sealed class AutoLevelsParameters : FilterParameters
    {
        private int midtones;
        private int shadows;
        private byte[][] tables;

        /// <param name="midtones">The mean intensity (0-255) the image gets.</param>
        /// <param name="shadows">The highest level (0-255) that may become black.</param>
        public AutoLevelsParameters(int midtones, int shadows)
        {
            this.midtones = midtones;
            this.shadows = shadows;
        }

        public int Midtones
        {
            get { return this.midtones; }
        }

        public int Shadows
        {
            get { return this.shadows; }
        }

        /// <summary>
        /// The level tables (blue, green, red) found by the pre-processing.
        /// </summary>
        internal byte[][] Tables
        {
            get { return this.tables; }
            set { this.tables = value; }
        }
    }
}
