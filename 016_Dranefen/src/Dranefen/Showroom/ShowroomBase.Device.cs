/*
 * Creates, configures and tears down the Direct3D 9 device behind this control, and controls
 * camera swinging. Initialize runs CreateDevice, ConfigureRenderStates, InitializeScene,
 * EmptyHook, CreateResources and LoadContent in that order, keeping initializing set during the
 * sequence. CreateDevice records the supported multisample types and picks vertex-processing flags
 * from the adapter caps. Dispose stops the thread queue, dragging and rendering before it releases
 * the device objects, textures and board entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SlimDX;
using SlimDX.Direct3D9;
using Dranefen.General;
using Dranefen.General.Threading;

using System.Drawing;

namespace Dranefen.Showroom
{
	/// <summary>
	/// Bildet die Grundfunktionalitäten für eine SlimDX-Applikation.
	/// </summary>
	public partial class ShowroomBase : Control, ITextureManager
	{
		#region Constructor / Deconstructor

		/// <summary>
		/// The thread queue is aborted first so that no queued work can touch the device or
		/// textures while they are being released below.
		/// </summary>
		protected override void Dispose(bool disposing)
		{	// Thread zuerst stoppen
			if (threadQueueManager != null)
				threadQueueManager.Abort(AbortMethods.Aggresive);

			this.StopDrag();

			this.Stop();

			this.DisposeResources();

			Memory.DisposeObject(graphicsDevice);
			Memory.DisposeObject(vertexBuffer);
			Memory.DisposeObject(modelMesh);

			// Texturen freigeben
			if (textures != null)
			{
				foreach (Texture texture in textures)
					Memory.DisposeObject(texture);
			}

			Memory.DisposeObject(effect);
			Memory.DisposeObject(vertexDeclaration);
			Memory.DisposeObject(sprite);
			// labelTexture is released only when it exists and reports that it is not yet
			// disposed.
			if (labelTexture != null && !labelTexture.Disposed) Memory.DisposeObject(labelTexture);
			Memory.DisposeObject(borderTexture);
			Memory.DisposeObject(ceilingTexture);

			Memory.DisposeObject(boxMesh);
			Memory.DisposeObject(shadowTexture);
			Memory.DisposeObject(reflectionTexture);
			Memory.DisposeObject(backgroundTexture);
			Memory.DisposeObject(highlightTexture);
			Memory.DisposeObject(borderTexture2);
			Memory.DisposeObject(overlayTexture);

			Memory.DisposeObject(Boards);

			// The lock covers the null check, the release of each entry's texture, the clear and
			// the reset to null, so code that locks SyncRoot sees either the full dictionary or
			// null.
			lock (SyncRoot)
			if (Textures != null)
			{
				foreach (KeyValuePair<int, BoardEntry> thumbnail in Textures)
				{
					Memory.DisposeObject(thumbnail.Value.GetTexture());
				}
				Textures.Clear();
				Textures = null;
			}

			base.Dispose(disposing);
		}
		#endregion

		#region Methods

		#region private

		private void CreateDevice()
		{
			Direct3D.Initialize();

			// Get current adapter info
			adapterInfo = Direct3D.Adapters[adapterOrdinal];

			// Prüfe unterstützte MultisampleTypes
			Array multisamplequalities = Enum.GetValues(typeof(MultisampleType));
			for (int i = 0; i < multisamplequalities.Length; i++)
			{
				if (Direct3D.CheckDeviceMultisampleType(adapterOrdinal,
				   DeviceType.Hardware,
				   Format.D16,
				   true,
					(MultisampleType)i))
					multisampleTypes.Add((MultisampleType)i);
			}

			// determine if mixed VP/HW is being used
			var caps = Direct3D.GetDeviceCaps(adapterOrdinal, DeviceType.Hardware);
			// Vertex processing starts as software and becomes hardware when the
			// HWTransformAndLight cap is present. PureDevice is added to the flags whenever the
			// adapter reports it.
			var flags = CreateFlags.SoftwareVertexProcessing;
			if (caps.DeviceCaps.HasFlag(DeviceCaps.HWTransformAndLight))
				flags = CreateFlags.HardwareVertexProcessing;

			if (caps.DeviceCaps.HasFlag(DeviceCaps.PureDevice))
				flags |= CreateFlags.PureDevice;


			// Erstelle Device
			presentParameters = new PresentParameters();
			// The back buffer takes the control's current Width and Height and the display mode's
			// format. Its D16 depth format matches the multisample check, and Immediate presents
			// without waiting for the vertical blank.
			presentParameters.DeviceWindowHandle = this.Handle;
			presentParameters.Windowed = true;
			presentParameters.SwapEffect = SwapEffect.Discard;
			presentParameters.AutoDepthStencilFormat = Format.D16;
			presentParameters.EnableAutoDepthStencil = true;
			presentParameters.PresentationInterval = PresentInterval.Immediate;
			presentParameters.BackBufferWidth = this.Width;
			presentParameters.BackBufferHeight = this.Height;
			presentParameters.Multisample = MultisampleType.None;
			presentParameters.BackBufferFormat = adapterInfo.CurrentDisplayMode.Format;

			graphicsDevice = new Device(adapterOrdinal, DeviceType.Hardware, presentParameters.DeviceWindowHandle, flags, presentParameters);

			// Überprüfe die unterstützte Shaderversion 
			if (graphicsDevice.Capabilities.VertexShaderVersion >= new Version(2, 0))
			{
				// pixelShaderSupported is set only when both vertex and pixel shader versions are
				// at least 2.0. Otherwise it keeps its previous value.
				if (graphicsDevice.Capabilities.PixelShaderVersion >= new Version(2, 0))
					pixelShaderSupported = true;
			}
		}

		/// <summary>
		/// Setzt Blending, Texturfilter und das Standardlicht
		/// </summary>
		private void ConfigureRenderStates()
		{
			// Samplers 0 and 1 get the same filters. Anisotropic is preferred to linear, and when
			// neither cap is present that filter stays at the device default.
			var caps = Direct3D.GetDeviceCaps(adapterOrdinal, DeviceType.Hardware);

			// Transparenz einschalten
			graphicsDevice.SetRenderState(RenderState.SourceBlend, Blend.SourceAlpha);
			graphicsDevice.SetRenderState(RenderState.DestinationBlend, Blend.InverseSourceAlpha);
			graphicsDevice.SetRenderState(RenderState.AlphaBlendEnable, true);

			// Je nach Grafikkarte den Texturfilter einstellen
			if (caps.TextureFilterCaps.HasFlag(FilterCaps.MinAnisotropic))
			{
				graphicsDevice.SetSamplerState(0, SamplerState.MinFilter,
						TextureFilter.Anisotropic);
				graphicsDevice.SetSamplerState(1, SamplerState.MinFilter,
						TextureFilter.Anisotropic);
			}
			else if (caps.TextureFilterCaps.HasFlag(FilterCaps.MinLinear))
			{
				graphicsDevice.SetSamplerState(0, SamplerState.MinFilter, TextureFilter.Linear);
				graphicsDevice.SetSamplerState(1, SamplerState.MinFilter, TextureFilter.Linear);
			}

			if (caps.TextureFilterCaps.HasFlag(FilterCaps.MagAnisotropic))
			{
				graphicsDevice.SetSamplerState(0, SamplerState.MagFilter, TextureFilter.Anisotropic);
				graphicsDevice.SetSamplerState(1, SamplerState.MagFilter, TextureFilter.Anisotropic);
			}
			else if (caps.TextureFilterCaps.HasFlag(FilterCaps.MagLinear))
			{
				graphicsDevice.SetSamplerState(0, SamplerState.MagFilter, TextureFilter.Linear);
				graphicsDevice.SetSamplerState(1, SamplerState.MagFilter, TextureFilter.Linear);
			}

			if (caps.TextureFilterCaps.HasFlag(FilterCaps.MipLinear))
			{
				graphicsDevice.SetSamplerState(0, SamplerState.MipFilter, TextureFilter.Linear);
				graphicsDevice.SetSamplerState(1, SamplerState.MipFilter, TextureFilter.Linear);
			}

			// light
			defaultLight.Type = LightType.Point;
			defaultLight.Ambient = new Color4(System.Drawing.Color.Black);
			defaultLight.Specular = new Color4(System.Drawing.Color.White);
			defaultLight.Diffuse = new Color4(System.Drawing.Color.White);
			// With only the constant term set, Direct3D attenuation is 1 / 0.2 = 5, so the light
			// keeps that same factor at every distance up to the 10000 range.
			defaultLight.Attenuation0 = 0.2f;
			defaultLight.Attenuation1 = 0.0f;
			defaultLight.Attenuation2 = 0.0f;
			defaultLight.Range = 10000.0f;
			graphicsDevice.SetLight(0, defaultLight);
		}

		#endregion

		protected override void OnLeave(EventArgs e)
		{
			// A typed null local is passed so ChangeThumbnail receives a Thumbnail argument.
			// Leaving the control clears the thumbnail.
			Thumbnail thumbnail = null;
			ChangeThumbnail(thumbnail);
			base.OnLeave(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			Thumbnail thumbnail = null;
			ChangeThumbnail(thumbnail);
			base.OnLostFocus(e);
		}



		#region public / internal
		/// <summary>
		/// Hält die Kamera an
		/// </summary>
		public void StopCameraSwing()
		{
			if (CurrentCamera.SwingEnabled)
			{
				// Position, Target and Up are read before swinging is switched off and then
				// written back, so the camera keeps the values read at that moment.
				// RepositionCamera and UpdateScene then act on them.
				Camera camera = CurrentCamera;
				var pos = camera.Position;
				var target = camera.Target;
				var up = camera.Up;
				CurrentCamera.SwingEnabled = false;
				CurrentCamera.Position = pos;
				CurrentCamera.Target = target;
				CurrentCamera.Up = up;

				Boards.RepositionCamera();

				UpdateScene();
			}
		}

		/// <summary>
		/// Schaltet das Schwenken der Kamera ein bzw. aus
		/// </summary>
		public void ToggleCameraSwing()
		{
			// The camera is read from the current room's collection, and StopCameraSwing handles
			// the switch-off.
			CameraCollection cameras = Scene.GetCurrentRoom().Cameras;
			Camera camera = cameras.CurrentCamera;
			if (camera.SwingEnabled)
			{
				StopCameraSwing();
				return;
			}
			camera.SwingEnabled = true;
			UpdateScene();
		}

		/// <summary>
		/// Erzeugt das Device, setzt die Renderzustände und initialisiert die Szene.
		/// </summary>
		public void Initialize()
		{
			// The device must exist before render states and the scene are set up. If any step
			// throws, initializing stays true and isInitialized stays false.
			initializing = true;
			CreateDevice(); // Device erstellen, etc.
			ConfigureRenderStates();
			InitializeScene();
			EmptyHook();
			CreateResources();
			LoadContent();
			initializing = false;
			isInitialized = true;
		}
		#endregion


		private Vector4 ToVector4(Vector3 vector)
		{
			// W is set to 1, so the vector is treated as a position that translation affects.
			return new Vector4(vector.X, vector.Y, vector.Z, 1.0f);
		}
		#endregion
	}
}
