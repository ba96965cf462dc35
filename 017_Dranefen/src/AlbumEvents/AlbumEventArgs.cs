using System;


namespace AlbumEvents
{
	/// <summary>
	/// Event data that carries an album
	/// </summary>
	internal sealed class AlbumEventArgs : System.EventArgs
	{
		/// <summary>
        /// The album of the event
		/// </summary>
        private Dranefen.Showroom.Albums.Album album;


		/// <summary>
		/// The album is stored as given, without a null check, so GetAlbum can return null.
		/// </summary>
		public AlbumEventArgs(Dranefen.Showroom.Albums.Album album)
		{
            this.album = album;
		}


        /// <summary>
        /// Returns the album of the event
        /// </summary>
		public Dranefen.Showroom.Albums.Album GetAlbum()
		{
            // Returns the same instance that was passed in, not a copy.
            return this.album;
		}
	}
}

namespace AlbumEvents
{
	/// <summary>
	/// Handles an event that carries an album.
	/// </summary>
	internal delegate void AlbumEventHandler(object sender, AlbumEventArgs e);
}
