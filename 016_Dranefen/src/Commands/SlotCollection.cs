/*
 * Keeps a room's slots in insertion order and tracks one of them as current, by both reference and
 * short index. Adding through InsertSorted or its alias w ties the slot to the parent room. It
 * also raises the room's LastFrameIndex to the highest frame seen.
 */
namespace Commands;

using Cameras;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using Bindings;

[DefaultMember("Item")]
internal sealed class SlotCollection : CollectionBase
{
    private Room parent;
    private ItemSelector current;
    /// <summary>
    /// Stays -1 until TrySetCurrent finds a slot; SetCurrent and SetIndex each change one field
    /// without the other.
    /// </summary>
    private short currentIndex = -1;

    public SlotCollection(Room parent)
    {
        this.parent = parent;
    }

    [SpecialName]
    public ItemSelector GetSlot(int index)
    {
        return (ItemSelector) base.List[index];
    }

    [SpecialName]
    public void SetSlot(int index, ItemSelector value)
    {
        base.List[index] = value;
    }

    [SpecialName]
    public ItemSelector GetCurrent()
    {
        return this.current;
    }

    [SpecialName]
    public void SetCurrent(ItemSelector value)
    {
        this.current = value;
    }

    [SpecialName]
    public short GetIndex()
    {
        return this.currentIndex;
    }

    [SpecialName]
    public void SetIndex(short value)
    {
        this.currentIndex = value;
    }

    [SpecialName]
    public Room GetParent()
    {
        return this.parent;
    }

    public void InsertSorted(ItemSelector value)
    {
        value.Scene = this.GetParent();
        // Appends without reordering, and LastFrameIndex only grows: frames 0, 5, 3 leave it at 5.
        if (value.frameIndex > this.GetParent().LastFrameIndex)
        {
            this.GetParent().LastFrameIndex = value.frameIndex;
        }
        base.List.Add(value);
    }

    /// <summary>
    /// The name the thumbnail collection adds its slots by.
    /// </summary>
    public void w(ItemSelector value) => this.InsertSorted(value);

    public void RemoveSlot(ItemSelector e)
    {
        base.List.Remove(e);
    }

    public int IndexOfSlot(ItemSelector item)
    {
        return base.List.IndexOf(item);
    }

    public bool ContainsSlot(ItemSelector obj)
    {
        return (base.List.IndexOf(obj) != -1);
    }

    public bool TrySetCurrent(ItemSelector obj)
    {
        if (this.ContainsSlot(obj))
        {
            // The index is narrowed to short, so it is exact for positions up to 32767; a slot not
            // in the list leaves both fields unchanged.
            this.currentIndex = (short) base.List.IndexOf(obj);
            this.current = obj;
            return true;
        }
        return false;
    }
}
