/*
 * A base UserControl for application panels that holds a host reference and two basket context
 * menus, raises edit, upload, file and host-changed events to subscribers, and offers overridable
 * hooks that do nothing by default. Derived panels override the hooks for key preview, basket
 * clicks, context-menu showing, host file reports, state loading and saving, reset and abort.
 * Assigning Host always raises HostChanged. Disposal runs OnDispose before the base control is
 * disposed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;


namespace Dranefen.General
{
    /// <summary>
    /// Base class (UserControl) for all application panels.
    /// </summary>
    public class BaseApplicationPanel : UserControl
    {
        #region Members and Properties

        /// <summary>
        /// Assigned only through the Host setter in this class, so each change raises HostChanged.
        /// </summary>
        private IApplicationHost host;

        private ContextMenuStrip basketImageContextMenuStrip;
        /// <summary>
        /// DefaultValue(null) tells the WinForms designer that null is the default, so a null menu
        /// is not written into designer code.
        /// </summary>
        [DefaultValue(null)]
        public ContextMenuStrip BasketImageContextMenuStrip
        {
            get { return basketImageContextMenuStrip; }
            set { basketImageContextMenuStrip = value; }
        }

        private ContextMenuStrip basketGeneralContextMenuStrip;
        [DefaultValue(null)]
        public ContextMenuStrip BasketGeneralContextMenuStrip
        {
            get { return basketGeneralContextMenuStrip; }
            set { basketGeneralContextMenuStrip = value; }
        }

        [DefaultValue(null)]
        public virtual IApplicationHost Host
        {
            get { return host; }
            set
            {
                host = value;
                // Fires on every assignment, even when the same value or null is assigned again;
                // the sender is this panel.
                OnHostChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Events

        public event EventHandler<BitmapEventArgs> EditRequest;
        /// <summary>
        /// Unlike the other raisers this one is public, so code outside the panel can raise
        /// EditRequest to its subscribers.
        /// </summary>
        public void OnEditRequest(object sender, BitmapEventArgs e)
        {
            // Skips the call when nobody has subscribed, since invoking a null delegate would
            // throw NullReferenceException.
            if (EditRequest != null)
                EditRequest(sender, e);
        }

        public event EventHandler<BitmapEventArgs> UploadRequest;
        protected void OnUploadRequest(object sender, BitmapEventArgs e)
        {
            if (UploadRequest != null)
                UploadRequest(sender, e);
        }

        public event EventHandler<FileEventArgs> FileEventOccured;
        protected void OnFileEventOccured(object sender, FileEventArgs e)
        {
            if (FileEventOccured != null)
                FileEventOccured(sender, e);
        }

        public event EventHandler HostChanged;
        protected void OnHostChanged(object sender, EventArgs e)
        {
            if (HostChanged != null)
                HostChanged(sender, e);
        }

        #endregion

        #region Event overrides/overridables

        public virtual void OnKeyDownPreview(KeyEventArgs e) { }
        public virtual void OnKeyUpPreview(KeyEventArgs e) { }

        public virtual void OnBasketImageClicked(string imagePath, MouseEventArgs e) { }
        public virtual void OnBasketImageDoubleClicked(string imagePath, MouseEventArgs e) { }

        /// <summary>
        /// The base version returns false; derived panels override it to give their own answer for
        /// the given mouse location.
        /// </summary>
        public virtual bool OnBasketImageContextShowing(object sender, Point mouseLocation)
        {
            return false;
        }

        public virtual bool OnBasketGeneralContextShowing(object sender, Point mouseLocation)
        {
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            // OnDispose runs before base.Dispose so derived cleanup sees the control still intact;
            // it is called for both disposing true and false.
            OnDispose(disposing);
            base.Dispose(disposing);
        }

        public virtual void OnDispose(bool disposing)
        {
        }

        #endregion

        #region Host events

        public virtual void OnHostReportsFileEvent(BaseApplicationPanel senderPanel, FileEventArgs e)
        {
        }

        #endregion

        #region Base methods

        public virtual void ResetPanel()
        {
        }

        public virtual void LoadPanelState()
        {
        }

        public virtual void SavePanelState()
        {
        }

        public virtual void AbortAllOperations()
        {
        }

        #endregion
    }
}
