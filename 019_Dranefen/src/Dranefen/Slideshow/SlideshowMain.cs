/*
 * Declares the contract a slideshow rendering engine must fulfil, plus enums for choosing an
 * engine kind and a transition kind; no drawing logic lives here. Every drawing call receives the
 * PaintEventArgs of a paint event. Images are passed by file path, so each engine loads and holds
 * its own image resources.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Serialization;
using Dranefen.Thumbnails;

namespace Dranefen.Slideshow
{
    #region Enums

    public enum EngineType
    {
        Best,
        DirectX,
        GDI
    }

    #endregion

    #region EngineInterface

    public interface ISlideshowEngine
    {
        #region Properties
        SlideshowStage PaintSurface { get; set; }

        ThumbnailFitTypes ImageFitType { get; set; }
        short MaximalImageCaching { get; set; }

        #endregion

        #region Methods

        void InitializeEngine();

        void PrePaint(PaintEventArgs e);

        void PaintBackground(PaintEventArgs e, Brush paintBrush);
        void PaintText(PaintEventArgs e, string text,
            Font font, Color color, PointF position,
           bool shadowed, Color shadowColor, Point shadowOffset,
           float zoom, float angle);
        /// <summary>
        /// The image arrives as a path rather than a loaded Bitmap, so the engine decides how to
        /// load or keep it; alpha, zoom and angle are supplied with each call.
        /// </summary>
        void PaintImage(PaintEventArgs e, string imagePath, Point position,
            int alpha, float zoom, float angle);

        void PostPaint(PaintEventArgs e);

        void FinalizeEngine();

        void PreProcessImage(string imagePath);
        void ReprocessResources();
        void ClearResources();
        void OnFullScreenModeChanged();

        #endregion

    }

    #endregion


    public enum TransitionType
    {
        Appear,
        Fade,
        FadeAndZoom,
        FadeAndZoomRotate,
        LeftEntrance,
        RightEntrance,
        LeftDoor,
        RightDoor,
        TopEntrance,
        BottomEntrance,
        TopDoor,
        BottomDoor,
        Random
    }
}
