using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Transitions;
using ZalbeTia;
using Dranefen.General;
using Dranefen.Thumbnails;

namespace Dranefen.Slideshow
{
	/// <summary>
	/// Represents the stage of a slideshow, where images and text are displayed.
	/// <para><b>Note:</b> If you are going to embed images or text in the <see cref="SlideshowStage"/>, 
	/// remove the backgorund image of the <see cref="Slide"/> and set a solid background<br />
	/// color for the <see cref="SlideshowStage"/>, or set it's <see cref="BackgroundBrush"/> to null. The images are 
	/// painted above the background.</para>
	/// <para><b>Remarks about the animations</b>
	/// There are two directions the images can be painted, right-to-left (with negative forces), or left-to-right
	/// (with positive forces).<br />
	/// The points where the start animations stops, are the preferred points where the embedded text should appear.
	/// </para>
	/// </summary>
	public sealed class SlideshowStage : UserControl
	{
		private int phaseStartTime;
		private int pausedTime;
		private SlideCollection slides;
		private int currentSlideIndex;
		private EngineType engineType;
		private Brush backgroundBrush;
		private ThumbnailFitTypes imageFitType;

		private bool inTransition;
		private bool disposed;

		private Slide previousSlide;
		private bool allowPlaying;

		private ISlideshowEngine engine;

		private Size stageSize;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer panelTimer;
		private ContextMenuStrip contextMenuStrip;
		private Timer slideTimer;
		private Control controlsPanel;
		private bool panelVisible = false;
		private int panelStartY = 0;
		private int panelAnimationStart = 0;
		
		private int panelHideEffectTime;
		private Tween.TweenType panelHideTweenType;
		private int visibleHeightOnHidden;
		private bool controlPanelTopDocked = false;
		private bool anchorControlsPanels = false;
		private bool engineInitialized = false;

		private OnIdleCommand idleCommand;
		private bool fullScreen = false;
		private Control originalParent;
		private DockStyle originalDock;
		private Size originalSize;
		private Point originalLocation;
		private Control fullScreenControl;
		private Form fullScreenForm;

		static SlideshowStage()
		{
		}

		/// <summary>
		/// Creates the stage: its slide list and timers, with the properties at their default values.
		/// </summary>
		public SlideshowStage()
		{
			this.components = new System.ComponentModel.Container();
			this.slides = new SlideCollection(this);
			this.slideTimer = new Timer(this.components);
			this.slideTimer.Interval = 25;
			this.slideTimer.Tick += new EventHandler(SlideTimer_Tick);
			this.panelTimer = new Timer(this.components);
			this.panelTimer.Interval = 25;
			this.panelTimer.Tick += new EventHandler(PanelTimer_Tick);
			this.idleCommand = new OnIdleCommand(3000);
			this.idleCommand.Update += new EventHandler(HideCursor);

			this.stageSize = new Size(800, 600);
			this.allowPlaying = true;
			this.engineType = EngineType.Best;
			this.imageFitType = ThumbnailFitTypes.FitWithoutStretch;
			this.panelHideEffectTime = 1000;
			this.panelHideTweenType = Tween.TweenType.EaseIn;
			this.visibleHeightOnHidden = 5;

			InitializeComponent();
		}

		/// <summary>
		/// Gets or sets the size of the stage
		/// </summary>
		[DefaultValue(typeof(Size), "800, 600")]
		public Size StageSize 
		{
			get { return stageSize; }
			set { stageSize = value; }
		}
		#region Properties

		// Configuration

