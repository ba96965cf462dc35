/*
 * Lays out boards for a carousel view, with board 0 flat at the origin. Boards 1 through Count/2
 * step out to positive X and back into negative Z. The remaining boards mirror them on negative X,
 * counted back from the end of the list. The camera is placed on the Z axis facing the origin at a
 * distance set by the current camera's field of view. Layout is only possible with more than four
 * boards.
 */
namespace Dranefen.Showroom
{
    using SlimDX;
    using System;

    public sealed class CarouselLayoutEngine : IBoardsLayoutEngine
    {
        private float startingAngle;

        private float cameraDistance;
        private BoardCollection boards;
        /// <summary>
        /// Each component is only ever assigned values between -10 and 10 by the setter.
        /// </summary>
        private Vector3 cameraOffset = new Vector3();

        public CarouselLayoutEngine(BoardCollection boards)
        {
            this.boards = boards;
        }

        /// <summary>
        /// Integer division splits the boards into the right-hand half and the rest; for example 6
        /// or 7 boards both give 3.
        /// </summary>
        private int GetHalfCount()
        {
            return (this.Boards.Count / 2);
        }

        public Vector3 CameraOffset
        {
            get
            {
                return this.cameraOffset;
            }
            // Each component is checked on its own: an out-of-range component keeps its old value
            // while the in-range ones are still applied.
            set
            {
                if ((value.X >= -10f) && (value.X <= 10f))
                {
                    this.cameraOffset.X = value.X;
                }
                if ((value.Y >= -10f) && (value.Y <= 10f))
                {
                    this.cameraOffset.Y = value.Y;
                }
                if ((value.Z >= -10f) && (value.Z <= 10f))
                {
                    this.cameraOffset.Z = value.Z;
                }
            }
        }

        public bool Circular
        {
            get
            {
                return true;
            }
        }

        public bool CanLayout
        {
            get
            {
                if (this.Boards == null)
                {
                    return false;
                }
                return (this.Boards.Count > 4);
            }
        }

        public BoardCollection Boards
        {
            get
            {
                return this.boards;
            }
        }

        public void UpdateEngineParams()
        {
            if (this.CanLayout)
            {
                this.startingAngle = 0f;
                // The distance at which the board width fills half the field of view: BoardWidth /
                // tan(fov / 2). If CanLayout is false, both fields keep their previous values,
                // which start at zero.
                this.cameraDistance = (float) (this.Boards.BoardWidth / Math.Tan((double) (this.Boards.GetSceneContext().Cameras.CurrentCamera.Fov / 2f)));
            }
        }

        public void BeforeCurrentBoard()
        {
        }

        public void AfterCurrentBoard()
        {
        }

        /// <summary>
        /// Worked example with Count 6 (half 3): index 1 gives (W, 0, -H/2). Index 3 gives (2W, 0,
        /// -1.5H). Index 4 uses Count - index = 2 and gives (-1.5W, 0, -H), mirroring index 2.
        /// </summary>
        public Vector3 GetBoardPosition(int index)
        {
            if (index == 0)
            {
                return new Vector3(0f, 0f, 0f);
            }
            if (index <= this.GetHalfCount())
            {
                double num2 = (this.Boards.BoardWidth / 2f) * (index + 1);
                float num3 = 0f;
                float num4 = (-this.Boards.BoardHeight / 2f) * index;
                return new Vector3((float) num2, num3, num4);
            }
            float num5 = (-this.Boards.BoardWidth / 2f) * ((this.Boards.Count - index) + 1);
            float num6 = 0f;
            double num7 = (-this.Boards.BoardHeight / 2f) * (this.Boards.Count - index);
            return new Vector3(num5, num6, (float) num7);
        }

        /// <summary>
        /// Boards on the positive-X half are tilted by -0.7853982 radians about X, the others by
        /// +0.7853982; board 0 is not rotated.
        /// </summary>
        public Vector3 GetBoardRotation(int index)
        {
            if (index != 0)
            {
                if (index <= this.GetHalfCount())
                {
                    return new Vector3(-0.7853982f, 0f, 0f);
                }
                return new Vector3(0.7853982f, 0f, 0f);
            }
            return new Vector3(0f, 0f, 0f);
        }

        public Vector3 GetBoardScale(int index)
        {
            return new Vector3(1f, 1f, 1f);
        }

        /// <summary>
        /// The last board on the right half and the first board on the left get alpha 0; with 6
        /// boards these are indexes 3 and 4. All other boards get 0xff.
        /// </summary>
        public short GetBoardAlpha(int index)
        {
            if ((index == (this.GetHalfCount() + 1)) || (index == this.GetHalfCount()))
            {
                return 0;
            }
            return 0xff;
        }

        public int GetIndex(int index)
        {
            return index;
        }

        /// <summary>
        /// Uses the last index, which is past the half whenever CanLayout holds, so a new board
        /// appears on the negative-X side next to board 0, e.g. at (-W, 0, -H/2).
        /// </summary>
        public Vector3 GetNewBoardPosition()
        {
            return this.GetBoardPosition(this.Boards.Count - 1);
        }

        public Vector3 GetNewBoardRotation()
        {
            return this.GetBoardRotation(this.Boards.Count - 1);
        }

        public Vector3 GetNewBoardScale()
        {
            return new Vector3(1f, 1f, 1f);
        }

        public short GetNewBoardAlpha()
        {
            return 0;
        }

        /// <summary>
        /// The startingAngle value is used as the Y coordinate; UpdateEngineParams sets it to 0.
        /// </summary>
        public Vector3 GetCameraPosition()
        {
            return new Vector3(0f, this.startingAngle, this.cameraDistance);
        }

        public Vector3 GetCameraTarget()
        {
            return new Vector3(0f, 0f, 0f);
        }

        public Vector3 GetCameraUp()
        {
            return new Vector3(0f, 1f, 0f);
        }
    }
}
