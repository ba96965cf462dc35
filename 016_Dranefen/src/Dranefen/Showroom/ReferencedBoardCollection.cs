/*
 * Typed list of Board objects built on CollectionBase. The ref parameters are only read and never
 * assigned, so the caller's variable is never changed. Lookups go through IndexOf, so position and
 * membership follow the list's equality test.
 */
namespace Dranefen.Showroom
{
    using System;
    using System.Collections;

    public sealed class ReferencedBoardCollection : CollectionBase
    {
        public Board this[int index]
        {
            get { return (Board) base.List[index]; }
            set { base.List[index] = value; }
        }

        public void Add(ref Board board)
        {
            base.List.Add(board);
        }

        public void Remove(ref Board board)
        {
            base.List.Remove(board);
        }

        public int GetBoardIndex(ref Board board)
        {
            return base.List.IndexOf(board);
        }

        public bool IsBoardInList(ref Board board)
        {
            return (base.List.IndexOf(board) != -1);
        }
    }
}
