/*
 * Event data that carries the mouse position of a context request, plus a writable Cancel field
 * that is false by default and that handlers may set.
 */
using System;
using System.Drawing;

namespace ZalbeTia
{
    public class ContextEventArgs : EventArgs
    {
        private Point m_MouseLocation;
        public bool Cancel;

        
        public ContextEventArgs(Point mouseLocation)
        {
            this.m_MouseLocation = mouseLocation;
        }

        public Point MouseLocation
        {
            get
            {
                return this.m_MouseLocation;
            }
        }
    }
}
