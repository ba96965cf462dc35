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
        private StringFormat iIvshO7JiK;

        /// <summary>
        /// Whether TruncateName ends a cut name with an ellipsis.
        /// </summary>
        private bool Etfs9hP79B = true;

        private StringFormat centeredFormat
        {
            get { return iIvshO7JiK; }
        }

        /// <summary>
        /// The tour advances only when the textures are loaded.
        /// </summary>
        private int rGGsIRuciS
        {
            get { return loadProgress; }
        }

        private Board GetClickedBoard(object sender)
        {
            return GetShowroomParent(sender);
        }

        private Board x0ands3lq(object sender)
        {
            return GetShowroomParent(sender);
        }

        internal AlbumsShowroom GetAlbumsShowroom()
        {
            return GetHost();
        }

        private void qtm10pbT5A(object sender, EventArgs e)
        {
            OnTourTick(sender, e);
        }

        // The refresh calls, joined to the Update methods they run.
        private void RefreshAlbumsList() { UpdateBoardsMenu(); }

        private void RefreshFormationMenu() { UpdateFormationMenus(); UpdateFormationButton(); }

        private void UpdateToolstrip() { UpdateSelectionMenus(); UpdatePlaybackMenu(); UpdateBoardsMenu(); UpdateFormationMenus(); }

        private void RefreshBoardButtons() { UpdateNavigationButtons(); }

        private void PositionComboBox() { UpdateThumbnailsLevelControls(); }

        private void l1p1xVto6A() { UpdateThumbnailButtons(); }

        private void gc() { UpdateStatusText(); }

        private void DH91boKjWx() { RefreshFormationMenu(); }

        private void uUQ1KwUSWV() { UpdateNavigationButtons(); }

        private void bqj1DqONsq() { UpdateThumbnailsLevelControls(); }

        private void GIr1CcHAQ9() { SyncZoomTrackBar(); }

        private void AdvanceTour() { OnTourTick(this, EventArgs.Empty); }

        private void ResetToIdleView() { Host.C6Tlt0Mlr(); }

        private bool ApplyQuickEdit(string path, QuickEditActions action) { return RunBatchEdit(path, action); }

        private void UsW1lwhKE0() { ReleaseController(); }
    }
}
