/*
 * Lists kinds of preview image, with zero meaning that no preview is available.
 */
namespace Dranefen.PluginsInterface.Filtering
{
    public enum PreviewImageTypes
    {
        NotAvailable = 0,
        SourcePreviewImage = 1,
        DynamicSingle = 2,
        DynamicBeforeAfter = 3,
        DynamicSquare = 4,
    }
}
