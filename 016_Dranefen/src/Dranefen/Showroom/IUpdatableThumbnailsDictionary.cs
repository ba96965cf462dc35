/*
 * Declares adding, removing and clearing thumbnails in an updatable collection.
 */
namespace Dranefen.Showroom {
    public interface IUpdatableThumbnailsDictionary {
        void Add(Thumbnail thumbnail);
        void Remove(Thumbnail thumbnail);
        void Clear(Thumbnail thumbnail);
    }
}
