/*
 * Adds a settable Cancel flag to the item and mouse data passed to handlers.
 */
using System.Windows.Forms;

namespace Dranefen.Showroom
{
    public sealed class ContextItemEventArgs : ItemEventArgs
    {
        public bool Cancel;

        public ContextItemEventArgs(Item item, MouseEventArgs mouseEventArgs) : base(item, mouseEventArgs)
        { }
    }
}
