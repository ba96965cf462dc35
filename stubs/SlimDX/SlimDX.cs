// Stand-in for the SlimDX assembly (DirectX for .NET), which no registry serves here.
// It holds only the types and members that 016 (Dranefen.Showroom), 017 and 018 (DirectX slideshow engine) use.
// The math types (Vector2/3/4, Matrix, Color4, Project/Transform) do the real math (Direct3D conventions:
// row vectors, left-handed). Device, Texture, Sprite, Mesh, Effect, VertexBuffer and the like are plain
// stand-ins: they keep the state the callers set and let the code run, but draw nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace SlimDX
{
	public struct Vector2
	{
		public float X;
		public float Y;

		public Vector2(float x, float y) { X = x; Y = y; }
	}

	public struct Vector3
	{
		public float X;
		public float Y;
		public float Z;

		public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

		public static Vector3 Zero { get { return new Vector3(); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
		public static Vector3 operator *(float s, Vector3 v) { return new Vector3(s * v.X, s * v.Y, s * v.Z); }
		public static bool operator ==(Vector3 a, Vector3 b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object obj) { return obj is Vector3 && this == (Vector3)obj; }
		public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() << 2) ^ (Z.GetHashCode() >> 2); }

		internal static float Dot(Vector3 a, Vector3 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }
		internal static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
		}
		internal static Vector3 Normalize(Vector3 v)
		{
			float l = (float)Math.Sqrt(Dot(v, v));
			return l == 0 ? v : new Vector3(v.X / l, v.Y / l, v.Z / l);
		}

		/// <summary>Transforms (X, Y, Z, 1) by the matrix.</summary>
		public static Vector4 Transform(Vector3 v, Matrix m)
		{
			return new Vector4(
				v.X * m.M11 + v.Y * m.M21 + v.Z * m.M31 + m.M41,
				v.X * m.M12 + v.Y * m.M22 + v.Z * m.M32 + m.M42,
				v.X * m.M13 + v.Y * m.M23 + v.Z * m.M33 + m.M43,
				v.X * m.M14 + v.Y * m.M24 + v.Z * m.M34 + m.M44);
		}

		/// <summary>Projects a point from object space into the viewport (screen pixels, depth in MinZ..MaxZ).</summary>
		public static Vector3 Project(Vector3 v, SlimDX.Direct3D9.Viewport viewport, Matrix projection, Matrix view, Matrix world)
		{
			Vector4 c = Transform(v, world * view * projection);
			float w = c.W == 0 ? 1 : c.W;
			return new Vector3(
				viewport.X + (1f + c.X / w) * viewport.Width / 2f,
				viewport.Y + (1f - c.Y / w) * viewport.Height / 2f,
				viewport.MinZ + c.Z / w * (viewport.MaxZ - viewport.MinZ));
		}
	}

	public struct Vector4
	{
		public float X;
		public float Y;
		public float Z;
		public float W;

		public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
	}

	public struct Matrix
	{
		public float M11, M12, M13, M14;
		public float M21, M22, M23, M24;
		public float M31, M32, M33, M34;
		public float M41, M42, M43, M44;

		public static Matrix Identity
		{
			get { Matrix m = new Matrix(); m.M11 = m.M22 = m.M33 = m.M44 = 1; return m; }
		}

		float this[int r, int c]
		{
			get
			{
				switch (r * 4 + c)
				{
					case 0: return M11; case 1: return M12; case 2: return M13; case 3: return M14;
					case 4: return M21; case 5: return M22; case 6: return M23; case 7: return M24;
					case 8: return M31; case 9: return M32; case 10: return M33; case 11: return M34;
					case 12: return M41; case 13: return M42; case 14: return M43; default: return M44;
				}
			}
			set
			{
				switch (r * 4 + c)
				{
					case 0: M11 = value; break; case 1: M12 = value; break; case 2: M13 = value; break; case 3: M14 = value; break;
					case 4: M21 = value; break; case 5: M22 = value; break; case 6: M23 = value; break; case 7: M24 = value; break;
					case 8: M31 = value; break; case 9: M32 = value; break; case 10: M33 = value; break; case 11: M34 = value; break;
					case 12: M41 = value; break; case 13: M42 = value; break; case 14: M43 = value; break; default: M44 = value; break;
				}
			}
		}

		public static Matrix operator *(Matrix a, Matrix b)
		{
			Matrix r = new Matrix();
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					r[i, j] = a[i, 0] * b[0, j] + a[i, 1] * b[1, j] + a[i, 2] * b[2, j] + a[i, 3] * b[3, j];
			return r;
		}

		/// <summary>General inverse (Gauss-Jordan with partial pivoting); a singular matrix comes back unchanged.</summary>
		public static Matrix Invert(Matrix m)
		{
			double[,] a = new double[4, 8];
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 4; j++) a[i, j] = m[i, j];
				a[i, 4 + i] = 1;
			}
			for (int c = 0; c < 4; c++)
			{
				int p = c;
				for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
				if (a[p, c] == 0) return m;
				for (int j = 0; j < 8; j++) { double t = a[c, j]; a[c, j] = a[p, j]; a[p, j] = t; }
				double d = a[c, c];
				for (int j = 0; j < 8; j++) a[c, j] /= d;
				for (int r = 0; r < 4; r++)
				{
					if (r == c || a[r, c] == 0) continue;
					double f = a[r, c];
					for (int j = 0; j < 8; j++) a[r, j] -= f * a[c, j];
				}
			}
			Matrix inv = new Matrix();
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++) inv[i, j] = (float)a[i, 4 + j];
			return inv;
		}

		public static Matrix Scaling(float x, float y, float z)
		{
			Matrix m = Identity; m.M11 = x; m.M22 = y; m.M33 = z; return m;
		}
		public static Matrix Scaling(Vector3 s) { return Scaling(s.X, s.Y, s.Z); }

		public static Matrix Translation(float x, float y, float z)
		{
			Matrix m = Identity; m.M41 = x; m.M42 = y; m.M43 = z; return m;
		}
		public static Matrix Translation(Vector3 t) { return Translation(t.X, t.Y, t.Z); }

		static Matrix RotationX(float a)
		{
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			Matrix m = Identity; m.M22 = c; m.M23 = s; m.M32 = -s; m.M33 = c; return m;
		}
		public static Matrix RotationY(float a)
		{
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			Matrix m = Identity; m.M11 = c; m.M13 = -s; m.M31 = s; m.M33 = c; return m;
		}
		static Matrix RotationZ(float a)
		{
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			Matrix m = Identity; m.M11 = c; m.M12 = s; m.M21 = -s; m.M22 = c; return m;
		}

		/// <summary>Roll about Z, then pitch about X, then yaw about Y.</summary>
		public static Matrix RotationYawPitchRoll(float yaw, float pitch, float roll)
		{
			return RotationZ(roll) * RotationX(pitch) * RotationY(yaw);
		}

		public static Matrix LookAtLH(Vector3 eye, Vector3 target, Vector3 up)
		{
			Vector3 z = Vector3.Normalize(target - eye);
			Vector3 x = Vector3.Normalize(Vector3.Cross(up, z));
			Vector3 y = Vector3.Cross(z, x);
			Matrix m = Identity;
			m.M11 = x.X; m.M12 = y.X; m.M13 = z.X;
			m.M21 = x.Y; m.M22 = y.Y; m.M23 = z.Y;
			m.M31 = x.Z; m.M32 = y.Z; m.M33 = z.Z;
			m.M41 = -Vector3.Dot(x, eye); m.M42 = -Vector3.Dot(y, eye); m.M43 = -Vector3.Dot(z, eye);
			return m;
		}

		public static Matrix PerspectiveFovLH(float fov, float aspect, float znear, float zfar)
		{
			float ys = (float)(1.0 / Math.Tan(fov / 2.0));
			Matrix m = new Matrix();
			m.M11 = ys / aspect;
			m.M22 = ys;
			m.M33 = zfar / (zfar - znear);
			m.M34 = 1;
			m.M43 = -znear * zfar / (zfar - znear);
			return m;
		}

		/// <summary>2D transform in the XY plane: scaling (about a centre, along a rotated axis), rotation about a centre, translation.</summary>
		public static Matrix Transformation2D(Vector2 scalingCenter, float scalingRotation, Vector2 scaling, Vector2 rotationCenter, float rotation, Vector2 translation)
		{
			Matrix sc = Translation(scalingCenter.X, scalingCenter.Y, 0);
			Matrix rc = Translation(rotationCenter.X, rotationCenter.Y, 0);
			return Invert(sc) * RotationZ(-scalingRotation) * Scaling(scaling.X, scaling.Y, 1) * RotationZ(scalingRotation) * sc
				* Invert(rc) * RotationZ(rotation) * rc * Translation(translation.X, translation.Y, 0);
		}
	}

	public struct Color4
	{
		public float Alpha;
		public float Red;
		public float Green;
		public float Blue;

		public Color4(int argb)
		{
			Alpha = ((argb >> 24) & 0xFF) / 255f;
			Red = ((argb >> 16) & 0xFF) / 255f;
			Green = ((argb >> 8) & 0xFF) / 255f;
			Blue = (argb & 0xFF) / 255f;
		}
		public Color4(Color color) : this(color.ToArgb()) { }

		public static explicit operator Color4(Color color) { return new Color4(color); }
	}

	/// <summary>An HRESULT-style result code: negative means failure.</summary>
	public struct Result
	{
		readonly int code;
		public Result(int code) { this.code = code; }
		public int Code { get { return code; } }
		public bool IsFailure { get { return code < 0; } }
		public static bool operator ==(Result a, Result b) { return a.code == b.code; }
		public static bool operator !=(Result a, Result b) { return a.code != b.code; }
		public override bool Equals(object obj) { return obj is Result && ((Result)obj).code == code; }
		public override int GetHashCode() { return code; }
	}

	/// <summary>Writes structs into a byte buffer (a locked vertex buffer).</summary>
	public class DataStream
	{
		readonly byte[] buffer;
		int position;

		internal DataStream(byte[] buffer, int offset) { this.buffer = buffer; position = offset; }

		public void WriteRange<T>(T[] data) where T : struct
		{
			int size = Marshal.SizeOf(typeof(T));
			GCHandle h = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				int bytes = Math.Min(size * data.Length, buffer.Length - position);
				Marshal.Copy(h.AddrOfPinnedObject(), buffer, position, bytes);
				position += bytes;
			}
			finally { h.Free(); }
		}
	}

	public class ComObject : IDisposable
	{
		public bool Disposed { get; private set; }
		/// <summary>
		/// Only marks the object; real SlimDX releases the underlying COM object.
		/// </summary>
		public void Dispose() { Disposed = true; }
	}
}

