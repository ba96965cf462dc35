/*
 * Draws one frame of the showroom on a SlimDX Direct3D9 device. Render returns early when not
 * initialized, after a stored error, or with no current room. Otherwise, under renderLock2, it
 * clears the target and begins the scene. It then sets up either the effect path or the
 * fixed-function path and draws the sky box, the boards and their thumbnails, the dragged items
 * and the overlays. Present runs outside the lock and handles a lost device; Draw2D comes last.
 * The pixelShaderSupported field picks the path in both methods.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using SlimDX.Windows;
using SlimDX;
using SlimDX.Direct3D9;

namespace Dranefen.Showroom
{
    public partial class ShowroomBase:Control, ITextureManager
    {
        /// <summary>
        /// Reads and writes the debuggerAttached field directly; setting it changes nothing else.
        /// </summary>
        public bool ShowDeviceDiagnostics { get { return debuggerAttached; } set { debuggerAttached = value; } }

        private void Render()
        {
            if (!isInitialized)
                return;

            // lastError is set when Present fails with an error other than device loss, and from
            // then on every call returns here.
            if (!string.IsNullOrEmpty(lastError))
                return;

            var room = Scene.GetCurrentRoom();
            Camera cam = room?.Cameras.CurrentCamera;
            if (room == null)
                return;

            // CheckDeviceState sets needsDeviceReset while the device is lost; checking again here
            // lets it reset the device once the device reports DeviceNotReset.
            if (needsDeviceReset)
                CheckDeviceState();

            // DisposeResources takes the same lock, so the device is not disposed mid-frame; the
            // finally releases it even if a draw throws.
            Monitor.Enter(renderLock2);
            try
            {
                // Depth is cleared to 1.0, the far plane, so the first geometry drawn at any pixel
                // passes the LessEqual test.
                var clearFlags = ClearFlags.Target | ClearFlags.ZBuffer;
                Color4 clearColor = (Color4)BackColor;
                float depth = 1.0f;
                int stencil = 0;
                graphicsDevice.Clear(clearFlags, clearColor, depth, stencil);
                graphicsDevice.BeginScene();

                Vector3 vEyePt = cam.Position;
                float xCenter = 1.0f;
                CurrentCamera.UpdateMatrices();
                // With pixel shaders the effect gets its values; otherwise the fixed pipeline gets
                // a light at the eye and the camera's view and projection transforms.
                if (pixelShaderSupported)
                {
                    graphicsDevice.VertexDeclaration = vertexDeclaration;
                    effect.SetValue("gWorld", ToVector4(vEyePt));
                    effect.SetValue(Utilities.FromBase64Unicode("TABpAGcAaAB0AFAAbwB3AGUAcgA="), xCenter);
                    effect.SetValue(Utilities.FromBase64Unicode("QwBhAG0AZQByAGEAVgBpAGUAdwBQAHIAbwBqAGUAYwB0AGkAbwBuAA=="), cam.ViewMatrix * cam.ProjectionMatrix);
                    effect.SetValue(Utilities.FromBase64Unicode("VABlAHgAdAB1AHIAZQBkAA=="), true);
                    effect.Technique = Utilities.FromBase64Unicode("UwBoAGEAZABvAHcAZQBkAFMAYwBlAG4AZQA=");
                    effect.Begin(FX.None);
                    // These calls are matched by EndPass and End after all drawing, so every draw
                    // in between uses pass 0.
                    effect.BeginPass(0);
                }
                else
                {
                    defaultLight.Position = vEyePt;
                    graphicsDevice.SetLight(0, defaultLight);
                    graphicsDevice.SetTextureStageState(0, TextureStage.ColorArg0, TextureArgument.Diffuse);
                    graphicsDevice.SetTextureStageState(0, TextureStage.ColorArg1, TextureArgument.Texture);
                    // Modulate multiplies the texture by the lit diffuse colour, and the alpha
                    // stage does the same, so vertex alpha fades textured geometry.
                    graphicsDevice.SetTextureStageState(0, TextureStage.ColorOperation, TextureOperation.Modulate);
                    graphicsDevice.SetTextureStageState(0, TextureStage.AlphaArg0, TextureArgument.Diffuse);
                    graphicsDevice.SetTextureStageState(0, TextureStage.AlphaArg1, TextureArgument.Texture);
                    graphicsDevice.SetTextureStageState(0, TextureStage.AlphaOperation, TextureOperation.Modulate);
                    graphicsDevice.SetTransform(TransformState.Projection, cam.ProjectionMatrix);
                    graphicsDevice.SetTransform(TransformState.View, cam.ViewMatrix);
                }

                // Drawn before the boards; DrawSkyBox restores ZFunc to LessEqual when it
                // finishes.
                DrawSkyBox();

                graphicsDevice.VertexFormat = VertexFormat.Position | VertexFormat.Normal | VertexFormat.Texture1;
                // Binds the shared vertex buffer with the vertex struct's size as stride for the
                // board and thumbnail draws.
                graphicsDevice.SetStreamSource(0, vertexBuffer, 0, GraphicsVertices.VertexFormats.PositionNormalTextureVertex.GetSize());

                for (int i = 0; i < Boards.Count; i++)
                {
                    // Draw order comes from the layout engine's GetIndex rather than list order.
                    Board board = Boards[Boards.CurrentLayoutEngine.GetIndex(i)];
                    // A board outside the current room, or fully transparent, is skipped along
                    // with all of its thumbnails.
                    if (room.Items.IsItemInList(board) && board.Alpha > 0)
                    {
                        DrawBoard(board);
                        for (int v = 0; v < board.Thumbnails.Count; v++)
                        {
                            Thumbnail branch = board.Thumbnails[v];
                            // Dragged thumbnails are left out here and drawn by the next loop,
                            // after every board.
                            if (branch.Alpha > 0 && !branch.Dragged)
                                DrawThumbnail(branch);
                        }
                    }
                }

                for (int i = 0; i < DraggedItems.Count; i++)
                {
                    Thumbnail drag = DraggedItems[i];
                    DrawThumbnail(drag);
                }
                DrawSelectedThumbnail();
                DrawSelectionBorder();
                DrawMemoryStats();
                if (pixelShaderSupported)
                {
                    effect.EndPass();
                    effect.End();
                }
                graphicsDevice.EndScene();
            }
            finally
            {
                Monitor.Exit(renderLock2);
            }

            try
            {
                // Presented outside the lock, once the scene has ended.
                graphicsDevice.Present();
            }
            catch (Direct3D9Exception e)
            {
                // Device loss goes through CheckDeviceState; any other Direct3D error is stored
                // and a repaint is requested.
                if (e.ResultCode == Error.DeviceLost || e.ResultCode == Error.DeviceNotReset)
                {
                    CheckDeviceState();
                }
                else
                {
                    lastError = e.Message;
                    Invalidate();
                }
            }
            catch (Exception e)
            {
                CheckDeviceState();
            }

            // Runs even when Present failed.
            Draw2D();
        }

        private void DrawSkyBox()
        {
            if (!ShowSkyBox)
                return;

            // The mesh is loaded on first use if it is not present yet.
            if (modelMesh == null)
            {
                LoadModelMesh();
            }
            // With Always, the sky box passes the depth test wherever it is drawn.
            graphicsDevice.SetRenderState(RenderState.ZFunc, Compare.Always);
            // Scales by 60 on each axis, so a vertex at (1, 0, 0) lands at (60, 0, 0); the fixed
            // path also turns it a quarter turn about Y.
            var mat = Matrix.Scaling(60.0f, 60.0f, 60.0f);
            if (pixelShaderSupported)
            {
                effect.SetValue("ShadowedTexture", false);
                effect.SetValue(Utilities.FromBase64Unicode("VwBvAHIAbABkAA=="), mat);
            }
            else
            {
                graphicsDevice.SetTransform(TransformState.World, Matrix.RotationY(-(float)(Math.PI / 2)) * mat);
                graphicsDevice.SetTextureStageState(0, TextureStage.ColorArg1, TextureArgument.Texture);
                graphicsDevice.SetTextureStageState(0, TextureStage.ColorOperation, TextureOperation.SelectArg1);
                graphicsDevice.SetRenderState(RenderState.Lighting, false);
            }
            for (int iMaterial = 0; iMaterial < materials.Length; iMaterial++)
            {
                Texture tex = null;
                // Subsets 0 and 5 take textures[0] and 1 to 4 take textures[1]; any other index
                // draws with a null texture.
                switch (iMaterial)
                {
                    case 0:
                    case 5:
                        tex = textures[0];
                        break;
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        tex = textures[1];
                        break;
                }
                if (pixelShaderSupported)
                {
                    effect.SetValue(Utilities.FromBase64Unicode("QwBvAGwAbwByAGUAZABUAGUAeAB0AHUAcgBlAA=="), (BaseTexture)tex);
                    // Needed because the texture changes while a pass is already active.
                    effect.CommitChanges();
                }
                else
                {
                    graphicsDevice.Material = materials[iMaterial];
                    graphicsDevice.SetTexture(0, tex);
                }
                modelMesh.DrawSubset(iMaterial);
            }
            // Restores texturing and lighting for the board draws that follow.
            if (pixelShaderSupported)
                effect.SetValue("Textured", true);
            else
            {
                graphicsDevice.SetRenderState(RenderState.Lighting, true);
                graphicsDevice.SetTextureStageState(0, TextureStage.ColorOperation, TextureOperation.Modulate);
            }
            graphicsDevice.SetRenderState(RenderState.ZFunc, Compare.LessEqual);
        }
    }
}