		/// <summary>
		/// Gets or sets a value indicating whether the slideshow will be played at design-time.
		/// </summary>
		[DefaultValue(true)]
		public bool AllowPlaying 
		{
			get { return allowPlaying; }
			set 
			{
				if(allowPlaying == value) return;

				allowPlaying = value;
				if(!allowPlaying && IsPlaying) Stop();
				RaiseAllowPlayingChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets the <typeparamref name="Dranefen.Slideshow.EngineType"/> of the SlideshowStage
		/// </summary>
		[DefaultValue(typeof(EngineType), "Best")]
		public EngineType EngineType 
		{
			get { return engineType; }
			set
			{
				if(this.DesignMode) return;

				engineType = value;
				LoadEngine();
			}
		}

		/// <summary>
		/// Gets or sets the thumbnail fit type used by images
		/// </summary>
		[DefaultValue(typeof(ThumbnailFitTypes), "FitWithoutStretch")]
		public ThumbnailFitTypes ImageFitType 
		{
			get { return imageFitType; }
			set { imageFitType = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="ContextMenuStrip"/> of the control.
		/// </summary>
		public override ContextMenuStrip ContextMenuStrip
		{
			get { return contextMenuStrip; }
			set { contextMenuStrip = value; }
		}

		/// <summary>
		/// Gets or sets the control positionated over the slide show, which contains controls
		/// like "play" and "pause" buttons.
		/// </summary>
		public Control ControlsPanel 
		{
			get { return controlsPanel; }
			set
			{
				controlsPanel = value;
				if(controlsPanel != null)
				{
					controlsPanel.MouseEnter += new EventHandler(ControlsPanel_MouseEnter); // To show control panel
					foreach(Control c in controlsPanel.Controls) c.MouseEnter += new EventHandler(ControlsPanel_MouseEnter); // To show control panel
				}
			}
		}

		private void ControlsPanel_MouseEnter(object sender, EventArgs e)
		{
			ShowControlsPanel();
		}

		/// <summary>
		/// Gets or sets the duration, in milliseconds, of the effect to hide the <see cref="ControlsPanel"/>
		/// </summary>
		[DefaultValue(1000)]
		public int PanelHideEffectTime 
		{
			get { return panelHideEffectTime; }
			set { panelHideEffectTime = value; }
		}

		/// <summary>
		/// Gets or sets the type of animation used to hide the control panel.
		/// </summary>
		[DefaultValue(typeof(Tween.TweenType), "EaseIn")]
		public Tween.TweenType PanelHideTweenType 
		{
			get { return panelHideTweenType; }
			set { panelHideTweenType = value; }
		}

		/// <summary>
		/// Gets or sets the visible height of the hiden <see cref="ControlsPanel"/>
		/// </summary>
		[DefaultValue(5)]
		public int VisibleHeightOnHidden 
		{
			get { return visibleHeightOnHidden; }
			set { visibleHeightOnHidden = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating weather the <see cref="ControlsPanel"/> is docked 
		/// to the top of the control
		/// </summary>
		[DefaultValue(false)]
		public bool ControlPanelTopDocked 
		{
			get { return controlPanelTopDocked; }
			set
			{
				controlPanelTopDocked = value;
				OnSizeChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating if the <see cref="ControlsPanel"/> is top or bottom anchored to
		/// the window border.
		/// </summary>
		[DefaultValue(false)]
		public bool AnchorControlsPanels 
		{
			get { return anchorControlsPanels; }
			set
			{
				if(anchorControlsPanels != value)
				{
					anchorControlsPanels = value;
					if(value) ShowControlsPanel();
					RaiseControlsPanelAnchorChanged(this, EventArgs.Empty);
				}
			}
		}

		// Data
		
		/// <summary>
		/// Gets or sets the background brush of the stage
		/// </summary>
		[Browsable(false)]
		public Brush BackgroundBrush 
		{
			get { return backgroundBrush; }
			set { backgroundBrush = value; }
		}
		/// <summary>
		/// Gets the current slide number
		/// </summary>
		[Browsable(false)]
		public int CurrentSlideIndex 
		{
			get { return currentSlideIndex; }
		}
		/// <summary>
		/// Gets the collection of <see cref="Dranefen.Slideshow.Slide"/> of the slideshow
		/// </summary>
		[Browsable(false)]
		public SlideCollection Slides 
		{
			get { return slides; }
			set { slides = value; }
		}

		// Status
		/// <summary>
		/// Gets a value indicating if the slideshow is playing
		/// </summary>
		[Browsable(false)]
		public bool IsPlaying 
		{
			get { return slideTimer.Enabled; }
		}

		/// <summary>
		/// Gets or sets the context menu. Use <see cref="SlideshowStage.ContextMenuStrip"/> for new applications.
		/// </summary>
		[DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override ContextMenu ContextMenu 
		{
			get { return base.ContextMenu; }
			set
			{
				base.ContextMenu = value;
			}
		}


		/// <summary>
		/// Gets a value indicating whether the underlying graphics engine was initialized.
		/// </summary>
		[Browsable(false)]
		public bool EngineInitialized 
		{
			get { return engineInitialized; }
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Triggers the animation to hide the <see cref="ControlsPanel"/>
		/// </summary>
		private void HideControlsPanel()
		{
			if(!panelVisible || controlsPanel == null || anchorControlsPanels) return;
			panelVisible = false;
			panelAnimationStart = Environment.TickCount;
			panelStartY = controlsPanel.Location.Y;
			panelTimer.Start();
		}
		/// <summary>
		/// Triggers the animation to show the <see cref="ControlsPanel"/>
		/// </summary>
		private void ShowControlsPanel()
		{
			Cursor.Show();
			if(panelVisible || controlsPanel == null) return;
			panelVisible = true;
			panelAnimationStart = Environment.TickCount;
			panelStartY = controlsPanel.Location.Y;
			panelTimer.Start();
		}
		
		/// <summary>
		/// Core method used by the animation timer to create animations.
		/// </summary>
		private void PanelTimer_Tick(object sender, EventArgs e)
		{
			int now = System.Environment.TickCount;
			float progress = (float)(now - panelAnimationStart) / panelHideEffectTime;
			if(progress > 1) progress = 1;

			int targetY;
			if(panelVisible)
			{
				if(controlPanelTopDocked) 
					targetY = 0;
				else
					targetY = this.Height - controlsPanel.Height;
			}
			else 
			{
				if(controlPanelTopDocked) 
					targetY = -controlsPanel.Height + visibleHeightOnHidden;
				else
					targetY = this.Height - visibleHeightOnHidden;
			}

			int currentY = (int) (Tween.Ease(PanelHideTweenType, progress, 4) * (targetY - panelStartY) + panelStartY);
			if(currentY != targetY) controlsPanel.Location = new Point(controlsPanel.Location.X, currentY);
			else {
				controlsPanel.Location = new Point(controlsPanel.Location.X, targetY);
				panelTimer.Stop();
			}
		}

		/// <summary>
		/// Core method used by the timer that changes the images and slides.
		/// </summary>
		private void SlideTimer_Tick(object sender, EventArgs e)
		{
			if(inTransition)
			{
				int transitionTime = Slides[CurrentSlideIndex].TransitionTime;
				int now = Environment.TickCount;
				if(transitionTime < now - phaseStartTime)
				{
					inTransition = false;
					phaseStartTime = Environment.TickCount;
				}
			}
			else
			{
				int slideTime = Slides[CurrentSlideIndex].Time;
				int now = Environment.TickCount;
				if(slideTime < now - phaseStartTime) 
				{
					inTransition = true;
					currentSlideIndex = currentSlideIndex + 1;
					if(currentSlideIndex >= Slides.Count) currentSlideIndex = 0;
					RaiseCurrentSlideChanged(this, EventArgs.Empty);
					previousSlide = this.Slides[this.PreviousSlideIndex()];
					slideTimer.Stop();
					this.PreCacheImages();
					slideTimer.Start();
					phaseStartTime = Environment.TickCount;
				} 
			}
			this.Refresh();
		}

		/// <summary>
		/// Core method that hide the mouse pointer.
		/// </summary>
		private void HideCursor(object sender, EventArgs e) 
		{
			Cursor.Hide();
		}

		/// <summary>
		/// Calculates the animations of the start and end slides.
		/// </summary>
		private void PaintSlides(PaintEventArgs e)
		{
			if(Slides.Count <= 0) return;

			Slide lastSlide = previousSlide != null ? previousSlide : Slides[PreviousSlideIndex()];
			Slide currentSlide = Slides[currentSlideIndex];
			int timePosition = System.Environment.TickCount - phaseStartTime;
			if(pausedTime > 0) timePosition = pausedTime - phaseStartTime;

			TransitionState lastImageBegin = lastSlide.imageCenterState;
			TransitionState lastImageEnd = lastSlide.imageExitState;
			TransitionState currentImageBegin = currentSlide.imageEntryState;
			TransitionState currentImageEnd = currentSlide.imageCenterState;
			TransitionState lastTextBegin = lastSlide.textCenterState;
			TransitionState lastTextEnd = lastSlide.textExitState;
			TransitionState currentTextBegin = currentSlide.textEntryState;
			TransitionState currentTextEnd = currentSlide.textCenterState;

			if(inTransition)
			{
				// Animations of the current slide image
				if(!string.IsNullOrEmpty(currentSlide.ImagePath))
				{
					float x = AnimateValue(timePosition, currentSlide, currentSlide.StartTweenType, currentSlide.StartTweenForce, currentImageBegin.RelativePosition.X, currentImageEnd.RelativePosition.X);
					float y = AnimateValue(timePosition, currentSlide, currentSlide.StartTweenType, currentSlide.StartTweenForce, currentImageBegin.RelativePosition.Y, currentImageEnd.RelativePosition.Y);
					float zoom = AnimateValue(timePosition, currentSlide, currentSlide.StartTweenType, currentSlide.StartTweenForce, currentImageBegin.Zoom, currentImageEnd.Zoom);
					float angle = AnimateValue(timePosition, currentSlide, currentSlide.StartTweenType, currentSlide.StartTweenForce, currentImageBegin.Angle, currentImageEnd.Angle);
					float alpha = AnimateValue(timePosition, currentSlide, currentSlide.StartTweenType, currentSlide.StartTweenForce, currentImageBegin.Alpha, currentImageEnd.Alpha);

					Point location = new Point((int)(x * StageSize.Width), (int)(y * StageSize.Height));
					engine.PaintImage(e, currentSlide.ImagePath, location, (byte) alpha, zoom, angle);
				}

				// Animations of the previous slide image
				if(!string.IsNullOrEmpty(lastSlide.ImagePath))
				{
					float x = AnimateValue(timePosition, lastSlide, lastSlide.EndTweenType, lastSlide.EndTweenForce, lastImageBegin.RelativePosition.X, lastImageEnd.RelativePosition.X);
					float y = AnimateValue(timePosition, lastSlide, lastSlide.EndTweenType, lastSlide.EndTweenForce, lastImageBegin.RelativePosition.Y, lastImageEnd.RelativePosition.Y);
					float zoom = AnimateValue(timePosition, lastSlide, lastSlide.EndTweenType, lastSlide.EndTweenForce, lastImageBegin.Zoom, lastImageEnd.Zoom);
					float angle = AnimateValue(timePosition, lastSlide, lastSlide.EndTweenType, lastSlide.EndTweenForce, lastImageBegin.Angle, lastImageEnd.Angle);
					float alpha = AnimateValue(timePosition, lastSlide, lastSlide.EndTweenType, lastSlide.EndTweenForce, lastImageBegin.Alpha, lastImageEnd.Alpha);

					Point location = new Point((int)(x * StageSize.Width), (int)(y * StageSize.Height));
					engine.PaintImage(e, lastSlide.ImagePath, location, (byte) alpha, zoom, angle);
				}

				// Animations of the current slide text
				if(!string.IsNullOrEmpty(currentSlide.Text))
				{
					float x = AnimateValue(timePosition, currentSlide, currentSlide.StartTweenType, currentSlide.StartTweenForce, currentTextBegin.RelativePosition.X, currentTextEnd.RelativePosition.X);
					float y = AnimateValue(timePosition, currentSlide, currentSlide.StartTweenType, currentSlide.StartTweenForce, currentTextBegin.RelativePosition.Y, currentTextEnd.RelativePosition.Y);
					float zoom = AnimateValue(timePosition, currentSlide, currentSlide.StartTweenType, currentSlide.StartTweenForce, currentTextBegin.Zoom, currentTextEnd.Zoom);
					float angle = AnimateValue(timePosition, currentSlide, currentSlide.StartTweenType, currentSlide.StartTweenForce, currentTextBegin.Angle, currentTextEnd.Angle);
					float alpha = AnimateValue(timePosition, currentSlide, currentSlide.StartTweenType, currentSlide.StartTweenForce, currentTextBegin.Alpha, currentTextEnd.Alpha);

					if(zoom < 0.1f) zoom = 0.1f;
					if(alpha < 0)
						alpha = 0;
					else if(alpha > 255)
						alpha = 255;

					PointF location = new PointF(x + currentSlide.TextRelativePosition.X, y + currentSlide.TextRelativePosition.Y);
					engine.PaintText(e, currentSlide.Text, currentSlide.Font, Color.FromArgb((int)alpha, currentSlide.FontColor), location, currentSlide.Shadowed, Color.FromArgb((int)alpha, currentSlide.ShadowColor), currentSlide.ShadowOffset, zoom, angle);
				}

				// Animations of the previous slide text
				if(!string.IsNullOrEmpty(lastSlide.Text))
				{
					float x = AnimateValue(timePosition, lastSlide, lastSlide.EndTweenType, lastSlide.EndTweenForce, lastTextBegin.RelativePosition.X, lastTextEnd.RelativePosition.X);
					float y = AnimateValue(timePosition, lastSlide, lastSlide.EndTweenType, lastSlide.EndTweenForce, lastTextBegin.RelativePosition.Y, lastTextEnd.RelativePosition.Y);
					float zoom = AnimateValue(timePosition, lastSlide, lastSlide.EndTweenType, lastSlide.EndTweenForce, lastTextBegin.Zoom, lastTextEnd.Zoom);
					float angle = AnimateValue(timePosition, lastSlide, lastSlide.EndTweenType, lastSlide.EndTweenForce, lastTextBegin.Angle, lastTextEnd.Angle);
					float alpha = AnimateValue(timePosition, lastSlide, lastSlide.EndTweenType, lastSlide.EndTweenForce, lastTextBegin.Alpha, lastTextEnd.Alpha);

					if(zoom < 0.1f) zoom = 0.1f;
					if(alpha < 0)
						alpha = 0;
					else if(alpha > 255)
						alpha = 255;

					PointF location = new PointF(x + lastSlide.TextRelativePosition.X, y + lastSlide.TextRelativePosition.Y);
					engine.PaintText(e, lastSlide.Text, lastSlide.Font, Color.FromArgb((int)alpha, lastSlide.FontColor), location, lastSlide.Shadowed, Color.FromArgb((int)alpha, lastSlide.ShadowColor), lastSlide.ShadowOffset, zoom, angle);
				}
			} 
			else
			{
				// Paint only the current slide at its resting state
				if(!string.IsNullOrEmpty(currentSlide.ImagePath))
				{
					Point location = new Point((int) (currentImageEnd.RelativePosition.X * StageSize.Width), (int) (currentImageEnd.RelativePosition.Y * StageSize.Height));
					engine.PaintImage(e, currentSlide.ImagePath, location, currentImageEnd.Alpha, currentImageEnd.Zoom, currentImageEnd.Angle);
				}

				if(!string.IsNullOrEmpty(currentSlide.Text))
				{
					PointF location = new PointF(currentTextEnd.RelativePosition.X + currentSlide.TextRelativePosition.X, currentTextEnd.RelativePosition.Y + currentSlide.TextRelativePosition.Y);
					engine.PaintText(e, currentSlide.Text, currentSlide.Font, Color.FromArgb(currentTextEnd.Alpha, currentSlide.FontColor), location, currentSlide.Shadowed, Color.FromArgb(currentTextEnd.Alpha, currentSlide.ShadowColor), currentSlide.ShadowOffset, currentTextEnd.Zoom, currentTextEnd.Angle);
				}
			}
		}

		#region Designer-generated methods
		private void InitializeComponent()
		{
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.MinimumSize = new System.Drawing.Size(50, 50);
			this.Name = "Viewer3";
			this.Text = TextCodec.DecodeBase64Text("QgBhAHMAZQA=");
			this.ResumeLayout(false);

		}
		#endregion

		#region Rendering engine methods
		
		private void LoadEngine() 
		{
			switch(engineType)
			{
				case (EngineType.Best):
					if(!LoadDirectXEngine()) 
						if(!LoadGdiEngine())
							throw new Exception(TextCodec.DecodeBase64Text("VQBuAGEAYgBsAGUAIAB0AG8AIABsAG8AYQBkACAAZQBuAGcAaQBuAGUA"));
					break; 
				case (EngineType.DirectX):
					if(!LoadDirectXEngine())
						throw new Exception(TextCodec.DecodeBase64Text("VQBuAGEAYgBsAGUAIAB0AG8AIABsAG8AYQBkACAAZQBuAGcAaQBuAGUA"));
					break;
				case (EngineType.GDI):
					if(!LoadGdiEngine())
						throw new Exception(TextCodec.DecodeBase64Text("VQBuAGEAYgBsAGUAIAB0AG8AIABsAG8AYQBkACAAZQBuAGcAaQBuAGUA"));
					break;
			}
		}

		private bool LoadDirectXEngine()
		{
			try
			{
				string enginePath = Application.StartupPath + TextCodec.DecodeBase64Text("XABEAHIAYQBuAGUAZgBlAG4ALgBTAGwAaQBkAGUAcwBoAG8AdwAuAEUAbgBnAGkAbgBlAHMALgBEAGkAcgBlAGMAdABYAC4AZABsAGwA").Replace('\\', System.IO.Path.DirectorySeparatorChar);
				
				System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFile(enginePath);
				Type[] exportedTypes = assembly.GetTypes();
				
				for(int j=0; j<exportedTypes.Length; j++ ) 
				{
					Type t = exportedTypes[j];
					if( !t.IsAbstract ) 
					{
						if( t.IsPublic && t.GetInterfaces()[0] == typeof(ISlideshowEngine) )
						{
							this.engine = (ISlideshowEngine) System.Activator.CreateInstance(t);
							break;
						}
					}
				}
				return true;
			} 
			catch
			{
				return false;
			}
			
		}

		private bool LoadGdiEngine()
		{
			try
			{
				string enginePath = Application.StartupPath + TextCodec.DecodeBase64Text("XABTAGwAaQBkAGUAcwBoAG8AdwBHAEQASQBFAG4AZwBpAG4AZQAuAGQAbABsAA==").Replace('\\', System.IO.Path.DirectorySeparatorChar);
				
				System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFile(enginePath);
				Type[] exportedTypes = assembly.GetTypes();
				
				for(int j=0; j<exportedTypes.Length; j++ ) 
				{
					Type t = exportedTypes[j];
					if( !t.IsAbstract ) 
					{
						if( t.IsPublic && t.GetInterfaces()[0] == typeof(ISlideshowEngine) )
						{
							this.engine = (ISlideshowEngine) System.Activator.CreateInstance(t);
							break;
						}
					}
				}
				return true;
			} 
			catch
			{
				return false;
			}
			
		}
		#endregion

		private int NextSlideIndex()
		{
			if(currentSlideIndex >= this.Slides.Count - 1) return 0;
			else
				return currentSlideIndex + 1;
		}

		private int PreviousSlideIndex()
		{
			if(currentSlideIndex == 0) return this.Slides.Count - 1;
			else
				return currentSlideIndex - 1;
		}

		private void PreCacheImages()
		{
			// Precache; a text-only slide has no image to cache
			if(!string.IsNullOrEmpty(this.Slides[currentSlideIndex].ImagePath))
				this.engine.PreProcessImage(this.Slides[currentSlideIndex].ImagePath);
			if(!string.IsNullOrEmpty(this.Slides[this.NextSlideIndex()].ImagePath))
				this.engine.PreProcessImage(this.Slides[this.NextSlideIndex()].ImagePath);
		}

		/// <summary>
		/// Calculates the animation value of a specified property of a slide.
		/// </summary>
		/// <param name="timePosition">The time position</param>
		/// <param name="theSlide">The theSlide that is being animated</param>
		/// <param name="tween">The type of tween (easing)</param>
		/// <param name="forceDir">The force of the tweening, from 0 to 4</param>
		/// <param name="ptBegin">The initial value of the property being animated</param>
		/// <param name="ptEnd">The end value</param>
		/// <returns>The animated value</returns>
		private float AnimateValue(int timePosition, Slide theSlide, Tween.TweenType tween, short forceDir, float ptBegin, float ptEnd)
		{
			int dur = theSlide.TransitionTime;
			float relativePosition = Tween.Ease(tween, (float) timePosition / dur, forceDir);
			return relativePosition * (ptEnd - ptBegin) + ptBegin;
		}
		#endregion

		#region Public members

		#region Overrides of UserControl
		protected override void OnKeyUp(KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case (Keys.Right):
				case (Keys.Next):
				case (Keys.Down):
					NextSlide();
					break;
				case (Keys.Left):
				case (Keys.Prior):
				case (Keys.Up):
					PreviousSlide();
					break;
				case (Keys.Return):
				case (Keys.Space):
					if(IsPlaying) Stop(); else Play();
					break;
			}

			base.OnKeyUp (e);
		}

		/// <summary>
		/// Called when the stage is redrawed
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			if(engineInitialized)
			{
				// Calls the pre-paint method of the graphics engine
				this.engine.PrePaint(e);

				this.engine.PaintBackground(e, this.backgroundBrush);

				// Draws the images
				PaintSlides(e);

				// Calls the post-paint method of the graphics engine
				this.engine.PostPaint(e);
			}
			else this.OnPaintBackground (e);
		}

		/// <summary>
		/// Called when the stage is disposed
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			Cursor.Show();
			if(!disposed)
			{
				disposed = true;
				this.Stop();
				this.idleCommand.Stop();
				if(this.engine != null) engine.FinalizeEngine();
			}
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Called when the mouse is moved over the stage
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Cursor.Show();
			this.idleCommand.Touch();
			this.HideControlsPanel();
		}

		/// <summary>
		/// Called when the mouse scrool is changed
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			if(e.Delta > 0)
				NextSlide();
			else
				PreviousSlide();
		}

		/// <summary>
		/// Called when a mouse button is unpressed over the stage
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				ContextEventArgs ea = new ContextEventArgs(e.Location);
				RaiseContextMenuShowing(this, ea);
				if(!ea.Cancel && contextMenuStrip != null)
				{
					Point mouseLoc = this.PointToScreen(e.Location);
					contextMenuStrip.Show(mouseLoc);
				}
			}
			base.OnMouseUp (e);
		}

		/// <summary>
		/// Called when the control is resized
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			if(controlsPanel != null)
			{
				controlsPanel.Size = new Size(this.Size.Width, 40);
				if(controlPanelTopDocked) 
					controlsPanel.Location = new Point();
				else
					controlsPanel.Location = new Point(0, this.Height - controlsPanel.Height);
			}
			panelVisible = true;
			base.OnSizeChanged (e);
		}
		#endregion

		#region Methods
		
		/// <summary>
		/// Sets the the image fit mode for the engine images, using the current <see cref="SlideshowStage.ImageFitType"/>
		/// </summary>
		/// <seealso cref="ISlideshowEngine.ImageFitType"/>
		public void SetEngineImageFitType()
		{
			SetEngineImageFitType(ImageFitType);
		}

		/// <summary>
		/// Sets the the image fit mode for the engine images.
		/// </summary>
		/// <param name="imageFitType">The image fit mode</param>
		/// <seealso cref="ISlideshowEngine.ImageFitType"/>
		public void SetEngineImageFitType(ThumbnailFitTypes imageFitType)
		{
			engine.ImageFitType = imageFitType;
			engine.ClearResources();
		}

		/// <summary>
		/// Sets the double buffer of the control
		/// </summary>
		public void SetDoubleBuffer(bool enable)
		{
			this.SetStyle(ControlStyles.DoubleBuffer, enable);
		}

		/// <summary>
		/// Initializes the graphics engine.
		/// </summary>
		public void InitializeEngine()
		{
			engine.ImageFitType = this.ImageFitType;
			this.engine.PaintSurface = this;
			engine.InitializeEngine();
			engineInitialized = true;
		}

		/// <summary>
		/// Causes the resources in graphics engine to be prepared for rendering.
		/// <para>Use this method if you are handling the <see cref="SlideshowStage.AllowPlayingChanged"/>
		/// event and you want to prepare the resources before playing.</para>
		/// </summary>
		public void ReprocessEngineResources()
		{
			if(engine == null) return;
			engine.ReprocessResources();
		}

		/// <summary>
		/// Causes the resources in graphics engine to be cleared. This may help you if your slideshow use
		/// many images and generate memory usage problems.
		/// </summary>
		public void ClearEngineResources()
		{
			if(engine == null) return;
			engine.ClearResources();
		}

		/// <summary>
		/// Starts the slideshow
		/// </summary>
		public void Play()
		{
			if(!allowPlaying) return;
			if(Slides.Count > 1)
			{
				if(pausedTime > 0) 
				{
					phaseStartTime = System.Environment.TickCount - (pausedTime - phaseStartTime);
				}
				else phaseStartTime = System.Environment.TickCount;

				pausedTime = 0;
				slideTimer.Start();
				
				RaisePlaying(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Stops the slideshow
		/// </summary>
		public void Stop()
		{
			slideTimer.Stop();
			pausedTime = System.Environment.TickCount;
			RaiseStopped(this, EventArgs.Empty);
		}

		/// <summary>
		/// Changes to the first slide
		/// </summary>
		public void FirstSlide()
		{
			SkipTo(0);
			Stop();
		}

		/// <summary>
		/// Changes to the last slide
		/// </summary>
		public void LastSlide()
		{
			SkipTo(Slides.Count - 1);
			Stop();
		}

		/// <summary>
		/// Changes to the previous slide
		/// </summary>
		public void PreviousSlide()
		{
			currentSlideIndex = PreviousSlideIndex();
			RaiseCurrentSlideChanged(this, EventArgs.Empty);
			inTransition = false;
			PreCacheImages();
			this.Invalidate();
			Stop();
		}

		/// <summary>
		/// Changes to the next slide
		/// </summary>
		public void NextSlide()
		{
			inTransition = false;
			currentSlideIndex = NextSlideIndex();
			RaiseCurrentSlideChanged(this, EventArgs.Empty);
			PreCacheImages();
			this.Invalidate();
			Stop();
		}

		/// <summary>
		/// Changes to a specified slide number
		/// </summary>
		public void SkipTo(int slideNumber)
		{
			if(slideNumber < 0) return;
			if(slideNumber >= Slides.Count) return;
			currentSlideIndex = slideNumber;
			RaiseCurrentSlideChanged(this, EventArgs.Empty);
			inTransition = false;
			PreCacheImages();
			this.Invalidate();
		}

		/// <summary>
		/// Changes to a slide containing an image wich <see cref="Slide.ImagePath"/> matches 
		/// the specified image path
		/// </summary>
		public void SkipTo(string imagePath)
		{
			int index = -1;

			for(int i=0; i < Slides.Count && index == -1; i++)
			{
				Slide s = Slides[i];
				if(s.ImagePath != null && s.ImagePath.ToLower() == imagePath.ToLower())
				{
					index = Slides.IndexOf(s);
				}
			}
			
			SkipTo(index);
		}
		#endregion

		#region Full screen members

		/// <summary>
		/// Gets a value indicating if it is in full screen mode
		/// </summary>
		public bool FullScreen
		{
			get
			{
				return this.fullScreen;
			}
		}

		/// <summary>
		/// Enters in full screen mode
		/// </summary>
		public void EnterFullScreen()
		{
			EnterFullScreen(this);
		}
		
		/// <summary>
		/// Enters in full screen mode using a specific control to show.
		/// </summary>
		public void EnterFullScreen(Control control)
		{
			if(fullScreen) throw new Exception("Could not change to fullscreen mode");
			this.fullScreenControl = control;
			this.fullScreenForm = new Form();
			fullScreenForm.FormBorderStyle = FormBorderStyle.None;
			fullScreenForm.WindowState = FormWindowState.Maximized;
			fullScreenForm.ControlBox = false;
			fullScreenForm.MinimizeBox = false;
			fullScreenForm.MaximizeBox = false;
			fullScreenForm.ShowInTaskbar = false;
			fullScreenForm.BackColor = this.BackColor;

			// Format the new control
			fullScreenForm.FormClosing += new FormClosingEventHandler(FullScreenForm_FormClosing);
			this.originalParent = fullScreenControl.Parent;
			this.originalDock = this.fullScreenControl.Dock;
			this.originalSize =  this.fullScreenControl.Size;
			this.originalLocation = fullScreenControl.Location;
			this.fullScreenControl.Parent.Controls.Remove(this.fullScreenControl);
			this.fullScreenForm.Controls.Add(this.fullScreenControl);
			this.fullScreenControl.Dock = DockStyle.None;
			this.fullScreenControl.Size = Screen.PrimaryScreen.Bounds.Size;
			this.fullScreenControl.Location = new Point();

			this.fullScreen = true;
			this.RaiseFullScreenModeChanged(this, EventArgs.Empty);
			fullScreenForm.ShowDialog();

		}

		private void FullScreenForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if(fullScreen) ExitFullScreen();
		}

		/// <summary>
		/// Exits the full screen mode.
		/// </summary>
		public void ExitFullScreen()
		{
			if(!this.fullScreen) return;
			this.fullScreen = false;

			// Reset the component to it's original place
			fullScreenForm.Controls.Remove(this.fullScreenControl);
			this.originalParent.Controls.Add(this.fullScreenControl);
			this.fullScreenControl.Dock = this.originalDock;
			this.fullScreenControl.Size = this.originalSize;
			this.fullScreenControl.Location = this.originalLocation;

			fullScreenForm.Close();
			RaiseFullScreenModeChanged(this, EventArgs.Empty);
		}
		#endregion

		#endregion
		#region Event Handling

			#region ContextMenuShowing

		/// <summary>
		/// Occourd when the user right-click the slideshow
		/// </summary>
		public event EventHandler<ContextEventArgs> ContextMenuShowing;

		private void RaiseContextMenuShowing(object sender, ContextEventArgs e)
		{
			if(this.ContextMenuShowing != null)
			{
				ContextMenuShowing(this, e);
			}
		}
			#endregion
			#region FullScreenModeChange
		/// <summary>
		/// Occours when the full screen mode is entered or exited
		/// </summary>
		public event EventHandler FullScreenModeChanged;
		private void RaiseFullScreenModeChanged(object sender, System.EventArgs e)
		{
			engine.OnFullScreenModeChanged();
			if(this.FullScreenModeChanged != null)
				this.FullScreenModeChanged(sender, e);
		}

			#endregion
			#region Playing
		/// <summary>
		/// Occours when the user plays the slideshow
		/// </summary>
		public event EventHandler Playing;

		private void RaisePlaying(object sender, System.EventArgs e)
		{
			if(this.Playing != null)
			{
				Playing(sender, e);
			}
		}
			#endregion
			#region Stopped
		/// <summary>
		/// Occours when the user stops the slideshow
		/// </summary>
		public event EventHandler Stopped;
		private void RaiseStopped(object sender, System.EventArgs e)
		{
			if(this.Stopped != null)
			{
				Stopped(sender, e);
			}
		}
			#endregion
			#region AllowPlayingChanged
		/// <summary>
		/// Occours when the <see cref="AllowPlaying"/> property was changed
		/// </summary>
		public event EventHandler AllowPlayingChanged;
		private void RaiseAllowPlayingChanged(object sender, System.EventArgs e)
		{
			if(this.AllowPlayingChanged != null)
			{
				AllowPlayingChanged(sender, e);
			}
		}
			#endregion
			#region SlideCountChanged
		/// <summary>
		/// Occours when a slide is added or removed
		/// </summary>
		public event EventHandler SlideCountChanged;

		internal void RaiseSlideCountChanged(object sender, EventArgs e)
		{
			if(this.SlideCountChanged != null)
			{
				SlideCountChanged(sender, e);
			}
		}
			#endregion
			#region CurrentSlideChanged
		/// <summary>
		/// Occours when the <see cref="CurrentSlideIndex"/> property was changed
		/// </summary>
		public event EventHandler CurrentSlideChanged;
		internal void RaiseCurrentSlideChanged(object sender, EventArgs e)
		{
			if(this.CurrentSlideChanged != null)
				CurrentSlideChanged(sender, e);
		}
			#endregion
			#region ControlsPanelAnchorchanged
		/// <summary>
		/// Occours when <see cref="AnchorControlsPanels"/> is changed.
		/// </summary>
		public event EventHandler ControlsPanelAnchorChanged;

		private void RaiseControlsPanelAnchorChanged(object sender, EventArgs e)
		{
			if(this.ControlsPanelAnchorChanged != null)
				ControlsPanelAnchorChanged(sender, e);
		}
			#endregion

		#endregion
	}
}
