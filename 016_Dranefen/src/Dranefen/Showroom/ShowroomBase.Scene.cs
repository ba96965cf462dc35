/*
 * Builds the Direct3D 9 resources the showroom control draws with, all stored in fields of this
 * partial class. InitializeScene writes a 36-vertex textured unit cube into lightSlots and copies
 * it into a managed vertex buffer. It then loads an embedded mesh and, only when pixel shaders are
 * supported, an embedded effect. Next it declares the vertex layout, creates six textures, a
 * sprite and a thin box mesh, and calls RebuildBoardMesh last. graphicsDevice must be set before
 * InitializeScene runs, because every resource here is created on it.
 */
using System.IO;
using System.Drawing.Imaging;
using SlimDX;
using SlimDX.Direct3D9;
using GraphicsVertices;

namespace Dranefen.Showroom
{
    public partial class ShowroomBase : System.Windows.Forms.Control, ITextureManager
    {
        /// <summary>
        /// Reads the mesh bytes from embedded resources; the materials and textures fields are
        /// passed by ref, so the loader can replace them along with returning the mesh.
        /// </summary>
        private void LoadModelMesh()
        {
            byte[] modelBytes = Properties.Resources.GetSkyBoxMeshBytes();
            this.modelMesh = LoadMeshWithFallbackTextures(modelBytes, ref this.materials, ref this.textures);
        }

