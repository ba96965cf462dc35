/*
 * Lists the kinds of showroom item: camera, thumbnail, board or undefined.
 */
namespace Dranefen.Showroom {
    public enum ItemTypes {
        Camera,
        Thumbnail,
        Board,
        Undefined
    }
}
