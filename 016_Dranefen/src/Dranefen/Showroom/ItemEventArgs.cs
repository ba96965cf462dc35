/*
 * Pairs an item with the mouse event that concerns it, both stored exactly as given and exposed
 * read-only.
 */
namespace Dranefen.Showroom
{
    using System.Windows.Forms;

    public class ItemEventArgs
    {
        private Item item;
        private MouseEventArgs mouseEventArgs;

        public ItemEventArgs(Item item, MouseEventArgs mouseEventArgs)
        {
            this.item = item;
            this.mouseEventArgs = mouseEventArgs;
        }

        public Item Item
        {
            get { return this.item; }
        }

        public MouseEventArgs MouseEventArgs
        {
            get { return this.mouseEventArgs; }
        }
    }
}
