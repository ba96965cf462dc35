/*
 * Holds one scene's cameras, items and slots, each slot carrying a keyframe list. Both collections
 * get this room at construction, so SlotCollection can raise LastFrameIndex as slots arrive. The
 * removal methods walk the slots and items in place.
 */
namespace Cameras;

using Commands;
using Items;
using System;
using static Dranefen.General.Tween;
using Dranefen.Showroom;
using Bindings;

internal sealed class Room
{
    public CameraCollection Cameras = new CameraCollection();
    public SlotCollection Slots;
    public ItemCollection Items;
    /// <summary>
    /// -1 means no slot has been added yet; Clear restores it.
    /// </summary>
    public int LastFrameIndex = -1;
    public int Position;
    public bool IsBusy;
    public TweenType Tween = TweenType.Linear;
    public int TweenForce = 2;

    /// <summary>
    /// The name the frame loop reads the last frame index by.
    /// </summary>
    public int LastFrame => this.LastFrameIndex;

    public Room()
    {
        // Passing this lets the slot collection tag each slot with this room and update
        // LastFrameIndex.
        this.Slots = new SlotCollection(this);
        this.Items = new ItemCollection(this);
    }

    public void RemoveItem(Item item)
    {
        for (int i = 0; i < this.Slots.Count; i++)
        {
            ItemSelector keyFrame = this.Slots.GetSlot(i);
            for (int j = 0; j < keyFrame.items.Count; j++)
            {
                if (keyFrame.items.GetKeyAt(j).Target == item)
                {
                    keyFrame.items.RemoveKey(keyFrame.items.GetKeyAt(j));
                    // Stepping back revisits index j, which now holds the key that followed the
                    // removed one.
                    j--;
                }
            }
        }
    }

    public void Clear()
    {
        this.IsBusy = true;
        for (int i = 0; i < this.Slots.Count; i++)
        {
            this.Slots.GetSlot(i).items.Clear();
        }
        this.Slots.Clear();
        this.Position = 0;
        this.LastFrameIndex = -1;
        this.IsBusy = false;
    }

    public void ClearItems()
    {
        this.Items.Clear();
    }

    public void RemoveItemsOfType(ItemTypes t)
    {
        int index = 0;
        while (index < this.Items.Count)
        {
            // Removes every item whose Type differs from t; index-- then index++ retries the same
            // position after a removal.
            if (this.Items[index].Type != t)
            {
                Item item = this.Items[index];
                this.Items.Remove(item);
                index--;
            }
            index++;
        }
    }
}
