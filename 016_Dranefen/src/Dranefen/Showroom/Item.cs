/*
 * Holds the placement and display state of one showroom item: position, rotation, scale, alpha,
 * color, selection and drag flags, plus a cached world matrix. Callers set Position, Rotation and
 * Scale, then call SetWorldMatrix to rebuild WorldMatrix from them. Changing a property does not
 * refresh WorldMatrix by itself. The GetWorldMatrix overloads compute a matrix from supplied
 * values and leave WorldMatrix unchanged.
 */
namespace Dranefen.Showroom
{
    using System;
    using System.Drawing;
    using SlimDX;

    public class Item
    {
        private int index;
        private Vector3 position;
        private Vector3 rotation;
        private short alpha;
        private bool selected;
        private ItemTypes type;
        private Color color;
        public int ItemIndex;
        public bool Dragged;
        private Vector3 scale;
        public Matrix WorldMatrix;

        /// <summary>
        /// Scale starts at (1,1,1) so a new item keeps its natural size, and alpha starts at 0xff,
        /// the top of the range the Alpha setter accepts.
        /// </summary>
        public Item()
        {
            this.scale = new Vector3(1f, 1f, 1f);
            this.alpha = 0xff;
            this.type = ItemTypes.Undefined;
        }

        public virtual int Index
        {
            get { return index; }
            set { index = value; }
        }

        public Vector3 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Vector3 Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Vector3 Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        public virtual ItemTypes Type
        {
            get { return type; }
        }

        public short Alpha
        {
            get { return alpha; }
            set
            {
                // Out-of-range values are dropped without error; setting 300 or -1 leaves the
                // previous alpha in place.
                if ((value >= 0) && (value <= 0xff))
                {
                    alpha = value;
                }
            }
        }

        public virtual Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public void SetWorldMatrix()
        {
            // With SlimDX's row-vector matrices the product applies scale first, then rotation,
            // then translation; Rotation.X, Y and Z are passed as yaw, pitch and roll.
            this.WorldMatrix = Matrix.Scaling(this.scale) * Matrix.RotationYawPitchRoll(this.rotation.X, this.rotation.Y, this.rotation.Z) * Matrix.Translation(this.position);
        }

        /// <summary>
        /// Uses the item's own scale but the given position and rotation, for example to place the
        /// item elsewhere without moving it.
        /// </summary>
        public Matrix GetWorldMatrix(Vector3 position, Vector3 rotation) =>
            Matrix.Scaling(this.scale) * Matrix.RotationYawPitchRoll(rotation.X, rotation.Y, rotation.Z) * Matrix.Translation(position);

        /// <summary>
        /// extraMatrix comes first in the product, so it is applied before the supplied scale,
        /// rotation and translation.
        /// </summary>
        public Matrix GetWorldMatrix(Vector3 position, Vector3 rotation, Vector3 scale, Matrix extraMatrix) =>
            extraMatrix * Matrix.Scaling(scale) * Matrix.RotationYawPitchRoll(rotation.X, rotation.Y, rotation.Z) * Matrix.Translation(position);
    }
}
