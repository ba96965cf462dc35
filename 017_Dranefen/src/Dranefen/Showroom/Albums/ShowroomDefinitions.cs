using System;


namespace Dranefen.Showroom.Albums
{
    /// <summary>
    /// This interface can be implemented by user controls that hold a list of images.
    /// </summary>
    public interface IAlbumListHolder
    {
        /// <summary>
        /// Called when the list of images has to be cleared
        /// </summary>
        void OnClear();

        /// <summary>
        /// Called when the list of images has changed
        /// (no information is supplied about the changes, and it is preferable that the UI is not "entirely" redrawn with every call)
        /// </summary>
        void OnListChanged();

        /// <summary>
        /// Called when an image is added
        /// </summary>
        void OnImageAdded(String imagePath);

        /// <summary>
        /// Called when an image is removed
        /// </summary>
        void OnImageRemoved(String imagePath);
    }

    /// <summary>
    /// This interface can be implemented by user controls that update contents in an albums manager.
    /// </summary>
    public interface IUpdatableAlbumsList
    {
        /// <summary>
        /// Updates the contents in the manager
        /// </summary>
        void UpdateManager(AlbumsManager manager);
    }
}
