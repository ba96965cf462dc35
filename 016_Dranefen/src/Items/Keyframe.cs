/*
 * Describes one animation key: the item it moves, a placement, an optional link to a following
 * key, and tween settings. Constructors chain, each adding one more of these values. The owning
 * track is stored separately and is set by KeyframeList.AddKey when the key joins a list.
 */
namespace Items;

using global::Dranefen.Showroom;
using static global::Dranefen.General.Tween;
using SlimDX;
using System.Runtime.CompilerServices;
using Bindings;

internal sealed class Keyframe
{
    public Item Target;
    public Placement2 Placement;
    public Keyframe Next;
    public TweenType Tween;
    public KeyPhase Phase;
    public int Force;
    private ItemSelector owner;

    /// <summary>
    /// The name the frame loop reads the key's own tween by.
    /// </summary>
    public TweenType OwnTween => this.Tween;

    public Keyframe()
    {
    }

    public Keyframe(Item item, Placement2 locationParam) : this()
    {
        this.Target = item;
        this.Placement = locationParam;
    }

    public Keyframe(Item item, Placement2 locationParam, Keyframe nextAnimationKey) : this(item, locationParam)
    {
        this.Next = nextAnimationKey;
    }

    /// <summary>
    /// Tween and Force stay at their defaults, the enum's zero value and 0, unless this constructor
    /// is used.
    /// </summary>
    public Keyframe(Item item, Placement2 locationParam, Keyframe nextAnimationKey, TweenType tweenType, int tweenForce) : this(item, locationParam, nextAnimationKey)
    {
        this.Tween = tweenType;
        this.Force = tweenForce;
    }

    [SpecialName]
    public ItemSelector GetOwner()
    {
        return this.owner;
    }

    [SpecialName]
    public void SetOwner(ItemSelector value)
    {
        this.owner = value;
    }

    public class Placement2
    {
        public Vector3 Position;
        public Vector3 Rotation;
        public Vector3 Scale;
        public short Alpha;

        public Placement2(short alpha)
        {
            // Position and rotation are left at zero vectors; the 0xff default is overwritten by
            // alpha straight away.
            this.Scale = new Vector3(1f, 1f, 1f);
            this.Alpha = 0xff;
            this.Alpha = alpha;
        }

        public Placement2(Vector3 position, Vector3 rotation)
        {
            // The defaults are scale 1, 1, 1 and alpha 255, so new Placement2(p, r) has both.
            this.Scale = new Vector3(1f, 1f, 1f);
            this.Alpha = 0xff;
            this.Position = position;
            this.Rotation = rotation;
        }

        /// <summary>
        /// Chains to the two-vector constructor, then overrides scale while alpha stays 255.
        /// </summary>
        public Placement2(Vector3 position, Vector3 rotation, Vector3 scale) : this(position, rotation)
        {
            this.Position = position;
            this.Rotation = rotation;
            this.Scale = scale;
        }

        /// <summary>
        /// Chains through the alpha constructor, then sets scale; scale (2, 2, 2) and alpha 128
        /// give both, with no 255 left.
        /// </summary>
        public Placement2(Vector3 position, Vector3 rotation, Vector3 scale, short alpha) : this(position, rotation, alpha)
        {
            this.Position = position;
            this.Rotation = rotation;
            this.Scale = scale;
            this.Alpha = alpha;
        }

        public Placement2(Vector3 position, Vector3 rotation, short alpha) : this(position, rotation)
        {
            this.Position = position;
            this.Rotation = rotation;
            this.Alpha = alpha;
        }
    }

    public enum KeyPhase
    {
        Start = 0,
        Middle = 1,
        End = 2
    }
}