namespace SlimDX.Windows
{
	/// <summary>Placeholder so that "using SlimDX.Windows;" resolves; no caller uses a type from here.</summary>
	public class RenderForm : System.Windows.Forms.Form { }
}

namespace SlimDX.DXGI
{
	/// <summary>Placeholder so that "using SlimDX.DXGI;" resolves; no caller uses a type from here.</summary>
	public class Factory : ComObject { }
}

namespace SlimDX.Direct3D9
{
	// ---- enums ----
	[Flags] public enum VertexFormat { None = 0, Position = 0x2, PositionRhw = 0x4, Normal = 0x10, Texture1 = 0x100 }
	[Flags] public enum CreateFlags { SoftwareVertexProcessing = 0x20, HardwareVertexProcessing = 0x40, PureDevice = 0x10 }
	[Flags] public enum DeviceCaps { HWTransformAndLight = 0x10000, PureDevice = 0x100000 }
	[Flags]
	public enum FilterCaps
	{
		MinLinear = 0x200, MinFLinear = 0x200, MinAnisotropic = 0x400, MinFAnisotropic = 0x400,
		MipLinear = 0x20000, MagLinear = 0x2000000, MagFLinear = 0x2000000, MagAnisotropic = 0x4000000, MagFAnisotropic = 0x4000000
	}
	[Flags] public enum ClearFlags { Target = 1, ZBuffer = 2 }
	[Flags] public enum Usage { None = 0, WriteOnly = 8 }
	[Flags] public enum LockFlags { None = 0 }
	[Flags] public enum MeshFlags { Managed = 0x220 }
	[Flags] public enum TangentOptions { CalculateNormals = 0x400 }
	[Flags] public enum ShaderFlags { None = 0 }
	[Flags] public enum FX { None = 0 }
	[Flags] public enum SpriteFlags { AlphaBlend = 0x10 }
	[Flags] public enum Filter { None = 1, Point = 2 }
	public enum SamplerState { MagFilter = 5, MagnificationFilter = 5, MinFilter = 6, MinimumFilter = 6, MipFilter = 7 }
	public enum MultisampleType
	{
		None, NonMaskable, TwoSamples, ThreeSamples, FourSamples, FiveSamples, SixSamples, SevenSamples, EightSamples,
		NineSamples, TenSamples, ElevenSamples, TwelveSamples, ThirteenSamples, FourteenSamples, FifteenSamples, SixteenSamples
	}
	public enum DeviceType { Hardware = 1 }
	public enum Format { R8G8B8 = 20, A8R8G8B8 = 21, X8R8G8B8 = 22, D16 = 80 }
	public enum SwapEffect { Discard = 1 }
	public enum PresentInterval { Immediate = unchecked((int)0x80000000) }
	public enum RenderState { ZFunc = 23, AlphaBlendEnable = 27, SourceBlend = 19, DestinationBlend = 20, Lighting = 137 }
	public enum Blend { SourceAlpha = 5, InverseSourceAlpha = 6 }
	public enum TextureFilter { Linear = 2, Anisotropic = 3 }
	public enum LightType { Point = 1 }
	public enum Pool { Managed = 1 }
	public enum DeclarationType { Float2 = 1, Float3 = 2 }
	public enum DeclarationMethod { Default = 0 }
	public enum DeclarationUsage { Position = 0, Normal = 3, TextureCoordinate = 5 }
	public enum TextureStage { ColorOperation = 1, ColorArg1 = 2, AlphaOperation = 4, AlphaArg1 = 5, ColorArg0 = 26, AlphaArg0 = 27 }
	public enum TextureArgument { Diffuse = 0, Texture = 2 }
	public enum TextureOperation { SelectArg1 = 2, Modulate = 4 }
	public enum TransformState { View = 2, Projection = 3, World = 256 }
	public enum Compare { LessEqual = 4, Always = 8 }
	public enum PrimitiveType { TriangleList = 4 }

