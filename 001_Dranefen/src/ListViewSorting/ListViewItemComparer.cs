/*
 * Non-generic IComparer for ListView sorting that orders items by the text of one sub-item column.
 * The comparison is culture-sensitive string comparison, so numbers sort as text, with "10" before
 * "9". Descending order swaps the two operands. A column index outside SubItems throws
 * ArgumentOutOfRangeException.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ListViewSorting
{
    internal sealed class ListViewItemComparer : IComparer
    {
        public ListViewItemComparer(int column) : this(column, false)
        {
        }

        public ListViewItemComparer(int column, bool descending)
        {
            this.descending = descending;
            this.column = column;
        }

        public int Compare(object x, object y)
        {
            if (!this.descending)
            {
                return ((ListViewItem) x).SubItems[this.column].Text
                          .CompareTo(((ListViewItem) y).SubItems[this.column].Text);
            }

            return ((ListViewItem) y).SubItems[this.column].Text
                      .CompareTo(((ListViewItem) x).SubItems[this.column].Text);
        }

        private bool descending;

        private int column;
    }
}
