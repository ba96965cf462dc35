namespace Dranefen.Plugins.Filtering
{
    using Dranefen.PluginsInterface.Filtering;

    /// <summary>
    /// Parameters of the <see cref="SharpenFilter"/>.
    /// </summary>
    public sealed class SharpenParameters : FilterParameters
    {
        private int strangeLevel;
        private int effectFactor;

        /// <param name="strangeLevel">Radius (in pixels) of the area each pixel is compared with.</param>
        /// <param name="effectFactor">Strength of the sharpening.</param>
        public SharpenParameters(int strangeLevel, int effectFactor)
        {
            this.strangeLevel = strangeLevel;
            this.effectFactor = effectFactor;
        }

        public int StrangeLevel
        {
            get { return this.strangeLevel; }
        }

        public int EffectFactor
        {
            get { return this.effectFactor; }
        }
    }
}
