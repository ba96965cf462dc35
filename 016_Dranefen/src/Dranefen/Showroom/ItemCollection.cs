/*
 * Typed list of Item objects that can be tied to a Room through the internal constructor. Add
 * stamps each item with its list position. Remove first tells the room, when there is one, and
 * then drops the item from the list.
 */
namespace Dranefen.Showroom
{
    using System;
    using Cameras;

    public sealed class ItemCollection : System.Collections.CollectionBase
    {
        private Room room;

        public ItemCollection()
        {
        }

        internal ItemCollection(Room scene)
        {
            this.room = scene;
        }

        public Item this[int index]
        {
            get
            {
                return ((Item)(base.List[index]));
            }
            set
            {
                base.List[index] = value;
            }
        }

        public int Add(Item item)
        {
            int num = base.List.Add(item);
            // Only Add writes ItemIndex; Remove and the indexer setter leave the ItemIndex of
            // other items unchanged.
            item.ItemIndex = num;
            return num;
        }

        public void Remove(Item item)
        {
            // room is null for collections made with the public parameterless constructor.
            if (this.room != null)
            {
                this.room.RemoveItem(item);
            }
            base.List.Remove(item);
        }

        public int GetItemIndex(Item item)
        {
            return base.List.IndexOf(item);
        }

        public bool IsItemInList(Item item)
        {
            return (base.List.IndexOf(item) != -1);
        }
    }
}
