/*
 * Draws one showroom board with Direct3D 9 through SlimDX, using either the shader effect or
 * fixed-function device state as chosen by pixelShaderSupported. It scales unit geometry by the
 * board size and then applies the board's world matrix. It then draws the front face (background,
 * or shadow if none), the reflection face, the untextured remaining faces, a selection overlay,
 * and finally a text strip. The vertex ranges drawn imply a buffer with faces at fixed offsets,
 * and the texture draws take loadLock or cacheLock.
 */
using System.Drawing;
using System.Windows.Forms;
using SlimDX;
using SlimDX.Direct3D9;

namespace Dranefen.Showroom {
    public partial class ShowroomBase : Control, ITextureManager {
        private void DrawBoard(Board board) {
            Material material = new Material();

            short alpha = board.Alpha;

            float width  = 1.0f * Boards.BoardWidth;
            float height = 1.0f * Boards.BoardHeight;

            // Scaling comes before the board's world matrix, so the unit-sized geometry is resized
            // in its own space and only then placed and oriented.
            Matrix m = Matrix.Scaling(width, height, Boards.BoardDepth) * board.WorldMatrix;

            Texture texture = board.BackgroundTexture;

            if (pixelShaderSupported) {
                // These effect values are not committed here; they reach the device with the
                // CommitChanges call before the first draw below.
                effect.SetValue(Utilities.FromBase64Unicode(""), m);
                effect.SetValue(Utilities.FromBase64Unicode("QwBvAGwAbwByAA=="), new Vector4(board.Color.R, board.Color.G, board.Color.B, 0.0f));
                effect.SetValue(Utilities.FromBase64Unicode(""), true);
                effect.SetValue(Utilities.FromBase64Unicode("QQBsAHAAaABhAA=="), (int)alpha);
            } else {
                // Color.FromArgb throws unless alpha is between 0 and 255, so board.Alpha must
                // stay in that range on this path.
                material.Ambient = new Color4(Color.FromArgb(alpha, Color.Black));
                material.Specular = new Color4(Color.FromArgb(alpha, Color.White));
                material.Diffuse = new Color4(Color.FromArgb(alpha, Color.White));
                graphicsDevice.Material = material;
                graphicsDevice.SetTransform(TransformState.World, m);
            }

            // The Disposed check and the draw that uses the texture run inside one locked section
            // on loadLock.
            lock (loadLock) {
                if (texture != null && !texture.Disposed) {
                    if (pixelShaderSupported) {
                        effect.SetValue(Utilities.FromBase64Unicode("VABlAHgAdAB1AHIAZQBkAA=="), true);
                        effect.SetValue(Utilities.FromBase64Unicode("QwBvAGwAbwByAGUAZABUAGUAeAB0AHUAcgBlAA=="), texture);
                        // CommitChanges pushes parameter changes made while a pass is active so
                        // the next draw sees them.
                        effect.CommitChanges();
                    } else {
                        graphicsDevice.SetTexture(0, texture);
                    }
                } else {
                    // A missing or disposed background texture falls back to shadowTexture, so the
                    // front face is still drawn.
                    if (pixelShaderSupported) {
                        effect.SetValue("Textured", true);
                        effect.SetValue(Utilities.FromBase64Unicode("QwBvAGwAbwByAGUAZABUAGUAeAB0AHUAcgBlAA=="), shadowTexture);
                        effect.CommitChanges();
                    } else {
                        graphicsDevice.SetTexture(0, shadowTexture);
                    }
                }

                // Starting at vertex 0, two triangles use vertices 0 to 5, which make the front
                // quad.
                graphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
            }

            if (pixelShaderSupported) {
                effect.SetValue("Textured", true);
                effect.SetValue(Utilities.FromBase64Unicode("QwBvAGwAbwByAGUAZABUAGUAeAB0AHUAcgBlAA=="), reflectionTexture);
                effect.CommitChanges();
            } else {
                graphicsDevice.SetTexture(0, reflectionTexture);
            }

            // Vertices 30 to 35 (two triangles) make the reflection quad.
            graphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 30, 2);

            if (pixelShaderSupported) {
                effect.SetValue("Textured", false);
                effect.CommitChanges();
            } else {
                graphicsDevice.SetTexture(0, null);
            }

            // Eight triangles from vertex 6 use vertices 6 to 29, the faces drawn without a
            // texture.
            graphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 6, 8);

            // The overlay is drawn over both the front and reflection quads, still using the board
            // matrix in m.
            if (board.Selected) {
                if (pixelShaderSupported) {
                    effect.SetValue("Textured", true);
                    effect.SetValue(Utilities.FromBase64Unicode("QwBvAGwAbwByAGUAZABUAGUAeAB0AHUAcgBlAA=="), overlayTexture);
                    effect.CommitChanges();
                } else {
                    graphicsDevice.SetTexture(0, overlayTexture);
                }

                graphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
                graphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 30, 2);
            }

            lock (cacheLock) {
                if (board.TextTexture != null) {
                    if (!board.TextTexture.Disposed) {
                        // The text strip is 10 units wide and as tall as the area above the
                        // thumbs. For example, BoardHeight 100 and ThumbsArea.Top 0.2 give height
                        // 20 and y = 100·0.5·0.8 = 40.
                        width = 10.0f;
                        height = (float)(Boards.BoardHeight * board.ThumbsArea.Top);

                        float x = 0.0f;
                        float y = 0.0f;
                        float z = 0.0f;

                        x = (board.BoardCollection.BoardWidth - 10.0f) * 0.5f;
                        y = (float)(board.BoardCollection.BoardHeight * 0.5f * (1 - board.ThumbsArea.Top));

                        // The small z offset moves the strip off the board's surface plane.
                        z = 0.01f;

                        Matrix x2 = Matrix.Scaling(width, height, Boards.BoardDepth) * Matrix.Translation(x, y, z);

                        Matrix world = x2 * board.WorldMatrix;

                        // From here on, m holds the text strip's matrix and no longer holds the
                        // board's matrix.
                        m = world;

                        if (pixelShaderSupported) {
                            effect.SetValue(Utilities.FromBase64Unicode("VwBvAHIAbABkAA=="), m);
                        } else {
                            graphicsDevice.SetTransform(TransformState.World, m);
                        }

                        if (pixelShaderSupported) {
                            effect.SetValue("Textured", true);
                            effect.SetValue(Utilities.FromBase64Unicode("QwBvAGwAbwByAGUAZABUAGUAeAB0AHUAcgBlAA=="), board.TextTexture);
                            effect.CommitChanges();
                        } else {
                            graphicsDevice.SetTexture(0, board.TextTexture);
                        }

                        // The strip reuses the front quad's vertices 0 to 5 with the new
                        // transform.
                        graphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
                    }
                }
            }
        }
    }
}
