/*
 * A camera-owned Item whose Type comes from a private field.
 */
namespace Dranefen.Showroom
{
    using System;

    public sealed class CameraItem : Item
    {
        private ItemTypes type;

        public override ItemTypes Type
        {
            get
            {
                return this.type;
            }
        }
    }
}