	// ---- adapter and capabilities ----
	public class DisplayMode
	{
		public Format Format { get; internal set; }
	}

	public class AdapterInformation
	{
		public DisplayMode CurrentDisplayMode { get; internal set; }
	}

	public class Capabilities
	{
		public DeviceCaps DeviceCaps { get; internal set; }
		public FilterCaps TextureFilterCaps { get; internal set; }
		public Version VertexShaderVersion { get; internal set; }
		public Version PixelShaderVersion { get; internal set; }
	}

	/// <summary>One software adapter: no multisampling, no shaders (fixed-function path).</summary>
	public static class Direct3D
	{
		static AdapterInformation[] adapters;

		public static void Initialize()
		{
			// One adapter with an X8R8G8B8 display mode is made up here; real SlimDX fills
			// Adapters from the adapters that Direct3D reports.
			adapters = new[] { new AdapterInformation { CurrentDisplayMode = new DisplayMode { Format = Format.X8R8G8B8 } } };
		}

		public static AdapterInformation[] Adapters
		{
			get { if (adapters == null) Initialize(); return adapters; }
		}

		public static bool CheckDeviceMultisampleType(int adapter, DeviceType deviceType, Format format, bool windowed, MultisampleType multisampleType)
		{
			// Only None counts as supported, whatever the adapter, format or window mode; real
			// SlimDX asks the driver, which may accept higher sample counts.
			return multisampleType == MultisampleType.None;
		}

