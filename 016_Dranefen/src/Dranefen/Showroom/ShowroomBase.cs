using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using SlimDX;
using SlimDX.Direct3D9;
using Effect = SlimDX.Direct3D9.Effect;
using Dranefen.General;
using Dranefen.General.Threading;

namespace Dranefen.Showroom
{
	public partial class ShowroomBase : Control, ITextureManager
	{
		private string lastError = string.Empty;
		private Device graphicsDevice;
		private bool needsDeviceReset;
		private PresentParameters presentParameters;
		private int adapterOrdinal;
		private AdapterInformation adapterInfo;
		private bool pixelShaderSupported;
		private bool deviceReady;
		private bool IsFullScreen2;
		private List<MultisampleType> multisampleTypes = new List<MultisampleType>();
		private ManualResetEvent readyEvent = new ManualResetEvent(false);
		private bool isRendering;
		private Thread renderThread;
		private VertexBuffer vertexBuffer;
		private Light defaultLight = new Light();
		private Rendering.RoomList scene;
		private BoardCollection boardStore;
		private int formationIndex;
		private bool animating;
		private Mesh modelMesh;
		private Material[] materials;
		private GraphicsVertices.VertexFormats.PositionNormalTextureVertex[] lightSlots = new
			 GraphicsVertices.VertexFormats.PositionNormalTextureVertex[36];
		private Texture[] textures;
		private Effect effect;
		private VertexDeclaration vertexDeclaration;
		private Texture backgroundTexture;
		private Texture shadowTexture;
		private Texture reflectionTexture;
		private Texture highlightTexture;
		private Texture borderTexture2;
		private Texture overlayTexture;
		private ReferencedThumbnailCollection selectedThumbnailList = new ReferencedThumbnailCollection();
		private ReferencedBoardCollection selectedBoardList = new ReferencedBoardCollection();
		private ReferencedThumbnailCollection draggedThumbnails = new ReferencedThumbnailCollection();
		private ReferencedThumbnailCollection untexturedThumbnails = new ReferencedThumbnailCollection();
		private List<string> fileNames = new List<string>();
		private int fpsValue = 100;
		private bool showSkyBox = true;
		private OnIdleCommand IdleCommand = new OnIdleCommand(500);
		private int fadeAlpha;
		private bool IsIdleEnabled = true;
		private int thumbnailInitDelay = 500;
		private ThreadQueueManager textureLoadQueue = new ThreadQueueManager(1, 1000000);
		private Size clientSize;
		private ThreadQueueManager renderQueue = new ThreadQueueManager(1);
		private Thumbnail CurrentThumbnail;
		private int hoverBoardIndex;
		private int dragStartIndex;
		private Sprite sprite;
		private Texture labelTexture;
		private System.Windows.Forms.Timer animationTimer = new
			 System.Windows.Forms.Timer();
		private System.Windows.Forms.Timer dragTimer = new
			 System.Windows.Forms.Timer();
		private ImagePreviewSizes previewSize =
			 ImagePreviewSizes.Large;
		private bool fitWidthEnabled = true;
		private float maxBoardRatio = 1.33f;
		private ShowroomMenuStrip generalMenu;
		private ShowroomMenuStrip boardMenu;
		private ShowroomMenuStrip thumbnailMenu;
		private bool autoRepositionEnabled = true;
		private Rectangle LassoRectangle;
		private bool IsLassoing2;
		private Point LassoStart;
		private Mesh boxMesh;
		private Dictionary<int, BoardEntry>
			 Textures = new Dictionary<int, BoardEntry>();
		private Mesh boardBoxMesh;
		internal object renderLock = new object();
		internal object loadLock = new object();
		internal object cacheLock = new object();
		private Control ParentBeforeFullScreen;
		private DockStyle DockBeforeFullScreen;
		private Control FullScreenControl;
		private Form FullScreenForm;
		private object SyncRoot = new object();
		private object renderLock2 = new object();
		private Texture borderTexture;
		private Texture ceilingTexture;
		private bool isInitialized;
		private bool initializing;
		private bool debuggerAttached;
		private ContextMenuShow generalContextShowingHandler;
		private ContextMenuShow boardContextShowingHandler;
		private ContextMenuShow thumbnailContextShowingHandler;
		private PaintEventHandler paintHandler;
		private ItemEventHandler mouseClickHandler;
		private ItemEventHandler mouseDoubleClickHandler;
		private ItemEventHandler mouseMoveHandler;
		private ItemEventHandler mouseDownHandler;
		private ItemEventHandler mouseUpHandler;
		private ItemEventHandler mouseWheelHandler;
		private EventHandler thumbnailsSelectionChangedHandler;
		private EventHandler boardsSelectionChangedHandler;
		private EventHandler startingLoadingTexturesHandler;
		private EventHandler completingLoadingTextureHandler;
		private ProgressEventHandler loadingTexturesProgressChangedHandler;
		private BoardEventEventHandler focusChangedHandler;
		private BoardEventEventHandler boardAddedHandler;
		private BoardEventEventHandler boardMovedHandler;
		private EventHandler formationChangedHandler;
		private EventHandler formationRepositionedHandler;
		private EventHandler disposedHandler;
		private EventHandler boardsClearedHandler;
		private BoardStateEventHandler boardStateCleaningHandler;
		private EventHandler fullScreenModeChangedHandler;
		private BoardEventEventHandler boardHoverHandler;
		private BoardEventEventHandler boardClickHandler;
		private BoardEventEventHandler boardDoubleClickHandler;
		private int IndexBeforeFullScreen;

