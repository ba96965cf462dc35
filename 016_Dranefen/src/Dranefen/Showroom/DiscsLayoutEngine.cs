/*
 * Arranges the boards evenly around a circle in the horizontal plane, each turned by its slot's
 * angle, and pushes the focused board outward by one board width. UpdateEngineParams must run
 * first to set the angular step, radius and starting offset read by the position and rotation
 * methods. The camera sits on the z axis looking at the origin.
 */
using System;
using System.Linq;
using SlimDX;

namespace Dranefen.Showroom
{
    public sealed class DiscsLayoutEngine : IBoardsLayoutEngine
    {
        public int CenterMargin = 2;

        float radians;
        float total;
        float offset;
        Vector3 _CameraOffset;

        BoardCollection boards;

        public DiscsLayoutEngine(BoardCollection boards)
        {
            this.boards = boards;
        }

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
                // The vertical component has a wider range, -20..20, than the other two.
                if (value.Y >= -20.0f && value.Y <= 20.0f)
                    _CameraOffset.Y = value.Y;
                if (value.Z >= -10.0f && value.Z <= 10.0f)
                    _CameraOffset.Z = value.Z;
            }
        }

        public bool Circular { get { return true; } }

        public bool CanLayout
        {
            get 
            {
                if (Boards == null)
                    return false;
                if (Boards.Count < 3)
                    return false;
                return true;  
            }
        }

        public BoardCollection Boards
        {
            get { return boards; }
        }
        
        public void UpdateEngineParams()
        {
            if (!CanLayout)
                return;
            // Angular step between slots; 4 boards give pi/2.
            radians = 2 * (float)Math.PI / this.Boards.Count;
            // Circle radius: half a board width plus CenterMargin.
            this.total = this.Boards.BoardWidth / 2 + this.CenterMargin;
            // Below five boards the ring is turned back by radians/Count; for 4 boards that is
            // -pi/8.
            if (this.Boards.Count < 5)
            {
                this.offset = -radians / this.Boards.Count;
            }
            else
            {
                this.offset = 0;
            }
        }
        public void BeforeCurrentBoard()
        {
        }
        public void AfterCurrentBoard()
        {
        }
        public Vector3 GetBoardPosition(int index)
        {
            int position = index;
            // Above five boards every slot shifts back one, so index 1 lands at angle zero and
            // index 0 at -radians.
            if (this.Boards.Count > 5) position--;
            float rot = this.radians * position;
            float x = (float)Math.Cos(rot + this.offset) * this.total;
            float y = 0;
            float z = -(float)Math.Sin(this.radians * position + this.offset) * this.total;

            // The focused board moves one board width outward along the angle of the last slot,
            // without the offset.
            if (Boards[index].Focused)
            {
                x = x + (float)Math.Cos(this.radians * (this.Boards.Count - 1)) * this.Boards.BoardWidth;
                z = z - (float)Math.Sin(this.radians * (this.Boards.Count - 1)) * this.Boards.BoardWidth;
            }

            return new Vector3(x, y, z);
        }
        public Vector3 GetBoardRotation(int index)
        {
            float deg = 0;
            // Same shift as in GetBoardPosition, so the rotation matches the slot angle.
            if (this.Boards.Count > 5) index--;
            deg = this.radians * index;
            return new Vector3(deg + this.offset, 0, 0);
        }
        public Vector3 GetBoardScale(int index)
        {
            return new Vector3(1, 1, 1);
        }
        public short GetBoardAlpha(int index)
        {
            if (!boards.Focused)
                return 255;
            if (!boards[index].Focused)
                return 100;
            return 255;
        }
        public int GetIndex(int index)
        {
            return index;
        }
        public Vector3 GetNewBoardPosition()
        {
            return GetBoardPosition(Boards.Count - 1);
        }
        public Vector3 GetNewBoardRotation()
        {
            return GetBoardRotation(Boards.Count - 1);
        }
        public Vector3 GetNewBoardScale()
        {
            return new Vector3(1, 1, 1);
        }
        public short GetNewBoardAlpha()
        {
            // New boards start fully transparent.
            return 0;
        }

        public Vector3 GetCameraPosition()
        {
            float x = 0;
            float y = 0;
            int factor = 10;
            // Integer arithmetic drops an odd remainder: CenterMargin 2 gives 12/2*2 = 12 and 3
            // gives 13/2*2 = 12 as well; dividing by the tangent of half the field of view gives
            // the distance at which a half-extent of 12 fills half the view.
            float z = (float)((factor + this.CenterMargin) / 2 * 2) / (float)Math.Tan(Boards.GetSceneContext().Cameras.CurrentCamera.Fov / 2F);
            return new Vector3(x, y, z);
        }
        public Vector3 GetCameraTarget()
        {
            return new Vector3(0, 0, 0);
        }
        public Vector3 GetCameraUp()
        {
            return new Vector3(0.0f, 1.0f, 0.0f);
        }
    }
}