		public static Capabilities GetDeviceCaps(int adapter, DeviceType deviceType)
		{
			// Fixed caps whatever adapter and device type are passed: hardware transform and
			// lighting, linear filtering and shader versions 0.0; real SlimDX returns what the
			// driver reports.
			return new Capabilities
			{
				DeviceCaps = DeviceCaps.HWTransformAndLight,
				TextureFilterCaps = FilterCaps.MinLinear | FilterCaps.MagLinear | FilterCaps.MipLinear,
				VertexShaderVersion = new Version(0, 0),
				PixelShaderVersion = new Version(0, 0)
			};
		}
	}

	public static class Error
	{
		public static readonly Result DeviceLost = new Result(unchecked((int)0x88760868));
		public static readonly Result DeviceNotReset = new Result(unchecked((int)0x88760869));
	}

	public class Direct3D9Exception : Exception
	{
		public Direct3D9Exception(Result result) { ResultCode = result; }
		public Result ResultCode { get; private set; }
	}

	// ---- device ----
	public struct Viewport
	{
		public int X;
		public int Y;
		public int Width;
		public int Height;
		public float MinZ;
		public float MaxZ;
	}

	public class PresentParameters
	{
		public IntPtr DeviceWindowHandle { get; set; }
		public bool Windowed { get; set; }
		public SwapEffect SwapEffect { get; set; }
		public Format AutoDepthStencilFormat { get; set; }
		public bool EnableAutoDepthStencil { get; set; }
		public PresentInterval PresentationInterval { get; set; }
		public int BackBufferWidth { get; set; }
		public int BackBufferHeight { get; set; }
		public MultisampleType Multisample { get; set; }
		public Format BackBufferFormat { get; set; }
	}

