namespace Dranefen.Showroom {
    using System;
    using SlimDX;

    /// <summary>
    /// Places boards evenly around a wheel turning about the Y axis, each board turned to face
    /// outward, with the camera on +Z looking at the origin. The counterpart of
    /// VerticalWheelLayoutEngine, with board width and horizontal spacing in place of height.
    /// </summary>
    public sealed class HorizontalWheelLayoutEngine : IBoardsLayoutEngine {
        private BoardCollection boards;
        private float angleStep;
        private float radius;
        private float halfExtent;
        private float cameraDistance;
        private float edgeOffset;
        private Vector3 cameraOffset = new Vector3();

        public HorizontalWheelLayoutEngine(BoardCollection boards) {
            this.boards = boards;
        }

        public Vector3 CameraOffset {
            get {
                return this.cameraOffset;
            }
            set {
                if ((value.X >= -20f) && (value.X <= 20f)) {
                    this.cameraOffset.X = value.X;
                }
                if ((value.Y >= -10f) && (value.Y <= 10f)) {
                    this.cameraOffset.Y = value.Y;
                }
                if ((value.Z >= -10f) && (value.Z <= 10f)) {
                    this.cameraOffset.Z = value.Z;
                }
            }
        }

        public bool Circular {
            get {
                return true;
            }
        }

        public bool CanLayout {
            get {
                return ((this.Boards != null) && (this.Boards.Count >= 3));
            }
        }

        public BoardCollection Boards {
            get {
                return this.boards;
            }
        }

        public void UpdateEngineParams() {
            if (this.CanLayout) {
                this.angleStep = (float)(6.283185307179586 / ((double)this.Boards.Count));
                // Apothem of a regular polygon whose side is board width plus spacing.
                this.radius = (float)(0.5f * (this.Boards.BoardWidth + this.Boards.HorizontalSpacing) / Math.Tan(this.angleStep / 2f));
                Camera camera = this.Boards.GetSceneContext().Cameras.CurrentCamera;
                // The wheel is framed across the width, so half the horizontal field of view is used.
                double halfFov = Math.Atan(Math.Tan(camera.Fov * 0.5f) * camera.AspectRatio);
                if (this.Boards.Count < 5) {
                    this.halfExtent = (this.Boards.BoardWidth + this.Boards.HorizontalSpacing) * 0.5f;
                    this.edgeOffset = (float)(this.halfExtent / Math.Cos(this.angleStep / 2f));
                    this.cameraDistance = (float)(this.halfExtent / Math.Tan(halfFov)) + this.edgeOffset;
                } else {
                    this.halfExtent = (float)((this.Boards.BoardWidth + (this.Boards.HorizontalSpacing * 2f)) / (2.0 * Math.Sin((double)(this.angleStep * 0.5f))));
                    this.cameraDistance = (float)(this.halfExtent / Math.Tan(halfFov));
                }
            }
        }

        public void BeforeCurrentBoard() {
        }

        public void AfterCurrentBoard() {
        }

        public Vector3 GetBoardPosition(int index) {
            // Board 0 sits at X = 0 and Z = radius, the face nearest the camera.
            return new Vector3((float)(this.radius * Math.Cos((double)((this.angleStep * index) - 1.5707963705062866))), 0f, (float)(-this.radius * Math.Sin((double)((this.angleStep * index) - 1.5707963705062866))));
        }

        public Vector3 GetBoardRotation(int index) {
            // The X component is the yaw, turning each board about Y to face out of the wheel.
            return new Vector3(this.angleStep * index, 0f, 0f);
        }

        public Vector3 GetBoardScale(int index) {
            return new Vector3(1f, 1f, 1f);
        }

        public short GetBoardAlpha(int index) {
            return 0xff;
        }

        public int GetIndex(int index) {
            return index;
        }

        public Vector3 GetNewBoardPosition() {
            return new Vector3();
        }

        public Vector3 GetNewBoardRotation() {
            return new Vector3();
        }

        public Vector3 GetNewBoardScale() {
            return new Vector3(1f, 1f, 1f);
        }

        public short GetNewBoardAlpha() {
            return 0;
        }

        public Vector3 GetCameraPosition() {
            return new Vector3(0f, 0f, this.cameraDistance);
        }

        public Vector3 GetCameraTarget() {
            return new Vector3(0f, 0f, 0f);
        }

        public Vector3 GetCameraUp() {
            return new Vector3(0f, 1f, 0f);
        }
    }
}
