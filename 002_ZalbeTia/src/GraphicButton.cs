using System;
using System.Drawing;

using Dranefen.General;

namespace ZalbeTia {

    /// <summary>Encapsulates nesessery resources for a graphic button</summary>
    public struct GraphicButton : IDisposable {

        #region Variables

        /// <summary>Normal state</summary>
        public Bitmap Normal;

        /// <summary>Hower state</summary>
        public Bitmap Hover;

        /// <summary>Active state (when mouse if pressed)</summary>
        public Bitmap Active;

        /// <summary>The control is disabled</summary>
        public Bitmap Disabled;

        #endregion Variables

        #region Properties

        /// <summary>Gets size of an inner image</summary>
        public Size Size {
            // Every size member reads from Normal, so Normal must be set; the other state images
            // are not checked against this size.
            get {
                return Normal.Size;
            }
        }

        /// <summary>Gets the height of an inner image</summary>
        public int Height {
            get {
                return Normal.Height;
            }
        }

        /// <summary>Gets the width of an inner image</summary>
        public int Width {
            get {
                return Normal.Width;
            }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>Disposes resources wrapped in the struct</summary>
        public void Dispose() {
            // Each field is passed to DisposeObject even when it was never assigned, so this call
            // must accept null fields.
            Memory.DisposeObject(Normal);
            Memory.DisposeObject(Hover);
            Memory.DisposeObject(Active);
            Memory.DisposeObject(Disabled);
        }

        #endregion Public Methods
    }
}
