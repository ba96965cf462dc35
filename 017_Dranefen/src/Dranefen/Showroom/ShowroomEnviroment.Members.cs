namespace Dranefen.Showroom
{
    using System;
    using System.Drawing;
    using App.Showroom;

    /// <summary>
    /// The names the environment's code uses for its own members, joined to them, and the state fields it
    /// reads (loading progress, tour indicator, thumbnail resizing).
    /// </summary>
    public partial class ShowroomEnviroment
    {
        /// <summary>
        /// Thumbnails' textures loaded, in percent (100: none loading).
        /// </summary>
        private int loadProgress = 100;

        /// <summary>
        /// Boards loaded, in percent (100: none loading).
        /// </summary>
        private int boardProgress = 100;

        private bool tourIndicatorVisible = true;

        private bool thumbnailResizeSuspended;

        /// <summary>
        /// A thumbnail's depth for its side.
        /// </summary>
        private float depthRatio = 0.5f;

        /// <summary>
        /// Centres the texts drawn over the showroom (InitializeFormats).
        /// </summary>
        private StringFormat centeredTextFormat;

        /// <summary>
        /// Whether TruncateName ends a cut name with an ellipsis.
        /// </summary>
        private bool appendEllipsis = true;

        private StringFormat centeredFormat
        {
            get { return centeredTextFormat; }
        }

        /// <summary>
        /// The tour advances only when the textures are loaded.
        /// </summary>
        private int texturesLoadProgress
        {
            get { return loadProgress; }
        }

        private Board GetClickedBoard(object sender)
        {
            return GetShowroomParent(sender);
        }

        private Board GetSenderBoard(object sender)
        {
            return GetShowroomParent(sender);
        }

        internal AlbumsShowroom GetAlbumsShowroom()
        {
            return GetHost();
        }

        private void OnTourTimerTick(object sender, EventArgs e)
        {
            OnTourTick(sender, e);
        }

        // The refresh calls, joined to the Update methods they run.
        private void RefreshAlbumsList() { UpdateBoardsMenu(); }

        private void RefreshFormationMenu() { UpdateFormationMenus(); UpdateFormationButton(); }

        private void UpdateToolstrip() { UpdateSelectionMenus(); UpdatePlaybackMenu(); UpdateBoardsMenu(); UpdateFormationMenus(); }

        private void RefreshBoardButtons() { UpdateNavigationButtons(); }

        private void PositionComboBox() { UpdateThumbnailsLevelControls(); }

        private void RefreshThumbnailButtons() { UpdateThumbnailButtons(); }

        private void RefreshStatusText() { UpdateStatusText(); }

        private void RefreshFormationControls() { RefreshFormationMenu(); }

        private void RefreshNavigationButtons() { UpdateNavigationButtons(); }

        private void RefreshThumbnailsLevelControls() { UpdateThumbnailsLevelControls(); }

        private void RefreshZoomTrackBar() { SyncZoomTrackBar(); }

        private void AdvanceTour() { OnTourTick(this, EventArgs.Empty); }

        private void ResetToIdleView() { Host.ResetCamera(); }

        private bool ApplyQuickEdit(string path, QuickEditActions action) { return RunBatchEdit(path, action); }

        private void CleanUp() { ReleaseController(); }
    }
}
