/*
 * Removes each key whose target is the given item from the keyframe list, with the scene flagged
 * busy for the duration of the edit.
 */
namespace Bindings {
    using System.Windows.Forms;
    using SlimDX;
    using SlimDX.Direct3D9;
    using Dranefen.Showroom;

    internal sealed class ItemSelector {
        public Cameras.Room Scene;
        public int frameIndex;
        public Animation.KeyframeList items;

        public ItemSelector() {
            this.items = new Animation.KeyframeList(this);
        }

        public ItemSelector(int frame) : this() {
            this.frameIndex = frame;
        }

        public void UpdateSelection(Item item) {
            this.Scene.IsBusy = true;
            for (int i = 0; i < this.items.Count; i++) {
                if (this.items.GetKeyAt(i).Target == item) {
                    this.items.RemoveKey(this.items.GetKeyAt(i));
                    // Rechecks the same index after a removal, so a key that moves into the freed
                    // slot is not skipped.
                    i--;
                }
            }
            this.Scene.IsBusy = false;
        }
    }
}
