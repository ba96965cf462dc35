/*
 * Lists the selection modes, from single, range and multiple to none.
 */
namespace Dranefen.Showroom {
    using System;
    using System.Windows.Forms;

    public enum SelectionType {
        Single,
        Range,
        Multiple,
        MultipleRange,
        None
    }
}
