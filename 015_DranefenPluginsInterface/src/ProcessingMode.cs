/*
 * An internal two-value mode in which Primary, as the first member, is zero and so is the default
 * value.
 */
namespace Dranefen.PluginsInterface
{
    internal enum ProcessingMode
    {
        Primary,
        Secondary
    }
}
