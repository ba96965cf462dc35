/*
 * Places boards row by row on stacked half circles, each row one board wider and set higher than
 * the one below. Layout is stateful: after UpdateEngineParams, the caller runs BeforeCurrentBoard,
 * the Get methods and AfterCurrentBoard for every board in turn, because positions come from the
 * row cursor and not from the index passed in. The camera getters call UpdateCamera before reading
 * the offsets.
 */
using System;
using System.Linq;
using SlimDX;

namespace Dranefen.Showroom
{
    public sealed partial class ColosseumLayoutEngine : IBoardsLayoutEngine
    {
        public int InitialBoardCount = 2;
        public float HeightSpacingInterval = 0.6f;

        /// <summary>
        /// Half the angle between neighbouring boards of the current row; boards sit at odd
        /// multiples of it, so n boards split 0..pi into n equal slices.
        /// </summary>
        float HeadingInterval;
        /// <summary>
        /// Boards already placed in the current row; it is reset to zero whenever a row fills.
        /// </summary>
        int _DisplayedLine;
        float Height;
        float CurrentHeading;
        float Heading;
        float Radius;
        float TargetZ;
        float UpOffset;
        float SideOffset;
        float Distance;

        Vector3 _CameraOffset;

        BoardCollection boards;

        public ColosseumLayoutEngine(BoardCollection boards)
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
                // Each component is accepted only inside -10..10; an out-of-range one is dropped
                // and keeps its old value while the others still apply.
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
                if (Boards.Count <= 1)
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
            _DisplayedLine = 0;
            CurrentHeading = 0;
            Heading = this.InitialBoardCount;
            // Radius at which a board's width plus spacing spans one slice of the half circle: for
            // 2 boards tan(pi/4) is 1, so the radius is half that width.
            Radius = (float)((boards.BoardWidth + boards.HorizontalSpacing) / (2 * Math.Tan(Math.PI / (2 * Heading))));
            HeadingInterval = (float)(Math.PI / (Heading * 2));
        }
        public void BeforeCurrentBoard()
        {
            // When the row is full, start the next one: back to its first slot, a level up, one
            // board wider, with a larger radius so the boards keep their width.
            if (_DisplayedLine >= Heading)
            {
                _DisplayedLine = 0;
                this.CurrentHeading += HeightSpacingInterval;
                Heading++;
                Radius = (float)((this.boards.BoardWidth + this.boards.HorizontalSpacing) / (2 * Math.Tan(Math.PI / (2 * Heading))));
            }
            HeadingInterval = (float)(Math.PI / (Heading * 2));
        }
        public void AfterCurrentBoard()
        {
            this._DisplayedLine++;
        }
        public Vector3 GetBoardPosition(int index)
        {
            // For a row of 2, slots 0 and 1 sit at angles pi/4 and 3pi/4, right and left of the
            // origin on the negative z side.
            var x = Radius * (float)Math.Cos(HeadingInterval * (_DisplayedLine % Heading * 2 + 1));
            var y = CurrentHeading * (Boards.BoardHeight + Boards.VerticalSpacing);
            var z = -Radius * (float)Math.Sin(HeadingInterval * (_DisplayedLine % Heading * 2 + 1));
            return new Vector3(x, y, z);
        }
        public Vector3 GetBoardRotation(int index)
        {
            return new Vector3((float)(-Math.PI / 2) + HeadingInterval * (_DisplayedLine * 2 + 1), 0, 0);
        }
        public Vector3 GetBoardScale(int index)
        {
            return new Vector3(1, 1, 1);
        }
        public short GetBoardAlpha(int index)
        {
            // Boards are dimmed to 100 only while some board has the focus and they do not.
            if (!boards.Focused)
                return 255;
            if (!boards[index].Focused)
                return 100;
            return 255;
        }
        public int GetIndex(int index)
        {
            // Reverses the order: with 5 boards, index 0 maps to 4.
            return Boards.Count - index - 1;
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
            return 0;
        }

        public Vector3 GetCameraPosition()
        {
            UpdateCamera();
            return new Vector3(0, this.SideOffset, this.TargetZ);
        }
        public Vector3 GetCameraTarget()
        {
            UpdateCamera();
            return new Vector3(0, this.SideOffset, 0);
        }
        public Vector3 GetCameraUp()
        {
            return new Vector3(0.0f, 1.0f, 0.0f);
        }
    }
}
