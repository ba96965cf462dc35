/*
 * Carries the sensitivity the user chose, plus the dark and light cut-offs that
 * AutoBrightnessFilter.PreProcess writes and Process reads.
 */
namespace Dranefen.Plugins.Filtering
{
    using Dranefen.PluginsInterface.Filtering;

    public sealed class AutoBrightnessParameters : FilterParameters
    {
        /// <summary>
        /// Set only in the constructor; the property has no setter.
        /// </summary>
        private float sensitivity;
        private byte lastMax;
        /// <summary>
        /// Starts at 255 while lastMax starts at 0, an inverted range until PreProcess assigns real
        /// values.
        /// </summary>
        private byte lastMin = 0xff;

        public AutoBrightnessParameters(float sensitivity)
        {
            this.sensitivity = sensitivity;
        }

        public float Sensitivity
        {
            get
            {
                return this.sensitivity;
            }
        }

        internal byte MinimumLightValue
        {
            get
            {
                return this.lastMin;
            }
            set
            {
                this.lastMin = value;
            }
        }

        internal byte MaximumLightValue
        {
            get
            {
                return this.lastMax;
            }
            set
            {
                this.lastMax = value;
            }
        }
    }
}
