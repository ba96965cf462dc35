namespace AlbumEditor
{
    /// <summary>
    /// Handles a change of the album that the album editor shows.
    /// </summary>
    internal delegate void AlbumChangedHandler(object sender, AlbumEvents.AlbumEventArgs e);
}
