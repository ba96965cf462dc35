/*
 * Carries the Board an event concerns; the reference is fixed at construction and exposed
 * read-only.
 */
namespace Dranefen.Showroom
{
    using Dranefen.General;
    using System;

    public sealed class BoardEventArgs : EventArgs
    {
        private Board board;

        public BoardEventArgs(Board board)
        {
          this.board = board;
        }

        public Board Board
        {
          get
          {
            return this.board;
          }
        }
    }
}
