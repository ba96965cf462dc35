/*
 * Declares what a holder of a GraphicImagesList provides: callbacks when images are added, removed
 * or cleared, its current selection, and the bitmaps for plain, selected, hover and masked
 * borders.
 */
using System.Drawing;

namespace ZalbeTia
{
    public interface IGraphicImagesListHolder
    {
        void OnAdd(GraphicImage image, bool reposition);
        void OnRemove(GraphicImage image, bool reposition);
        void OnClear();

        GraphicImagesList CurrentSelection { get; }

        Bitmap BorderMaskImage
        {
            get;
        }

        Bitmap BorderImage
        {
            get;
        }

        Bitmap SelectedBorderImage
        {
            get;
        }

        Bitmap HoverBorderImage
        {
            get;
        }
    }

}
