/*
 * Classifies filters as fix, adjustment or effect, with zero left as not defined.
 */
namespace Dranefen.PluginsInterface.Filtering
{
    public enum FilterTypes
    {
        NotDefined = 0,
        Fix = 1,
        Adjustment = 2,
        Effect = 3

    }
}
