/*
 * Orders plugin controllers by the Name of their plugin instance, giving the same result to
 * generic and non-generic sorting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dranefen.PluginServices;

namespace PluginOrdering
{
    /// <summary>
    /// Comparer class, used to sort all plugins by their name.
    /// </summary>
    internal sealed class PluginControllerNameComparer : IComparer<BasePluginController>, IComparer
    {
        #region IComparer<BasePluginController> Members

        public int Compare(BasePluginController x, BasePluginController y)
        {
            // Result is negative, zero or positive as x's name sorts before, equal to or after
            // y's.
            return x.BaseInstance.Name.CompareTo
                (y.BaseInstance.Name);
        }

        #endregion

        #region IComparer Members

        public int Compare(object x, object y)
        {
            // Gives null for any object that is not a controller, so the Name access below then
            // throws.
            BasePluginController plX = x as BasePluginController;
            BasePluginController plY = y as BasePluginController;

            return plX.BaseInstance.Name.CompareTo
                (plY.BaseInstance.Name);
        }

        #endregion
    }
}
