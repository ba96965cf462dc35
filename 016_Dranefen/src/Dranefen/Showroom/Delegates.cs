namespace Dranefen.Showroom
{
    /// <summary>
    /// Mouse events of the showroom, with the item under the cursor.
    /// </summary>
    public delegate void ItemEventHandler(object sender, ItemEventArgs e);

    /// <summary>
    /// Board events raised by the showroom (focus, added, removed, counts and levels).
    /// </summary>
    public delegate void BoardEventEventHandler(object sender, BoardEventArgs e);

    /// <summary>
    /// Board clicks raised by the input showroom.
    /// </summary>
    public delegate void BoardEventHandler(object sender, BoardEventArgs e);

    /// <summary>
    /// Raised before a context menu shows; a handler may cancel it.
    /// </summary>
    public delegate void ContextMenuShow(ShowroomBase sender, ContextItemEventArgs e);

    public delegate void ThumbnailEventHandler(object sender, ThumbnailEventArgs e);

    public delegate void ThumbnailsDropEventHandler(object sender, ThumbnailsDropEventArgs e);

    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

    public delegate void BoardStateEventHandler(object sender, BoardStateEventArgs e);
}