	public struct Light
	{
		public LightType Type { get; set; }
		public Color4 Ambient { get; set; }
		public Color4 Specular { get; set; }
		public Color4 Diffuse { get; set; }
		public Vector3 Position { get; set; }
		public float Attenuation0 { get; set; }
		public float Attenuation1 { get; set; }
		public float Attenuation2 { get; set; }
		public float Range { get; set; }
	}

	public struct Material
	{
		public Color4 Ambient { get; set; }
		public Color4 Specular { get; set; }
		public Color4 Diffuse { get; set; }
	}

	/// <summary>Stand-in device: keeps the state that is set, draws nothing, is never lost.</summary>
	public class Device : ComObject
	{
		readonly Dictionary<RenderState, object> renderStates = new Dictionary<RenderState, object>();
		readonly Dictionary<TransformState, Matrix> transforms = new Dictionary<TransformState, Matrix>();
		PresentParameters presentParameters;

		public Device(int adapter, DeviceType deviceType, IntPtr window, CreateFlags flags, PresentParameters presentParameters)
		{
			// Window, flags and device type are not checked, so construction never fails here;
			// real SlimDX throws a Direct3D9Exception when the device cannot be created.
			Capabilities = Direct3D.GetDeviceCaps(adapter, deviceType);
			this.presentParameters = presentParameters;
		}

		public Capabilities Capabilities { get; private set; }

		public Viewport Viewport
		{
			get
			{
				// Computed on each read from the present parameters, or from the window's client
				// area when width or height is zero; real SlimDX returns the device's current
				// viewport.
				int w = presentParameters.BackBufferWidth, h = presentParameters.BackBufferHeight;
				if ((w == 0 || h == 0) && presentParameters.DeviceWindowHandle != IntPtr.Zero)
				{
					System.Windows.Forms.Control c = System.Windows.Forms.Control.FromHandle(presentParameters.DeviceWindowHandle);
					if (c != null) { w = c.ClientSize.Width; h = c.ClientSize.Height; }
				}
				return new Viewport { Width = w, Height = h, MinZ = 0, MaxZ = 1 };
			}
		}

		public Material Material { get; set; }
		public VertexDeclaration VertexDeclaration { get; set; }
		public VertexFormat VertexFormat { get; set; }
		/// <summary>
		/// A fixed 256 MiB; real SlimDX returns the driver's estimate.
		/// </summary>
		public int AvailableTextureMemory { get { return 256 * 1024 * 1024; } }

