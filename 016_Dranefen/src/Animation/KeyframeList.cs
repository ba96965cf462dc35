/*
 * Holds an ordered list of keyframes that all belong to one track, an ItemSelector. Keys added
 * through AddKey are stamped with that track as their owner before being appended. Lookups compare
 * keys by reference, since Keyframe keeps the default equality.
 */
namespace Animation;

using Items;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using Bindings;

[DefaultMember("Item")]
internal sealed class KeyframeList : CollectionBase
{
    private ItemSelector track;

    public KeyframeList(ItemSelector keyFrame)
    {
        this.track = keyFrame;
    }

    [SpecialName]
    public Keyframe GetKeyAt(int index)
    {
        return (Keyframe) base.List[index];
    }

    [SpecialName]
    public void SetKeyAt(int index, Keyframe value)
    {
        base.List[index] = value;
    }

    [SpecialName]
    public ItemSelector GetTrack()
    {
        return this.track;
    }

    [SpecialName]
    public void SetTrack(ItemSelector value)
    {
        this.track = value;
    }

    public void AddKey(Keyframe key)
    {
        // Only AddKey sets the owner; SetKeyAt and a later SetTrack leave the owners of existing
        // keys unchanged.
        key.SetOwner(this.track);
        base.List.Add(key);
    }

    public void RemoveKey(Keyframe key)
    {
        base.List.Remove(key);
    }

    public int IndexOfKey(Keyframe key)
    {
        return base.List.IndexOf(key);
    }

    public bool ContainsKey(Keyframe key)
    {
        return (base.List.IndexOf(key) != -1);
    }
}
