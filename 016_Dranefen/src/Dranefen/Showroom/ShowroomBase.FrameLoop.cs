/*
 * Drives the showroom's keyframe animation and its redraws. Start launches a thread running
 * RunUpdateLoop, which calls UpdateFrame on the control's own thread through Invoke, then sleeps
 * 10 ms, for as long as a frame is wanted; otherwise it blocks on readyEvent until UpdateScene
 * signals it. UpdateFrame works under renderLock. It derives the current frame from wall-clock
 * ticks, moves each item between its keyframe and the next one with an eased ratio, and then calls
 * Render. When the position passes LastFrame, the room is cleared and redraws continue only while
 * the camera swings.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using SlimDX;
using Dranefen.General;
using Items;

namespace Dranefen.Showroom
{
    public partial class ShowroomBase : Control, ITextureManager
    {
        /// <summary>
        /// Renders the scene once.
        /// </summary>
        private void UpdateFrame(object sender, EventArgs e)
        {
            var room = Scene.CurrentRoom();

            lock (renderLock)
            {
                Camera currentCamera = room.Cameras.CurrentCamera;

                int frame = room.Position;
                // Positions up to LastFrame mean the animation is still playing. Position is
                // pushed to LastFrame + 1 after the last frame, which sends the next call into the
                // finishing branch.
                if (frame <= room.LastFrame)
                {
                    // formationIndex holds the TickCount at which the animation began, and zero
                    // means not yet started. The first frame stamps it, and every later frame
                    // measures elapsed time from it.
                    if (formationIndex == 0)
                        formationIndex = Environment.TickCount;

                    animating = true;

                    for (int i = 0; i < room.Slots.Count; i++)
                    {
                        var selector = room.Slots.GetSlot(i);
                        // Slots that start after the current frame are skipped. Every earlier slot
                        // is visited in index order, so a later slot can overwrite an item set by
                        // an earlier one.
                        if (selector == null || selector.frameIndex > frame)
                            continue;

                        for (int k = 0; k < selector.items.Count; k++)
                        {
                            var key = selector.items.GetKeyAt(k);

                            Item target = key.Target;

                            // A dragged item keeps the transform the user gave it. Only its world
                            // matrix is rebuilt below.
                            if (key.Next != null && !target.Dragged)
                            {
                                var nextOwner = key.Next.GetOwner();

                                // A key only acts while its next key lies at or after the current
                                // frame. Once the next key is in the past, this key leaves the
                                // item to a later slot.
                                if (nextOwner.frameIndex >= frame)
                                {
                                    Vector3 nextPosition = key.Next.Placement.Position, nextRotation = key.Next.Placement.Rotation, nextScale = key.Next.Placement.Scale;
                                    short nextAlpha = key.Next.Placement.Alpha;

                                    float elapsed = frame - selector.frameIndex;

                                    int nextFrame = nextOwner.frameIndex;

                                    // Linear progress between the two slots. For example, a slot
                                    // at frame 10, a next slot at 30 and a current frame of 15
                                    // give 5 / 20 = 0.25 before easing.
                                    float ratio = elapsed / (nextFrame - selector.frameIndex);

                                    Tween.TweenType ease;
                                    // The key's own tween wins only when it differs from the
                                    // room's and is neither default nor Linear. A key set to
                                    // Linear therefore still uses the room's tween.
                                    if (key.OwnTween != room.Tween && key.OwnTween != default(Tween.TweenType) && key.OwnTween != Tween.TweenType.Linear)
                                        ease = key.OwnTween;
                                    else
                                    {
                                        ease = room.Tween;
                                    }

                                    int numberOfTimes;
                                    // A force of zero, or one equal to the room's, falls back to
                                    // room.TweenForce.
                                    if (key.Force != room.TweenForce && key.Force != 0)
                                        numberOfTimes = key.Force;
                                    else
                                        numberOfTimes = room.TweenForce;

                                    ratio = Tween.Ease(ease, ratio, numberOfTimes);

                                    // interpolate position
                                    if (key.Placement.Position != nextPosition)
                                        target.Position = key.Placement.Position + ratio * (nextPosition - key.Placement.Position);

                                    // interpolate rotation
                                    if (key.Placement.Rotation != nextRotation)
                                    {
                                        Vector3 angle = nextRotation - key.Placement.Rotation;
                                        // Middle keys force each angle delta to be non-negative by
                                        // adding a full turn. For example, -0.5 becomes about 5.78
                                        // rad. End keys force each delta to be non-positive in the
                                        // same way.
                                        if (key.Phase == Keyframe.KeyPhase.Middle)
                                        {
                                            if (angle.X < 0)
                                                angle.X += (float)(2 * Math.PI);
                                            if (angle.Y < 0)
                                                angle.Y += (float)(2 * Math.PI);
                                            if (angle.Z < 0)
                                                angle.Z += (float)(2 * Math.PI);
                                        }
                                        else if (key.Phase == Keyframe.KeyPhase.End)
                                        {
                                            if (angle.X > 0)
                                                angle.X -= (float)(2 * Math.PI);
                                            if (angle.Y > 0)
                                                angle.Y -= (float)(2 * Math.PI);
                                            if (angle.Z > 0)
                                                angle.Z -= (float)(2 * Math.PI);
                                        }
                                        else
                                        {
                                            // Any other phase takes the shortest way round. The C#
                                            // remainder keeps the sign of the delta, so it lies
                                            // within (-2π, 2π), and one more correction brings it
                                            // into [-π, π]. For example, 5.5 rad stays 5.5 after
                                            // the remainder and becomes about -0.78.
                                            var change = nextRotation - key.Placement.Rotation;
                                            change.X %= (float)(2 * Math.PI);
                                            change.Y %= (float)(2 * Math.PI);
                                            change.Z %= (float)(2 * Math.PI);
                                            if (change.X > Math.PI)
                                                change.X -= (float)(2 * Math.PI);
                                            if (change.X < -Math.PI)
                                                change.X += (float)(2 * Math.PI);
                                            if (change.Y > Math.PI)
                                                change.Y -= (float)(2 * Math.PI);
                                            if (change.Y < -Math.PI)
                                                change.Y += (float)(2 * Math.PI);
                                            if (change.Z > Math.PI)
                                                change.Z -= (float)(2 * Math.PI);
                                            if (change.Z < -Math.PI)
                                                change.Z += (float)(2 * Math.PI);

                                            angle = change;
                                        }
                                        target.Rotation = key.Placement.Rotation + ratio * angle;
                                    }

                                    // interpolate scale
                                    if (key.Placement.Scale != nextScale)
                                    {
                                        target.Scale = key.Placement.Scale + ratio * (nextScale - key.Placement.Scale);
                                    }

                                    // interpolate alpha
                                    target.Alpha = (short)(key.Placement.Alpha + (nextAlpha - key.Placement.Alpha) * ratio);
                                }
                            }
                            else if (!target.Dragged)
                            {
                                // A key with no next key holds its item at its own placement.
                                target.Position = key.Placement.Position;
                                target.Rotation = key.Placement.Rotation;
                                target.Scale = key.Placement.Scale;
                                target.Alpha = key.Placement.Alpha;
                            }

                            // Runs for every visited key, dragged items included, so the matrix
                            // follows whatever transform the item now has.
                            target.SetWorldMatrix();
                        }
                    }

                    // Exactly at LastFrame, the position steps one past it so the next call
                    // finishes the animation. Otherwise the position comes from elapsed time, and
                    // frames may be skipped. For example, 500 ms at fpsValue 30 gives frame 15.
                    // Clamping to LastFrame makes sure the last frame is drawn once.
                    if (room.Position == room.LastFrame)
                    {
                        room.Position++;
                    }
                    else
                    {
                        float elapsedTicks = Environment.TickCount - formationIndex;
                        room.Position = (int)(elapsedTicks * fpsValue / 1000f);
                        if (room.Position > room.LastFrame)
                            room.Position = room.LastFrame;
                    }

                    isRendering = true;
                }
                else
                {
                    // if animation ends
                    room.Clear();
                    // Clearing the start stamp lets the next animation time itself afresh.
                    formationIndex = 0;
                    animating = false;

                    // if it is swinging
                    if (currentCamera.SwingBaseDefinition.IsSwinging)
                        isRendering = true;
                    else
                        isRendering = false;
                }
            }

            // Runs on every call, including the call that ends the animation.
            Render();
        }


        private void RunUpdateLoop()
        {
            if (DesignMode)
                return;

            while (true)
            {
                // check if started
                if ((Created && Visible && Enabled && isRendering) || deviceReady || IsFullScreen2 || needsDeviceReset)
                {
                    // Clearing the request means each UpdateScene call yields a single extra
                    // frame.
                    deviceReady = false;

                    EventHandler handler = UpdateFrame;

                    // Invoke runs UpdateFrame on the control's thread and blocks this thread until
                    // it returns, so frames never overlap.
                    Invoke(handler);

                    Thread.Sleep(10);
                }
                else
                {
                    // With nothing to draw, the thread parks here until UpdateScene sets the
                    // event.
                    readyEvent.Reset();

                    readyEvent.WaitOne();
                }
            }
        }

        /// <summary>
        /// Renders scene once.
        /// </summary>
        public void UpdateScene()
        {
            // The flag is set before the event, so the woken loop already sees the request.
            deviceReady = true;
            readyEvent.Set();
        }

        public void Start()
        {
            // One loop thread at a time: while it runs, a later call keeps it (Stop ends it).
            if (DesignMode || (renderThread != null && renderThread.IsAlive))
                return;

            renderThread = new Thread(new ThreadStart(RunUpdateLoop));
            renderThread.Start();
        }

        public void Stop()
        {
            if (renderThread != null)
            {
                // renderThread is kept after Abort, and Start checks IsAlive rather than null
                // before starting again.
                renderThread.Abort();
            }
        }
    }
}