		/// <summary>
		/// Always success, so the device is never lost here; real SlimDX can return
		/// Error.DeviceLost or Error.DeviceNotReset.
		/// </summary>
		public Result TestCooperativeLevel() { return new Result(0); }
		public void Reset(PresentParameters presentParameters) { this.presentParameters = presentParameters; }
		/// <summary>
		/// Clear, the scene calls, Present and DrawPrimitives do nothing, and the sampler,
		/// texture-stage, light, texture and stream setters keep nothing; in real SlimDX they
		/// change device state or draw.
		/// </summary>
		public void Clear(ClearFlags flags, Color4 color, float z, int stencil) { }
		public void BeginScene() { }
		public void EndScene() { }
		public void Present() { }
		public void SetRenderState<T>(RenderState state, T value) where T : struct { renderStates[state] = value; }
		public void SetSamplerState(int sampler, SamplerState state, TextureFilter value) { }
		public void SetTextureStageState(int stage, TextureStage type, TextureArgument value) { }
		public void SetTextureStageState(int stage, TextureStage type, TextureOperation value) { }
		public void SetTransform(TransformState state, Matrix value) { transforms[state] = value; }
		public void SetLight(int index, Light light) { }
		public void SetTexture(int sampler, BaseTexture texture) { }
		public void SetStreamSource(int stream, VertexBuffer buffer, int offset, int stride) { }
		public void DrawPrimitives(PrimitiveType type, int startVertex, int primitiveCount) { }
	}

	public class VertexBuffer : ComObject
	{
		readonly byte[] data;

		public VertexBuffer(Device device, int sizeInBytes, Usage usage, VertexFormat format, Pool pool)
		{
			data = new byte[sizeInBytes];
		}

		/// <summary>
		/// The offset is used, but size and flags are ignored, so writes may run to the end of the
		/// buffer; real SlimDX locks just the requested range.
		/// </summary>
		public DataStream Lock(int offset, int size, LockFlags flags) { return new DataStream(data, offset); }
		public void Unlock() { }
	}

	public struct VertexElement
	{
		public short Stream, Offset;
		public DeclarationType Type;
		public DeclarationMethod Method;
		public DeclarationUsage Usage;
		public byte UsageIndex;

		public VertexElement(short stream, short offset, DeclarationType type, DeclarationMethod method, DeclarationUsage usage, byte usageIndex)
		{
			Stream = stream; Offset = offset; Type = type; Method = method; Usage = usage; UsageIndex = usageIndex;
		}

		public static readonly VertexElement VertexDeclarationEnd = new VertexElement(0xFF, 0, (DeclarationType)17, 0, 0, 0);
	}

	public class VertexDeclaration : ComObject
	{
		public VertexDeclaration(Device device, VertexElement[] elements) { }
	}

	// ---- effects ----
	public class Macro { }
	public class Include { }
	public class EffectPool { }

	public class EffectHandle
	{
		readonly string name;
		EffectHandle(string name) { this.name = name; }
		public static implicit operator EffectHandle(string name) { return new EffectHandle(name); }
		public override string ToString() { return name; }
	}

	/// <summary>Stand-in effect: reads the source, keeps the values set, one pass, draws nothing.</summary>
	public class Effect : ComObject
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static Effect FromStream(Device device, Stream stream, Macro[] defines, Include include, ShaderFlags flags, EffectPool pool)
		{
			// The source is read and discarded, not compiled, so an effect with errors still
			// loads; real SlimDX compiles it and throws on errors.
			new StreamReader(stream).ReadToEnd();
			return new Effect();
		}

