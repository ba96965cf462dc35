using System.Runtime.CompilerServices;

using System.Collections.Generic;

using Dranefen.Cultures;
using System.Management;

namespace Dranefen.General
{
    /// <summary>
    /// Summary description for Arrays.
    /// </summary>
    public static class Arrays
    {
        static Arrays()
        {
        }
        /// <summary>
        /// Returns the index in the list of the largest element, according to the comparer.
        /// </summary>
        /// <typeparam name="T">The element type of the list.</typeparam>
        /// <param name="list">The list.</param>
        /// <param name="comparer">Comparer of elements in the list.</param>
        /// <returns>The index of the largest element.</returns>
        public static int MaxIndex<T>([System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
            "CA1006:DoNotNestGenericTypesInMemberSignatures")]System.Collections.Generic.IList<T> list,
            IComparer<T> comparer)
        {
            T max = list[0];
            int maxIndex = 0;
            for (int i = 1; i < list.Count; i++)
            {
                if (comparer.Compare(list[i], max) > 0)
                {
                    max = list[i];
                    maxIndex = i;
                }
            }
            return maxIndex;
        }

        /// <summary>
        /// Returns the index in the array of the largest element. For integer arrays.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <returns>The index of the largest element.</returns>
        public static int MaxIndex(int[] list)
        {
            int max = list[0];
            int maxIndex = 0;
            for (int i = 1; i < list.Length; i++)
            {
                if (list[i] > max)
                {
                    max = list[i];
                    maxIndex = i;
                }
            }
            return maxIndex;
        }
    }
}