        private void InitializeScene()
        {
            // The cube is one unit on each side and centred on the origin, so every corner
            // coordinate is ±0.5.
            float width = 1.0f,
                  height = 1.0f,
                  depth = 1.0f;

            float Sx = 0.0f,
                  Sy = 0.0f,
                  Sz = 1.0f;

            Vector3 normal = new Vector3(Sx, Sy, Sz);

            Vector3 normalX = new Vector3(1, 0, 0),
                    normalZ = new Vector3(0, 0, -1),
                    normalY = new Vector3(0, 1, 0);

            float Nx = 0.0f,
                  Ny = -1.0f,
                  Nz = 0.0f;

            Vector3 normalNY = new Vector3(Nx, Ny, Nz);

            Vector3 normalNX = new Vector3(-1, 0, 0);

            // Despite the names, x is -0.5 and nx is +0.5, while y is +0.5 and ny is -0.5; z is
            // +0.5 and -z gives the back plane. For example, xny is (-0.5, -0.5, 0.5).
            float x = -width / 2.0f,
                  y = height / 2.0f,
                  z = depth / 2.0f,
                  nx = width / 2.0f,
                  ny = -height / 2.0f,
                  nz = depth / 2.0f;

            Vector3 xyz = new Vector3(x, y, z),
                    nxyz = new Vector3(nx, ny, nz),
                    nxy = new Vector3(nx, y, z),
                    nxyNZ = new Vector3(nx, y, -z),
                    xynxyNZ = new Vector3(x, y, -z),
                    xny = new Vector3(x, ny, z),
                    nxnynz = new Vector3(nx, ny, -z),
                    xnynz = new Vector3(x, ny, -z);

            // Each face is two triangles of three vertices, six entries per face and 36 in all, so
            // lightSlots needs at least 36 elements. This first face lies on z = +0.5 with normal
            // (0,0,1).
            this.lightSlots[0] = new VertexFormats.PositionNormalTextureVertex(xyz, normal, 1, 0);
            this.lightSlots[1] = new VertexFormats.PositionNormalTextureVertex(xny, normal, 1, 1);
            this.lightSlots[2] = new VertexFormats.PositionNormalTextureVertex(nxy, normal, 0, 0);
            this.lightSlots[3] = new VertexFormats.PositionNormalTextureVertex(xny, normal, 1, 1);
            this.lightSlots[4] = new VertexFormats.PositionNormalTextureVertex(nxyz, normal, 0, 1);
            this.lightSlots[5] = new VertexFormats.PositionNormalTextureVertex(nxy, normal, 0, 0);

            // Top face on y = +0.5 with normal (0,1,0); the texture coordinates span 0 to 1 across
            // the face.
            this.lightSlots[6] = new VertexFormats.PositionNormalTextureVertex(xynxyNZ, normalY, 0, 0);
            this.lightSlots[7] = new VertexFormats.PositionNormalTextureVertex(xyz, normalY, 0, 1);
            this.lightSlots[8] = new VertexFormats.PositionNormalTextureVertex(nxyNZ, normalY, 1, 0);
            this.lightSlots[9] = new VertexFormats.PositionNormalTextureVertex(xyz, normalY, 0, 1);
            this.lightSlots[10] = new VertexFormats.PositionNormalTextureVertex(nxy, normalY, 1, 1);
            this.lightSlots[11] = new VertexFormats.PositionNormalTextureVertex(nxyNZ, normalY, 1, 0);

            // Bottom face on y = -0.5 with normal (0,-1,0).
            this.lightSlots[12] = new VertexFormats.PositionNormalTextureVertex(xny, normalNY, 0, 0);
            this.lightSlots[13] = new VertexFormats.PositionNormalTextureVertex(xnynz, normalNY, 0, 1);
            this.lightSlots[14] = new VertexFormats.PositionNormalTextureVertex(nxyz, normalNY, 1, 0);
            this.lightSlots[15] = new VertexFormats.PositionNormalTextureVertex(xnynz, normalNY, 0, 1);
            this.lightSlots[16] = new VertexFormats.PositionNormalTextureVertex(nxnynz, normalNY, 1, 1);
            this.lightSlots[17] = new VertexFormats.PositionNormalTextureVertex(nxyz, normalNY, 1, 0);

            // Face on x = +0.5 with normal (1,0,0).
            this.lightSlots[18] = new VertexFormats.PositionNormalTextureVertex(nxyz, normalX, 0, 0);
            this.lightSlots[19] = new VertexFormats.PositionNormalTextureVertex(nxnynz, normalX, 0, 1);
            this.lightSlots[20] = new VertexFormats.PositionNormalTextureVertex(nxy, normalX, 1, 0);
            this.lightSlots[21] = new VertexFormats.PositionNormalTextureVertex(nxnynz, normalX, 0, 1);
            this.lightSlots[22] = new VertexFormats.PositionNormalTextureVertex(nxyNZ, normalX, 1, 1);
            this.lightSlots[23] = new VertexFormats.PositionNormalTextureVertex(nxy, normalX, 1, 0);

            // Face on x = -0.5 with normal (-1,0,0).
            this.lightSlots[24] = new VertexFormats.PositionNormalTextureVertex(xnynz, normalNX, 0, 0);
            this.lightSlots[25] = new VertexFormats.PositionNormalTextureVertex(xny, normalNX, 0, 1);
            this.lightSlots[26] = new VertexFormats.PositionNormalTextureVertex(xynxyNZ, normalNX, 1, 0);
            this.lightSlots[27] = new VertexFormats.PositionNormalTextureVertex(xny, normalNX, 0, 1);
            this.lightSlots[28] = new VertexFormats.PositionNormalTextureVertex(xyz, normalNX, 1, 1);
            this.lightSlots[29] = new VertexFormats.PositionNormalTextureVertex(xynxyNZ, normalNX, 1, 0);

            // Back face on z = -0.5; normalZ points along -z, which matches this plane.
            this.lightSlots[30] = new VertexFormats.PositionNormalTextureVertex(xnynz, normalZ, 0, 1);
            this.lightSlots[31] = new VertexFormats.PositionNormalTextureVertex(xynxyNZ, normalZ, 0, 0);
            this.lightSlots[32] = new VertexFormats.PositionNormalTextureVertex(nxnynz, normalZ, 1, 1);
            this.lightSlots[33] = new VertexFormats.PositionNormalTextureVertex(xynxyNZ, normalZ, 0, 0);
            this.lightSlots[34] = new VertexFormats.PositionNormalTextureVertex(nxyNZ, normalZ, 1, 0);
            this.lightSlots[35] = new VertexFormats.PositionNormalTextureVertex(nxnynz, normalZ, 1, 1);

            // The buffer is sized as per-vertex size times the array length, so it holds exactly
            // the contents of lightSlots.
            this.vertexBuffer = new VertexBuffer(this.graphicsDevice, VertexFormats.PositionNormalTextureVertex.GetSize() * this.lightSlots.Length, Usage.WriteOnly, VertexFormat.None, Pool.Managed);

            // Offset 0 with size 0 locks the whole buffer, and WriteRange copies the vertices in
            // array order.
            var stream = this.vertexBuffer.Lock(0, 0, LockFlags.None);
            stream.WriteRange(this.lightSlots);

            // The buffer must be unlocked before the device can use it for drawing.
            this.vertexBuffer.Unlock();

            LoadModelMesh();

            // When pixel shaders are unsupported, no effect is loaded here and the effect field is
            // left as it was.
            if (this.pixelShaderSupported)
            {
                byte[] effectBytes = Properties.Resources.GetEffectBytes();
                using (var effectStream = new MemoryStream(effectBytes))
                    this.effect = Effect.FromStream(this.graphicsDevice, effectStream, null, null, ShaderFlags.None, null);
            }

            // The offsets follow from the element sizes: the position is a Float3 of 12 bytes at
            // offset 0, so the normal starts at 12, and the texture coordinate starts at 24 after
            // a second 12-byte Float3. This layout has to match the field order of
            // PositionNormalTextureVertex.
            VertexElement[] elements =
            new VertexElement[]
            {
                new VertexElement(0, 0, DeclarationType.Float3, DeclarationMethod.Default, 
                    DeclarationUsage.Position, 0),
                new VertexElement(0, 12, DeclarationType.Float3, DeclarationMethod.Default, 
                    DeclarationUsage.Normal, 0),
                new VertexElement(0, 24, DeclarationType.Float2, DeclarationMethod.Default, 
                    DeclarationUsage.TextureCoordinate, 0),
                VertexElement.VertexDeclarationEnd
            };
            this.vertexDeclaration = new VertexDeclaration(this.graphicsDevice, elements);

            // Create our textures
            this.backgroundTexture = this.LoadTextureFromImage(Properties.Resources.GetBoardBackgroundBitmap(), ImageFormat.Jpeg, 0, Format.R8G8B8);
            // The three JPEG images become textures in a format without alpha, while the PNG
            // images below use A8R8G8B8, which keeps an alpha channel.
            this.shadowTexture = this.LoadTextureFromImage(Properties.Resources.GetBoardShadowBitmap(), ImageFormat.Jpeg, 0, Format.R8G8B8);
            this.reflectionTexture = this.LoadTextureFromImage(Properties.Resources.GetBoardReflectionBitmap(), ImageFormat.Jpeg, 0, Format.R8G8B8);
            this.highlightTexture = this.LoadTextureFromImage(Properties.Resources.GetCurrentThumbnailBitmap(), ImageFormat.Png, 1, Format.A8R8G8B8);
            this.borderTexture2 = this.LoadTextureFromImage(Properties.Resources.GetSelectedThumbnailBitmap(), ImageFormat.Png, 1, Format.A8R8G8B8);
            this.overlayTexture = this.LoadTextureFromImage(Properties.Resources.GetSelectedBoardBitmap(), ImageFormat.Png, 1, Format.A8R8G8B8);

            this.sprite = new Sprite(this.graphicsDevice);


            // The box has the cube's width and height, but its depth is only 0.1.
            this.boxMesh = Mesh.CreateBox(this.graphicsDevice, width, height, 0.1f);

            // Called last, after every other resource in this method has been created.
            RebuildBoardMesh();
        }
    }
}
