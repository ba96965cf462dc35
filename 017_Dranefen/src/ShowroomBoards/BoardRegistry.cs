/*
 * Records which items each board shows in two dictionaries kept in step. A board's list keeps its
 * items in the order they were added, and a reverse map finds an item's board in one lookup. Every
 * add, remove and replace changes both maps together, and a board stays only while its list holds
 * at least one item. Null boards and null items read as absent.
 */
using System.Collections;
using System.Collections.Generic;
using Dranefen.Showroom;

namespace ShowroomBoards
{
    /// <summary>
    /// Keeps which items (a folder path, an album or a search source) each board of the showroom displays.
    /// </summary>
    internal sealed class BoardRegistry : IEnumerable<KeyValuePair<Board, List<object>>>
    {
        /// <summary>
        /// For each board, its items in adding order; GetItem returns index 0 of this list.
        /// </summary>
        private Dictionary<Board, List<object>> itemsByBoard = new Dictionary<Board, List<object>>();
        /// <summary>
        /// Reverse of itemsByBoard, mapping each item to one board.
        /// </summary>
        private Dictionary<object, Board> boardsByItem = new Dictionary<object, Board>();

        public void AddItem(Board board, object item)
        {
            List<object> items;
            if (!this.itemsByBoard.TryGetValue(board, out items))
            {
                items = new List<object>();
                this.itemsByBoard.Add(board, items);
            }
            items.Add(item);
            // The indexer overwrites any board the item was already mapped to, so the reverse map
            // keeps only the latest board.
            this.boardsByItem[item] = board;
        }

        public bool ContainsItem(object item)
        {
            return item != null && this.boardsByItem.ContainsKey(item);
        }

        public bool ContainsBoard(Board board)
        {
            return board != null && this.itemsByBoard.ContainsKey(board);
        }

        /// <summary>
        /// Gets the board that displays the item, or null.
        /// </summary>
        public Board GetBoard(object item)
        {
            Board board;
            if (item != null && this.boardsByItem.TryGetValue(item, out board))
                return board;
            return null;
        }

        /// <summary>
        /// Gets the first item the board displays, or null.
        /// </summary>
        public object GetItem(Board board)
        {
            List<object> items;
            if (board != null && this.itemsByBoard.TryGetValue(board, out items) && items.Count > 0)
                return items[0];
            return null;
        }

        public List<object> GetItems(Board board)
        {
            List<object> items;
            if (board != null && this.itemsByBoard.TryGetValue(board, out items))
                return items;
            // This fresh list is not stored, so adding to it changes nothing here; a found list is
            // the stored one, and edits to it reach the registry.
            return new List<object>();
        }

        public void RemoveItem(object item)
        {
            Board board = this.GetBoard(item);
            if (board == null)
                return;

            this.boardsByItem.Remove(item);
            List<object> items = this.itemsByBoard[board];
            items.Remove(item);
            // Dropping the emptied board keeps ContainsBoard and enumeration limited to boards
            // that still show an item.
            if (items.Count == 0)
                this.itemsByBoard.Remove(board);
        }

        public void RemoveBoard(Board board)
        {
            List<object> items;
            if (board == null || !this.itemsByBoard.TryGetValue(board, out items))
                return;

            foreach (object item in items)
                this.boardsByItem.Remove(item);
            this.itemsByBoard.Remove(board);
        }

        /// <summary>
        /// Puts a new item in the place of an old one (a renamed folder), on the same board.
        /// </summary>
        public void ReplaceItem(object oldItem, object newItem)
        {
            Board board = this.GetBoard(oldItem);
            if (board == null)
                return;

            List<object> items = this.itemsByBoard[board];
            // Writing at the old index keeps the new item in the old item's place in the list.
            items[items.IndexOf(oldItem)] = newItem;
            // Removing before the assignment matters: when newItem equals oldItem, the reverse
            // order would delete the mapping just written.
            this.boardsByItem.Remove(oldItem);
            this.boardsByItem[newItem] = board;
        }

        public void ClearAll()
        {
            this.itemsByBoard.Clear();
            this.boardsByItem.Clear();
        }

        public IEnumerator<KeyValuePair<Board, List<object>>> GetEnumerator()
        {
            return this.itemsByBoard.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
