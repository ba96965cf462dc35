/*
 * Event data naming a board by identifier; handlers can set Remove, which starts false, to return
 * a yes/no answer to the code that raised the event.
 */
namespace Dranefen.Showroom
{
    using System;

    public sealed class BoardStateEventArgs : EventArgs
    {
        private string identifier;
        /// <summary>
        /// Defaults to false, so it only becomes true if some handler sets it.
        /// </summary>
        private bool remove;

        public BoardStateEventArgs(string identifier)
        {
            this.identifier = identifier;
        }

        public string Identifier
        {
            get
            {
                return this.identifier;
            }
        }

        public bool Remove
        {
            get
            {
                return this.remove;
            }
            set
            {
                this.remove = value;
            }
        }
    }
}
