/*
 * Defines two vertex layouts for Direct3D 9 through SlimDX, each pairing a flexible vertex format
 * constant with a struct whose fields follow that format's element order. The structs use the
 * default sequential layout of plain float fields, so Marshal.SizeOf gives their byte size.
 * Accessors convert between the loose fields and SlimDX vectors.
 */
namespace GraphicsVertices;

using SlimDX;
using SlimDX.Direct3D9;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal static class VertexFormats
{
    /// <summary>
    /// Screen-space vertex: PositionRhw marks X, Y, Z and Rhw as already transformed, followed by
    /// one U, V pair.
    /// </summary>
    public struct TransformedVertex
    {
        public const VertexFormat Format = VertexFormat.PositionRhw | VertexFormat.Texture1;
        public float X;
        public float Y;
        public float Z;
        public float Rhw;
        public float TextureU;
        public float TextureV;
        /// <summary>
        /// Field order X, Y, Z, Rhw, U, V must stay as is, since the format reads memory in that
        /// sequence.
        /// </summary>
        public TransformedVertex(float xvalue, float yvalue, float zvalue, float rhwvalue, float u, float v)
        {
            this.X = xvalue;
            this.Y = yvalue;
            this.Z = zvalue;
            this.Rhw = rhwvalue;
            this.TextureU = u;
            this.TextureV = v;
        }

        /// <summary>
        /// The vector's W fills Rhw, so (10, 20, 0.5, 1) gives X 10, Y 20, Z 0.5 and Rhw 1.
        /// </summary>
        public TransformedVertex(Vector4 value, float u, float v) : this(value.X, value.Y, value.Z, value.W, u, v)
        {
        }

        [SpecialName]
        public Vector4 GetPosition()
        {
            float y = this.Y;
            float z = this.Z;
            return new Vector4(this.X, y, z, this.Rhw);
        }

        [SpecialName]
        public void SetPosition(Vector4 value)
        {
            this.X = value.X;
            this.Y = value.Y;
            this.Z = value.Z;
            this.Rhw = value.W;
        }

        /// <summary>
        /// Six floats of four bytes each give 24.
        /// </summary>
        [SpecialName]
        public static int GetSize()
        {
            return Marshal.SizeOf(typeof(TransformedVertex));
        }

        public override string ToString()
        {
            // The format string is decoded from Base64 on every call and filled with the six
            // fields in declaration order.
            return string.Format(Utilities.FromBase64Unicode("WAA6ACAAewAwAH0ALAAgAFkAOgAgAHsAMQB9ACwAIABaADoAIAB7ADIAfQAsACAAUgBoAHcAOgAgAHsAMwB9ACwAIABUAHUAOgAgAHsANAB9ACwAIABUAHYAOgAgAHsANQB9AA=="), new object[] { this.X, this.Y, this.Z, this.Rhw, this.TextureU, this.TextureV });
        }
    }

    /// <summary>
    /// Untransformed vertex with a position, a normal and one texture coordinate pair, stored in
    /// that order as the format requires.
    /// </summary>
    public struct PositionNormalTextureVertex
    {
        public const VertexFormat Format = VertexFormat.Position | VertexFormat.Normal | VertexFormat.Texture1;
        public float X;
        public float Y;
        public float Z;
        public float NormalX;
        public float NormalY;
        public float NormalZ;
        public float TextureU;
        public float TextureV;
        /// <summary>
        /// Takes position and normal as vectors and spreads their components into the eight-float
        /// constructor.
        /// </summary>
        public PositionNormalTextureVertex(Vector3 pos, Vector3 nor, float u, float v) : this(pos.X, pos.Y, pos.Z, nor.X, nor.Y, nor.Z, u, v)
        {
        }

        public PositionNormalTextureVertex(float xvalue, float yvalue, float zvalue, float nxvalue, float nyvalue, float nzvalue, float u, float v)
        {
            this.X = xvalue;
            this.Y = yvalue;
            this.Z = zvalue;
            this.NormalX = nxvalue;
            this.NormalY = nyvalue;
            this.NormalZ = nzvalue;
            this.TextureU = u;
            this.TextureV = v;
        }

        [SpecialName]
        public Vector3 GetNormal()
        {
            float nx = this.NormalX;
            float ny = this.NormalY;
            float nz = this.NormalZ;
            return new Vector3(nx, ny, nz);
        }

        [SpecialName]
        public void SetNormal(Vector3 value)
        {
            this.NormalX = value.X;
            this.NormalY = value.Y;
            this.NormalZ = value.Z;
        }

        [SpecialName]
        public Vector3 GetPosition()
        {
            float y = this.Y;
            float z = this.Z;
            return new Vector3(this.X, y, z);
        }

        [SpecialName]
        public void SetPosition(Vector3 value)
        {
            this.X = value.X;
            this.Y = value.Y;
            this.Z = value.Z;
        }

        /// <summary>
        /// Eight floats of four bytes each give 32.
        /// </summary>
        [SpecialName]
        public static int GetSize()
        {
            return Marshal.SizeOf(typeof(PositionNormalTextureVertex));
        }

        public override string ToString()
        {
            // As above, the decoded format string takes the eight fields in declaration order.
            return string.Format(Utilities.FromBase64Unicode("WAA6ACAAewAwAH0ALAAgAFkAOgAgAHsAMQB9ACwAIABaADoAIAB7ADIAfQAsACAATgB4ADoAIAB7ADMAfQAsACAATgB5ADoAIAB7ADQAfQAsACAATgB6ADoAIAB7ADUAfQAsACAAVAB1ADoAIAB7ADYAfQAsACAAVAB2ADoAIAB7ADcAfQA="), new object[] { this.X, this.Y, this.Z, this.NormalX, this.NormalY, this.NormalZ, this.TextureU, this.TextureV });
        }
    }
}
