/*
 * Spaces boards evenly round a circle in the Y–Z plane and puts the camera on the Z axis, aimed at
 * the origin with Y up. The getters only read the angle step, radius and camera distance cached by
 * UpdateEngineParams, so it must rerun when the board count, height, spacing or camera field of
 * view change.
 */
namespace Dranefen.Showroom {
    using System;
    using SlimDX;

    public sealed class VerticalWheelLayoutEngine : IBoardsLayoutEngine {
        private BoardCollection boards;
        /// <summary>
        /// These stay zero until UpdateEngineParams runs with three or more boards.
        /// </summary>
        private float angleStep;
        private float radius;
        private float halfBoardHeight;
        private float halfExtent;
        private float cameraDistance;
        private float edgeOffset;
        private Vector3 cameraOffset = new Vector3();

        public VerticalWheelLayoutEngine(BoardCollection boards) {
            this.boards = boards;
        }

        public Vector3 CameraOffset {
            get {
                return this.cameraOffset;
            }
            set {
                // An out-of-range component is ignored, not clamped: setting (25, 5, 0) changes
                // only Y and Z.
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
                // 2π is shared evenly, so 4 boards give π/2.
                this.angleStep = (float)(6.283185307179586 / ((double)this.Boards.Count));
                // Polygon apothem for a side of height plus spacing: 4 boards of height 2 with no
                // spacing give 1 / tan(π/4) = 1.
                this.radius = (float)(0.5f * (this.Boards.BoardHeight + this.Boards.VerticalSpacing) / Math.Tan(this.angleStep / 2f));
                this.halfBoardHeight = this.Boards.BoardHeight / 2f;
                if (this.Boards.Count < 5) {
                    this.halfExtent = (this.Boards.BoardHeight + this.Boards.VerticalSpacing) * 0.5f;
                    if (this.Boards.Count > 1) {
                        this.edgeOffset = (float)(this.halfExtent / Math.Cos(this.angleStep / 2f));
                    }
                    // Half the field of view spans halfExtent, then edgeOffset is added: 4 boards
                    // of height 2, no spacing and a π/2 field of view give 1 + 1.414 ≈ 2.41.
                    this.cameraDistance = (float)(this.halfExtent / Math.Tan((double)(this.Boards.GetSceneContext().Cameras.CurrentCamera.Fov * 0.5f))) + this.edgeOffset;
                } else {
                    // Circumradius for a side of height plus twice the spacing: 6 boards of height
                    // 2 with no spacing give 2, and a π/2 field of view then puts the camera at 2.
                    this.halfExtent = (float)((this.Boards.BoardHeight + (this.Boards.VerticalSpacing * 2f)) / (2.0 * Math.Sin((double)(this.angleStep * 0.5f))));
                    this.cameraDistance = (float)(this.halfExtent / Math.Tan((double)(this.Boards.GetSceneContext().Cameras.CurrentCamera.Fov * 0.5f)));
                }
            }
        }

        public void BeforeCurrentBoard() {
        }

        public void AfterCurrentBoard() {
        }

        public Vector3 GetBoardPosition(int index) {
            // Angles start at −π/2, so board 0 sits at (0, 0, radius), on the camera's side.
            return new Vector3(0f, (float)(this.radius * Math.Cos((double)((this.angleStep * index) - 1.5707963705062866))), (float)(-this.radius * Math.Sin((double)((this.angleStep * index) - 1.5707963705062866))));
        }

        public Vector3 GetBoardRotation(int index) {
            return new Vector3(0f, -this.angleStep * index, 0f);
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

        /// <summary>
        /// New boards start at the origin, fully transparent.
        /// </summary>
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
