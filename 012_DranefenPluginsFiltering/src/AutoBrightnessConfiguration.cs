/*
 * A FilterConfiguration that adds only its fixed name, an encoded string read through Strings.Get.
 */
namespace Dranefen.Plugins.Filtering
{
    using Dranefen.PluginsInterface.Filtering;

    public sealed class AutoBrightnessConfiguration : FilterConfiguration
    {
        public AutoBrightnessConfiguration() : base(Strings.Get("QQB1AHQAbwBCAHIAaQBnAGgAdABuAGUAcwBzAA=="))
        {
        }
    }
}
