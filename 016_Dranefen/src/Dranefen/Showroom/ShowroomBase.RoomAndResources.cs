/*
 * Builds the showroom's starting scene, releases its Direct3D resources and checks the device's
 * cooperative level. SetupRoom creates a fresh room list holding one eased room and makes a
 * swinging perspective camera the current room's camera. It then schedules two keyframe slots that
 * place the camera position at two depths. DisposeResources holds renderLock2 so that disposal
 * does not overlap other code holding that lock. Each call to CheckDeviceState either flags a lost
 * device for a later reset or resets the device at once when it reports it can be reset.
 */
using System;
using System.Windows.Forms;
using static Dranefen.General.Tween;
using Dranefen.General;
using SlimDX.Direct3D9;
using SlimDX;
using Rendering;
using Cameras;
using Items;
using Animation;
using Bindings;
using Commands;
namespace Dranefen.Showroom
{
    public partial class ShowroomBase : Control, ITextureManager
    {
        #region Methods

        /// <summary>
        /// Handles all the initialization and tween stuff.
        /// </summary>
        void SetupRoom()
        {
            // Replaces the scene field's room list, so the field no longer refers to rooms added
            // earlier.
            scene = new RoomList();

            Room room = new Room
            {
                Tween = TweenType.EaseOutCubic,
                TweenForce = 4,
            };
            scene.AddIfAbsent(room);

            // A Fov of PI/4 is a 45-degree view. Width is cast to float so the division is
            // floating-point: 800 by 600 gives about 1.333 rather than the integer 1.
            Camera cam = new Camera
            {
                Fov = (float)Math.PI / 4,
                AspectRatio = (float)Width / Height,
                NearPlaneZ = 1.0f,
                FarPlaneZ = 10000,
                UpItem = { Position = new Vector3(0.0f, 1.0f, 0.0f) },
                SwingBaseDefinition =
                {
                    Position =
                    {
                        X = { Swinging = true, Inverted = true, Force = 0.2f },
                        Y = { Swinging = true, Force = 0.4f },
                    },
                    Up =
                    {
                        X = { Swinging = true, Force = 0.01f },
                    },
                },
                SwingDirection = Camera.SwingDirectionType.Sin,
            };

            Scene.GetCurrentRoom().Cameras.SetCurrentCamera(cam);

            // The keyframes below target these same two items.
            room.Items.Add(cam.PositionItem);
            room.Items.Add(cam.TargetItem);

            ItemSelector group = new ItemSelector();
            ItemSelector next = new ItemSelector();

            // start puts the position item at z=10. c puts it at z=80 and is built with start as
            // its extra argument. t puts the target item at the origin.
            var start = new Keyframe(cam.PositionItem,
                new Keyframe.Placement2(new Vector3(0f, 0f, 10f), default(Vector3)));
            var c = new Keyframe(cam.PositionItem,
                new Keyframe.Placement2(new Vector3(0f, 0f, 80f), default(Vector3)), start);
            var t = new Keyframe(cam.TargetItem,
                new Keyframe.Placement2(default(Vector3), default(Vector3)));

            // Frame 0 holds c and t, and frame 25 holds start. The camera position is therefore
            // set to z=80 at frame 0 and to z=10 at frame 25, with the target at the origin.
            group.frameIndex = 0;
            group.items.AddKey(c);
            group.items.AddKey(t);
            next.frameIndex = 25;
            next.items.AddKey(start);
            room.Slots.InsertSorted(group);
            room.Slots.InsertSorted(next);
        }

        void EmptyHook() { }

        /// <summary>
        /// Dispose and unload all the resources loaded.
        /// </summary>
        void DisposeResources()
        {
            // Each resource is disposed only when non-null, so this also runs after a partial load
            // that left some fields unassigned.
            lock (renderLock2)
            {
                if (graphicsDevice != null)
                    graphicsDevice.Dispose();
                if (effect != null)
                    effect.Dispose();
                if (sprite != null)
                    sprite.Dispose();
                if (modelMesh != null)
                    modelMesh.Dispose();
                if (backgroundTexture != null)
                    backgroundTexture.Dispose();
                if (shadowTexture != null)
                    shadowTexture.Dispose();
                if (reflectionTexture != null)
                    reflectionTexture.Dispose();
                if (highlightTexture != null)
                    highlightTexture.Dispose();
                if (borderTexture2 != null)
                    borderTexture2.Dispose();
                if (overlayTexture != null)
                    overlayTexture.Dispose();
                if (boxMesh != null)
                    boxMesh.Dispose();
            }
        }

        /// <summary>
        /// Tests whether the device is lost or should be reset.
        /// </summary>
        void CheckDeviceState()
        {
            // The flag is cleared first so that it reflects only this call's test.
            needsDeviceReset = false;
            var r = graphicsDevice.TestCooperativeLevel();
            // Failures other than DeviceLost and DeviceNotReset leave the flag false and trigger
            // nothing.
            if (r.IsFailure)
            {
                if (r == SlimDX.Direct3D9.Error.DeviceLost)
                    needsDeviceReset = true;
                else if (r == SlimDX.Direct3D9.Error.DeviceNotReset)
                    ResetDevice();
            }
        }

        void RaiseRefreshRequested() { RefreshRequested(this, EventArgs.Empty); }

        #endregion
    }
}