		private bool isRenderingPreview;
		public ShowroomBase()
		{
			SetStyle(ControlStyles.Opaque | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
			boardStore = new BoardCollection(this);
			debuggerAttached = Debugger.IsAttached;
		}

		internal void RebuildBoardMesh()
		{
			Memory.DisposeObject(boardBoxMesh);
			boardBoxMesh = Mesh.CreateBox(graphicsDevice, Boards.BoardWidth, Boards.BoardHeight, Boards.BoardDepth);
		}

		/// <summary>
		/// Gets a value indicating whether the showroom supports shaders.
		/// </summary>
		/// <value>
		///     <c>true</c> if shader are supported; otherwise, <c>false</c>.
		/// </value>
		[Browsable(false)]
		public bool ShadersSupported
		{
			get { return pixelShaderSupported; }
		}

		/// <summary>
		/// Gets a list of multisample types that are supported by the showroom.
		/// </summary>
		/// <value>The multi sample capabilities.</value>
		[Browsable(false)]
		public List<MultisampleType> MultisampleCapabilities
		{
			get { return new List<MultisampleType>(multisampleTypes); }
		}

		/// <summary>
		/// Gets the current <see cref="Device"/> object.
		/// </summary>
		/// <value>The currently used <see cref="Device"/> object.</value>
		[Browsable(false)]
		public Device Device
		{
			get { return graphicsDevice; }
		}

		[Browsable(false)]
		internal Rendering.RoomList Scene
		{
			get { return scene; }
		}

		/// <summary>
		/// Gets the element that holds the <see cref="Board"/> and <see cref="Thumbnail"/>
		///  objects of the showroom.
		/// </summary>
		/// <value>The boards held by this showroom.</value>
		[Browsable(false)]
		public BoardCollection Boards
		{
			get { return boardStore; }
		}

		/// <summary>
		/// Gets the currently selected <see cref="Thumbnail"/> objects.
		/// </summary>
		/// <value>The currently selected <see cref="Thumbnail"/> objects.</value>
		[Browsable(false)]
		public ReferencedThumbnailCollection SelectedThumbnails
		{
			get { return selectedThumbnailList; }
		}

		/// <summary>
		/// Gets the currently selected <see cref="Board"/> objects.
		/// </summary>
		/// <value>The currently selected <see cref="Board"/> objects.</value>
		[Browsable(false)]
		public ReferencedBoardCollection SelectedBoards
		{
			get { return selectedBoardList; }
		}

		/// <summary>
		/// Gets the <see cref="Thumbnail"/> objects that are currently being dragged with the mouse.
		/// </summary>
		/// <value>The <see cref="Thumbnail"/> objects that are currently being dragged.</value>
		[Browsable(false)]
		public ReferencedThumbnailCollection DraggedItems
		{
			get { return draggedThumbnails; }
		}

		/// <summary>
		/// Gets the <see cref="Thumbnail"/> objects that have been untextured.
		/// </summary>
		/// <value>The untextured <see cref="Thumbnail"/> objects.</value>
		[Browsable(false)]
		public ReferencedThumbnailCollection UntexturedThumbnails
		{
			get { return untexturedThumbnails; }
		}

		[Browsable(false)]
		public List<string> FileList
		{
			get { return fileNames; }
		}

		/// <summary>
		/// Gets a value indicating whether an animation is currently being performed.
		/// </summary>
		/// <value>
		///     <c>true</c> if animating; otherwise, <c>false</c>.
		/// </value>
		[Browsable(false)]
		public bool IsAnimating
		{
			get { return animating; }
		}

		/// <summary>
		/// Gets a value indicating whether the user is currently selecting <see cref="Thumbnail"/>
		/// objects with the lasso.
		/// </summary>
		/// <value><c>true</c> if the user is selecting <see cref="Thumbnail"/> objects with the lasso;
		///  otherwise, <c>false</c>.</value>
		[Browsable(false)]
		public bool IsLassoing
		{
			get { return IsLassoing2; }
		}

		/// <summary>
		/// Gets a value indicating whether one or more <see cref="Thumbnail"/> objects are
		/// currently being dragged with the mouse.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if currently items are being dragged; otherwise, <c>false</c>.
		/// </value>
		[Browsable(false)]
		public bool IsDragging
		{
			get { return (DraggedItems.Count > 0); }
		}

		/// <summary>
		/// Gets a value indicating whether the camera is swinging, if enabled.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if the camera is swinging otherwise, <c>false</c>.
		/// </value>
		[Browsable(false)]
		public bool IsSwinging
		{
			get { return CurrentCamera.SwingEnabled; }
		}

		/// <summary>
		/// The currently used <see cref="Camera"/> object.
		/// </summary>
		/// <value>The <see cref="Camera"/> object currently taking effect.</value>
		[Browsable(false)]
		public Camera CurrentCamera
		{
			get
			{
				Rendering.RoomList roomList = this.Scene;
				return roomList.GetCurrentRoom().Cameras.CurrentCamera;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the showroom is currently in full screen mode.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if the showroom is in full screen mode; otherwise, <c>false</c>.
		/// </value>
		[Browsable(false)]
		public bool IsFullScreen
		{
			get { return IsFullScreen2; }
		}

		/// <summary>
		/// Gets the <see cref="Thumbnail"/> the mouse is currently pointing at.
		/// </summary>
		/// <value>The <see cref="Thumbnail"/> the mouse is currently pointing at.</value>
		[Browsable(false)]
		public Thumbnail HoverThumbnail
		{
			get { return CurrentThumbnail; }
		}

		/// <summary>
		/// Gets a value indicating whether the showroom has been initialized.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if the showroom has been initialized; otherwise, <c>false</c>.
		/// </value>
		[Browsable(false)]
		public bool Initialized
		{
			get { return isInitialized; }
		}

		/// <summary>
		/// Gets a value indicating whether the showroom is currently initializing.
		/// </summary>
		/// <value><c>true</c> if the showroom is currently initializing; otherwise, <c>false</c>.</value>
		[Browsable(false)]
		public bool Initializing
		{
			get { return initializing; }
		}

		/// <summary>
		/// Gets or sets the type of multisampling to use while rendering the 3D scene. Multisampling
		/// is a method of Anti-aliasing, improving the image quality.
		/// </summary>
		/// <value>The multisampling type to be used.</value>
		[Browsable(false)]
		public MultisampleType MultiSample
		{
			get
			{
				if (presentParameters == null)
				{
					return MultisampleType.None;
				}
				return presentParameters.Multisample;
			}
			set
			{
				if (presentParameters != null)
				{
					if (value != presentParameters.Multisample)
					{
						presentParameters.Multisample = value;
						ResetDevice();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the desired frame rate while animating.
		/// </summary>
		/// <value>Frames per second.</value>
		[DefaultValue(100)]
		public int Fps
		{
			get { return fpsValue; }
			set { fpsValue = value; }
		}

		[DefaultValue(500)]
		public int ThumbnailsPreviewInitTime
		{
			get { return thumbnailInitDelay; }
			set
			{
				thumbnailInitDelay = value;
				IdleCommand.Interval = value;
			}
		}

		/// <summary>
		/// Gets or sets the context menu to show when the user right-clicks on an empty
		/// place in the showroom.
		/// </summary>
		/// <value>The <see cref="ShowroomMenuStrip"/> object to show.</value>
		[DefaultValue(null)]
		public ShowroomMenuStrip GeneralContextMenu
		{
			get { return generalMenu; }
			set { generalMenu = value; }
		}

		/// <summary>
		/// Gets or sets the context menu to show when the user right-clicks on an empty
		/// place on a <see cref="Board"/>.
		/// </summary>
		/// <value>The <see cref="ShowroomMenuStrip"/> object to show.</value>
		[DefaultValue(null)]
		public ShowroomMenuStrip BoardContextMenu
		{
			get { return boardMenu; }
			set { boardMenu = value; }
		}

		/// <summary>
		/// Gets or sets the context menu to show when the user right-clicks on a
		/// <see cref="Thumbnail"/>.
		/// </summary>
		/// <value>The <see cref="ShowroomMenuStrip"/> object to show.</value>
		[DefaultValue(null)]
		public ShowroomMenuStrip ThumbnailContextMenu
		{
			get { return thumbnailMenu; }
			set { thumbnailMenu = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the width of the <see cref="Board"/> objects
		/// should adapt to the ratio of the showroom.
		/// </summary>
		/// <value>
		///     <c>true</c> if the boards should adapt; otherwise, <c>false</c>.
		/// </value>
		[DefaultValue(true)]
		public bool FitBoardsWidthToScreen
		{
			get { return fitWidthEnabled; }
			set { fitWidthEnabled = value; }
		}

		/// <summary>
		/// Gets or sets the maximal board width/height ratio in case the
		/// <see cref="FitBoardsWidthToScreen"/> property is set to <c>false</c>.
		/// </summary>
		/// <value>The maximal board width/height ratio.</value>
		[DefaultValue(1.33f)]
		public float MaximalBoardRatio
		{
			get { return maxBoardRatio; }
			set { maxBoardRatio = value; }
		}

		/// <summary>
		/// Gets or sets the manner in which <see cref="Board"/> objects are arranged in
		/// a showroom.
		/// </summary>
		/// <value>The formation type to be used.</value>
		[DefaultValue(BoardCollection.FormationTypes.Cylinder)]
		public BoardCollection.FormationTypes BoardsFormation
		{
			get { return Boards.Formation; }
			set
			{
				Boards.Formation = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to show the preview when hovering
		/// over thumbnails.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if the preview should be shown otherwise, <c>false</c>.
		/// </value>
		[DefaultValue(true)]
		public bool ShowImagePreview
		{
			get { return IsIdleEnabled; }
			set { IsIdleEnabled = value; }
		}

		/// <summary>
		/// Gets or sets the size of the image preview.
		/// </summary>
		/// <value>The size of the image preview.</value>
		[DefaultValue(ImagePreviewSizes.Large)]
		public ImagePreviewSizes ImagePreviewSize
		{
			get { return previewSize; }
			set { previewSize = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to draw the background of the showroom
		/// as a sky box.
		/// </summary>
		/// <value><c>true</c> if the background should be drawn; otherwise, <c>false</c>.</value>
		[DefaultValue(true)]
		public bool ShowSkyBox
		{
			get { return showSkyBox; }
			set
			{
				showSkyBox = value;
				UpdateScene();
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override ContextMenuStrip ContextMenuStrip
		{
			get { return base.ContextMenuStrip; }
			set { base.ContextMenuStrip = value; }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override ContextMenu ContextMenu
		{
			get { return base.ContextMenu; }
			set { base.ContextMenu = value; }
		}

		/// <summary>
		/// Resets the width of each <see cref="Board"/> objects to fit the
		/// ratio of the showroom while keeping the Y-axis size constant.
		/// </summary>
		public void FitBoardsAspectRatio()
		{
			if (boardStore != null)
			{
				float value;
				if (fitWidthEnabled)
				{
					value = 1f;
					float num2 = Width;
					int num3 = Height;

					value = num2/num3;
					if (maxBoardRatio != 0f)
					{
						if (value > maxBoardRatio)
						{
							value = maxBoardRatio;
						}
						else
						{
							if (value < 1f)
							{
								value = 1f;
							}
						}
					}
					Boards.BoardWidth = value*10f;
				}
				else
				{
					Boards.BoardWidth = 10f;
				}
				BoardCollection boards = Boards;
				boards.SuspendAnimation();
				Boards.Reposition();
				foreach (Board board in boardStore)
				{
					board.Thumbnails.SuspendAnimation();
					ThumbnailCollection thumbnails = board.Thumbnails;
					thumbnails.Reposition();
					board.Thumbnails.ResumeAnimation();
				}
				boards = Boards;
				boards.ResumeAnimation();
				RebuildBoardMesh();
				UpdateScene();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			bool designMode = DesignMode;
			bool flag2 = !string.IsNullOrEmpty(lastError);
			if (designMode || !isInitialized || needsDeviceReset || flag2)
			{
				Rectangle r = ClientRectangle;
				r.Width -= 1;
				r.Height -= 1;
				StringFormat stringFormat = new StringFormat();
				stringFormat.Alignment = StringAlignment.Center;
				stringFormat.LineAlignment = StringAlignment.Center;
				e.Graphics.FillRectangle(new SolidBrush(BackColor), r);
				string text = string.Empty;
				if (flag2)
				{
					text = lastError;
				}
				else
				{
					if (designMode)
					{
						text = Utilities.FromBase64Unicode("UwBoAG8AdwByAG8AbwBtACAAQwBvAG4AdAByAG8AbAAgACgARABlAHMAaQBnAG4AIABNAG8AZABlACkA");
					}
					else
					{
						if (needsDeviceReset)
						{
							text = Utilities.FromBase64Unicode("");
						}
						else
						{
							if (initializing)
							{
								text = Utilities.FromBase64Unicode("");
							}
							else
							{
								text = Utilities.FromBase64Unicode("");
							}
						}
					}
				}
				e.Graphics.DrawString(text, Font, new SolidBrush(ForeColor), r, stringFormat);
			}
			if (!designMode && isInitialized && !flag2)
			{
				UpdateScene();
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (isInitialized)
			{
				if (!needsDeviceReset)
				{
					if (Width == 0)
					{
						Width += 1;
					}
					else
					{
						if (Height == 0)
						{
							Height += 1;
						}
						else
						{
							float aspectRatio = (float)Width/Height;
							if (Scene != null)
							{
								CurrentCamera.AspectRatio = aspectRatio;
							}
							if (presentParameters != null)
							{
								presentParameters.BackBufferWidth = Width;
								presentParameters.BackBufferHeight = Height;
								ResetDevice();
							}
							RefreshView();
							FitBoardsAspectRatio();
						}
					}
				}
			}
		}
	}
}
