/*
 * Orders provider instances by their plugins' Cost, so sorting with it puts lower costs first.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Dranefen.PluginsInterface.Searching;

namespace Dranefen.PluginsInterface.Searching.Internal
{
    sealed class ProviderCostComparer : IComparer<ProviderInstance>
    {
        public int Compare(ProviderInstance x, ProviderInstance y)
        {
            // Equal costs compare as zero, leaving their relative order unspecified.
            return (x.Plugin.Cost).CompareTo(y.Plugin.Cost);
        }
    }
}
