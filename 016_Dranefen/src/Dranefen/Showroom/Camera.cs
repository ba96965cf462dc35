/*
 * Holds a camera's position, target and up vectors and builds its Direct3D left-handed projection
 * and view matrices from them. Each vector can get an optional per-axis swing offset, read on
 * every access to Position, Target or Up while swinging is enabled. The offset is either a sine of
 * the seconds elapsed since SwingEnabled was last set, or a fresh random value on each read. The
 * projection matrix is rebuilt whenever a lens setting changes, but the view matrix is only
 * rebuilt when UpdateMatrices is called.
 */
namespace Dranefen.Showroom
{
    using General;
    using SlimDX;
    using System;

    public sealed class Camera
    {
        private float fov;
        private float aspectRatio;
        private float nearPlaneZ;
        private float farPlaneZ;
        private Matrix projectionMatrix;
        private Matrix viewMatrix;
        /// <summary>
        /// Created once in the constructor with a back-reference to this camera, so IsSwinging can
        /// check SwingEnabled.
        /// </summary>
        private SwingBaseDefinitionStructure swingBaseDefinition;
        public CameraItem PositionItem = new CameraItem();
        public CameraItem TargetItem = new CameraItem();
        public CameraItem UpItem = new CameraItem();
        private Random random = new Random((int) DateTime.Now.Ticks);
        /// <summary>
        /// Millisecond tick count marking the zero point of Sin swinging; it is reset each time
        /// SwingEnabled is assigned.
        /// </summary>
        private int swingStartTick = Environment.TickCount;
        private bool swingEnabled;
        public SwingDirectionType SwingDirection;

        public Camera()
        {
          this.swingBaseDefinition = new SwingBaseDefinitionStructure(this);
        }

        /// <summary>
        /// Each of the four lens setters rebuilds projectionMatrix immediately, which overwrites
        /// any value assigned through ProjectionMatrix.
        /// </summary>
        public float FarPlaneZ
        {
            get
            {
                return this.farPlaneZ;
            }
            set
            {
                this.farPlaneZ = value;
                this.projectionMatrix = this.ComputeProjectionMatrix();
            }
        }

        public float Fov
        {
            get
            {
                return this.fov;
            }
            set
            {
                this.fov = value;
                this.projectionMatrix = this.ComputeProjectionMatrix();
            }
        }

        public float AspectRatio
        {
            get
            {
                return this.aspectRatio;
            }
            set
            {
                this.aspectRatio = value;
                this.projectionMatrix = this.ComputeProjectionMatrix();
            }
        }

        public float NearPlaneZ
        {
            get
            {
                return this.nearPlaneZ;
            }
            set
            {
                this.nearPlaneZ = value;
                this.projectionMatrix = this.ComputeProjectionMatrix();
            }
        }

        /// <summary>
        /// Returns the raw PositionItem value unless swinging is enabled and at least one axis of
        /// Position swings; in that case each axis gets its own swing offset added.
        /// </summary>
        public Vector3 Position
        {
            get
            {
                if (!this.swingEnabled)
                {
                    return this.PositionItem.Position;
                }
                if (this.SwingBaseDefinition.Position.IsSwinging)
                {
                    Vector3 position = this.PositionItem.Position;
                    // In Shake mode each SwingStep read draws a new random number, so X, Y and Z
                    // get different random offsets.
                    return new Vector3((float) (this.SwingBaseDefinition.Position.X.GetSwing(this.SwingDirection, this.SwingStep) + position.X), (float) (this.SwingBaseDefinition.Position.Y.GetSwing(this.SwingDirection, this.SwingStep) + position.Y), (float) (this.SwingBaseDefinition.Position.Z.GetSwing(this.SwingDirection, this.SwingStep) + position.Z));
                }
                return this.PositionItem.Position;
            }
            set
            {
                this.PositionItem.Position = value;
            }
        }

        public Vector3 Target
        {
            get
            {
                if (!this.swingEnabled)
                {
                    return this.TargetItem.Position;
                }
                if (this.SwingBaseDefinition.Target.IsSwinging)
                {
                    Vector3 position = this.TargetItem.Position;
                    return new Vector3((float) (this.SwingBaseDefinition.Target.X.GetSwing(this.SwingDirection, this.SwingStep) + position.X), (float) (this.SwingBaseDefinition.Target.Y.GetSwing(this.SwingDirection, this.SwingStep) + position.Y), (float) (this.SwingBaseDefinition.Target.Z.GetSwing(this.SwingDirection, this.SwingStep) + position.Z));
                }
                return this.TargetItem.Position;
            }
            set
            {
                this.TargetItem.Position = value;
            }
        }

        public Vector3 Up
        {
            get
            {
                if (!this.swingEnabled)
                {
                    return this.UpItem.Position;
                }
                if (this.SwingBaseDefinition.Up.IsSwinging)
                {
                    Vector3 position = this.UpItem.Position;
                    return new Vector3((float) (this.SwingBaseDefinition.Up.X.GetSwing(this.SwingDirection, this.SwingStep) + position.X), (float) (this.SwingBaseDefinition.Up.Y.GetSwing(this.SwingDirection, this.SwingStep) + position.Y), (float) (this.SwingBaseDefinition.Up.Z.GetSwing(this.SwingDirection, this.SwingStep) + position.Z));
                }
                return this.UpItem.Position;
            }
            set
            {
                this.UpItem.Position = value;
            }
        }

