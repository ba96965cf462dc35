using System;
using SlimDX;

namespace Dranefen.Showroom
{
    public sealed class CylinderLayoutEngine : IBoardsLayoutEngine
    {
        public bool FitCameraByBoardsHeight;

        float HeadingInterval;
        float BoardHeight;
        float LineInterval;
        float CurrentHeading;
        int Heading;
        float Radius;
        float TargetZ;
        float UpOffset;
        float SideOffset;
        float BottomOffset;
        Vector3 _CameraOffset = new Vector3();

        BoardCollection boards;

        public CylinderLayoutEngine(BoardCollection boards)
        {
            this.boards = boards;
        }

        /// <summary>
        /// Each axis is set on its own; a component outside -10..10 is ignored and that axis keeps
        /// its old value.
        /// </summary>
        public Vector3 CameraOffset
        {
            get
            {
                return _CameraOffset;
            }
            set
            {
                if (value.X >= -10.0f && value.X <= 10.0f)
                    _CameraOffset.X = value.X;
                if (value.Y >= -10.0f && value.Y <= 10.0f)
                    _CameraOffset.Y = value.Y;
                if (value.Z >= -10.0f && value.Z <= 10.0f)
                    _CameraOffset.Z = value.Z;
            }
        }

        public bool Circular { get { return false; } }

        public bool CanLayout
        {
            get
            {
                if (Boards == null)
                    return false;
                // One board is enough here, unlike the colosseum, which needs two, and the disc,
                // which needs three.
                if (Boards.Count == 0)
                    return false;
                return true;
            }
        }

        public BoardCollection Boards
        {
            get { return boards; }
        }

        /// <summary>
        /// Splits the boards into rows (Heading) of HeadingInterval boards on a half cylinder
        /// behind the origin, like one colosseum row repeated upwards, and works out how far back
        /// the camera must stand to frame the height (UpOffset) and the width (SideOffset).
        /// </summary>
        public void UpdateEngineParams()
        {
            if (!CanLayout)
                return;
            Heading = (int)Math.Ceiling(Math.Sqrt(Boards.Count / 2.0));
            HeadingInterval = (int)Math.Ceiling(Boards.Count / (float)Heading);
            // Half the angular step between the boards of a row, as in the colosseum.
            LineInterval = (float)(Math.PI / (HeadingInterval * 2));
            Radius = (float)((Boards.BoardWidth + Boards.HorizontalSpacing) / (2 * Math.Tan(LineInterval)));
            BoardHeight = Boards.BoardHeight + Boards.VerticalSpacing;
            BottomOffset = 0;
            CurrentHeading = (Heading - 1) * BoardHeight;
            // The camera aims at the middle row.
            TargetZ = BottomOffset + CurrentHeading / 2;

            Camera camera = Boards.GetSceneContext().Cameras.CurrentCamera;
            double tanHalfFov = Math.Tan(camera.Fov / 2);
            // The outermost boards of a row stand nearest to the camera.
            float frontZ = -Radius * (float)Math.Sin(LineInterval);
            float halfWidth = Radius * (float)Math.Cos(LineInterval) + Boards.BoardWidth / 2;
            UpOffset = (float)((CurrentHeading + Boards.BoardHeight) / 2 / tanHalfFov) + frontZ + Boards.BoardDepth;
            if (FitCameraByBoardsHeight || camera.AspectRatio == 0)
                SideOffset = 0;
            else
                SideOffset = (float)(halfWidth / (tanHalfFov * camera.AspectRatio)) + frontZ + Boards.BoardDepth;
        }
        /// <summary>
        /// Rows fill from the top; each board sits on the arc at the same angle as its rotation.
        /// </summary>
        public Vector3 GetBoardPosition(int index)
        {
            float angle = LineInterval * (index % HeadingInterval * 2 + 1);
            int row = (int)(index / HeadingInterval);
            return new Vector3(Radius * (float)Math.Cos(angle), BottomOffset + (Heading - 1 - row) * BoardHeight, -Radius * (float)Math.Sin(angle));
        }
        /// <summary>
        /// This layout keeps no per-board state, so both hooks are empty.
        /// </summary>
        public void BeforeCurrentBoard()
        {
        }
        public void AfterCurrentBoard()
        {
        }
        public Vector3 GetBoardRotation(int index)
        {
            return new Vector3((float)(-Math.PI / 2) + LineInterval * (index % HeadingInterval * 2 + 1), 0, 0);
        }
        public Vector3 GetBoardScale(int index)
        {
            return new Vector3(1, 1, 1);
        }
        public short GetBoardAlpha(int index)
        {
            return 255;
        }
        /// <summary>
        /// Boards are walked in their stored order.
        /// </summary>
        public int GetIndex(int index)
        {
            return index;
        }
        public Vector3 GetNewBoardPosition()
        {
            return new Vector3();
        }
        public Vector3 GetNewBoardRotation()
        {
            return new Vector3();
        }
        public Vector3 GetNewBoardScale()
        {
            return new Vector3(1, 1, 1);
        }
        public short GetNewBoardAlpha()
        {
            return 0;
        }
        public Vector3 GetCameraPosition()
        {
            // Camera distance is the larger of the two offsets, so both framings fit.
            return new Vector3(0, this.TargetZ, this.UpOffset > this.SideOffset ? this.UpOffset : this.SideOffset);
        }
        public Vector3 GetCameraTarget()
        {
            return new Vector3(0, this.TargetZ, 0);
        }
        public Vector3 GetCameraUp()
        {
            return new Vector3(0.0f, 1.0f, 0.0f);
        }
    }
}
