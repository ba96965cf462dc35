/*
 * Declares a store of Direct3D textures keyed by integer, each held with an aspect-ratio size,
 * with load, unload, remove and lookup calls.
 */
namespace Dranefen.Showroom {
    using System.Drawing;
    using SlimDX.Direct3D9;

    public interface ITextureManager {
        void UpdateTextureCount(int key);
        void LoadTexture(int key, Texture texture, SizeF aspectRatio);
        void UnloadTexture(int key);
        void RemoveTexture(int key);
        bool ContainsKey(int key);
        Texture GetTexture(int key);
        SizeF GetAspectRatio(int key);
    }
}