		public EffectHandle Technique { get; set; }
		/// <summary>
		/// Always one pass; real SlimDX returns the pass count of the current technique.
		/// </summary>
		public int Begin(FX flags) { return 1; }
		public void BeginPass(int pass) { }
		public void EndPass() { }
		public void End() { }
		public void CommitChanges() { }
		public void SetValue<T>(EffectHandle parameter, T value) where T : struct { values[parameter.ToString()] = value; }
		public void SetValue(EffectHandle parameter, BaseTexture value) { values[parameter.ToString()] = value; }
	}

	// ---- textures, sprites, meshes ----
	public class BaseTexture : ComObject { }

	/// <summary>Stand-in texture: the image is decoded (so bad data fails as it would) and only its size is kept.</summary>
	public class Texture : BaseTexture
	{
		public int Width { get; private set; }
		public int Height { get; private set; }

		static Texture FromImage(Image image)
		{
			return new Texture { Width = image.Width, Height = image.Height };
		}

		public static Texture FromFile(Device device, string fileName)
		{
			// Decoded with System.Drawing, so only formats GDI+ reads will load (a DDS or TGA file
			// throws here, unlike with real SlimDX), and no device texture is made.
			using (Image image = Image.FromFile(fileName))
				return FromImage(image);
		}

		public static Texture FromStream(Device device, Stream stream, int width, int height, int levels, Usage usage, Format format, Pool pool, Filter filter, Filter mipFilter, int colorKey)
		{
			// Width, height, levels, format, filters and colour key are ignored and the image
			// keeps its own size; real SlimDX can scale to the requested size.
			using (Image image = Image.FromStream(stream))
				return FromImage(image);
		}
	}

	public class Sprite : ComObject
	{
		public Sprite(Device device) { }
		public Matrix Transform { get; set; }
		public void Begin(SpriteFlags flags) { }
		public void End() { }
		public void Draw(Texture texture, Vector3 center, Vector3 position, Color4 color) { }
		public void Draw(Texture texture, Rectangle destination, Color4 color) { }
		public void OnLostDevice() { }
		public void OnResetDevice() { }
	}

	public struct ExtendedMaterial
	{
		public Material MaterialD3D { get; set; }
		public string TextureFileName { get; set; }
	}

	/// <summary>Stand-in mesh: keeps the materials named in a text .x file (Material blocks, TextureFilename), draws nothing.</summary>
	public class Mesh : ComObject
	{
		ExtendedMaterial[] materials = new ExtendedMaterial[0];

		public VertexFormat VertexFormat { get; private set; }

		public static Mesh CreateBox(Device device, float width, float height, float depth)
		{
			// No vertices are made, only the position-and-normal vertex format; real SlimDX builds
			// box geometry.
			return new Mesh { VertexFormat = VertexFormat.Position | VertexFormat.Normal };
		}

		public static Mesh FromFile(Device device, string fileName, MeshFlags flags)
		{
			return FromStream(device, File.OpenRead(fileName), flags);
		}

		public static Mesh FromStream(Device device, Stream stream, MeshFlags flags)
		{
			// Read as ASCII text and searched for Material blocks only; no geometry is loaded and
			// the flags are ignored, while real SlimDX loads the whole mesh, binary .x files
			// included.
			string text;
			using (StreamReader reader = new StreamReader(stream, Encoding.ASCII))
				text = reader.ReadToEnd();
			List<ExtendedMaterial> list = new List<ExtendedMaterial>();
			foreach (Match m in Regex.Matches(text, @"\bMaterial\b[^{]*\{([^{}]*)(\{[^{}]*\}[^{}]*)*\}"))
			{
				float[] f = new List<string>(Regex.Split(m.Groups[1].Value, @"[;,\s]+")).ConvertAll(s =>
				{
					float v; return float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : float.NaN;
				}).FindAll(v => !float.IsNaN(v)).ToArray();
				Material mat = new Material();
				if (f.Length >= 4) mat.Diffuse = new Color4 { Red = f[0], Green = f[1], Blue = f[2], Alpha = f[3] };
				if (f.Length >= 11) mat.Specular = new Color4 { Red = f[5], Green = f[6], Blue = f[7], Alpha = 1 };
				mat.Ambient = mat.Diffuse;
				Match t = Regex.Match(m.Value, "TextureFilename\\s*\\{\\s*\"([^\"]*)\"");
				list.Add(new ExtendedMaterial { MaterialD3D = mat, TextureFileName = t.Success ? t.Groups[1].Value : null });
			}
			return new Mesh { materials = list.ToArray(), VertexFormat = VertexFormat.Position | VertexFormat.Normal | VertexFormat.Texture1 };
		}

		public ExtendedMaterial[] GetMaterials() { return (ExtendedMaterial[])materials.Clone(); }

		public Mesh Clone(Device device, MeshFlags flags, VertexFormat format)
		{
			return new Mesh { materials = materials, VertexFormat = format };
		}

		/// <summary>
		/// Both do nothing; real SlimDX computes tangent frames and draws the subset.
		/// </summary>
		public void ComputeTangentFrame(TangentOptions options) { }
		public void DrawSubset(int subset) { }
	}
}