        public Matrix ProjectionMatrix
        {
            get
            {
                return this.projectionMatrix;
            }
            set
            {
                this.projectionMatrix = value;
            }
        }

        /// <summary>
        /// Not refreshed when Position, Target or Up change; callers must call UpdateMatrices or
        /// assign it.
        /// </summary>
        public Matrix ViewMatrix
        {
            get
            {
                return this.viewMatrix;
            }
            set
            {
                this.viewMatrix = value;
            }
        }

        public SwingBaseDefinitionStructure SwingBaseDefinition
        {
            get
            {
                return this.swingBaseDefinition;
            }
        }

        /// <summary>
        /// Rebuilds both matrices; the view uses the swung vectors as they stand at the moment of
        /// the call.
        /// </summary>
        internal void UpdateMatrices()
        {
          this.projectionMatrix = this.ComputeProjectionMatrix();
          this.viewMatrix = this.ComputeViewMatrix();
        }

        internal Matrix ComputeProjectionMatrix()
        {
            // Any zero fov or aspect ratio, or a near plane not strictly in front of the far
            // plane, gives the identity matrix instead of an invalid perspective. For example, a
            // camera built with the defaults still has all four values at zero.
            if (((this.fov == 0f) || (this.aspectRatio == 0f)) || !(this.nearPlaneZ < this.farPlaneZ))
            {
                return Matrix.Identity;
            }
            return Matrix.PerspectiveFovLH(this.fov, this.aspectRatio, this.nearPlaneZ, this.farPlaneZ);
        }

        internal Matrix ComputeViewMatrix()
        {
            return Matrix.LookAtLH(this.Position, this.Target, this.Up);
        }

        /// <summary>
        /// Unlike ComputeViewMatrix, this reads the item positions directly, so the result never
        /// includes swing offsets.
        /// </summary>
        internal Matrix ComputeItemViewMatrix()
        {
            CameraItem positionItem = this.PositionItem;
            Vector3 position = positionItem.Position;
            CameraItem targetItem = this.TargetItem;
            Vector3 upPosition = this.UpItem.Position;
            return Matrix.LookAtLH(position, targetItem.Position, upPosition);
        }

        /// <summary>
        /// Sin mode returns seconds elapsed since SwingEnabled was last set, e.g. 1500 ms gives
        /// 1.5. Shake mode returns a random value in [0, 1).
        /// </summary>
        public double SwingStep
        {
            get
            {
                if (this.SwingDirection == SwingDirectionType.Shake)
                {
                    return this.random.NextDouble();
                }
                return (Environment.TickCount - this.swingStartTick) / 1000f;
            }
        }

        public bool SwingEnabled
        {
            get
            {
                return this.swingEnabled;
            }
            // Setting it, even to its current value, restarts the Sin phase at zero.
            set
            {
                this.swingEnabled = value;
                this.swingStartTick = Environment.TickCount;
            }
        }

    	public enum SwingDirectionType
        {
            Sin,
            Shake
        }

        /// <summary>
        /// Groups the swing settings for the position, target and up vectors of one camera.
        /// </summary>
        public class SwingBaseDefinitionStructure
        {
            private Camera camera;
            public SwingItem Position = new SwingItem();
            public SwingItem Target = new SwingItem();
            public SwingItem Up = new SwingItem();

            public SwingBaseDefinitionStructure(Camera camera)
            {
                this.camera = camera;
            }

            public Camera Camera
            {
                get
                {
                    return this.camera;
                }
            }

            /// <summary>
            /// True only when the owning camera has swinging enabled and at least one axis of any
            /// of the three vectors swings.
            /// </summary>
            public bool IsSwinging
            {
                get
                {
                    if (!this.camera.SwingEnabled)
                    {
                        return false;
                    }
                    if (this.Position.IsSwinging || this.Target.IsSwinging)
                    {
                        return true;
                    }
                    return this.Up.IsSwinging;
                }
            }
        }

        public class SwingItem
        {
            public SwingParameter X = new SwingParameter();
            public SwingParameter Y = new SwingParameter();
            public SwingParameter Z = new SwingParameter();

            public bool IsSwinging
            {
                get
                {
                    if (this.X.Swinging)
                    {
                        return true;
                    }
                    if (this.Y.Swinging)
                    {
                        return true;
                    }
                    return this.Z.Swinging;
                }
            }
        }

        /// <summary>
        /// Per-axis swing settings; a non-swinging axis contributes 0, and Force scales the result.
        /// </summary>
        public class SwingParameter
        {
            public bool Swinging;
            public bool Inverted;
            public float Force = 1f;

            public float GetSwing(SwingDirectionType direction, double swingStep)
            {
                double num = 0.0;
                if (this.Swinging)
                {
                    switch (direction)
                    {
                        case Camera.SwingDirectionType.Sin:
                            // With Force 1 and step 1.5, the offset is sin(1.5), about 0.997; the
                            // swing repeats every 2π seconds.
                            num = (float) Math.Sin(swingStep) * this.Force;
                            break;

                        case Camera.SwingDirectionType.Shake:
                            // The random step in [0, 1) times Force gives an offset from 0 up to,
                            // but not including, Force.
                            num = swingStep * this.Force;
                            break;
                    }
                }
                // Inverted flips the sign of the offset, so that axis moves in the opposite
                // direction.
                return (float) (num * (this.Inverted ? -1 : 1));
            }
        }
    }
}
