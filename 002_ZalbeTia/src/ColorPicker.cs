using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace ZalbeTia
{
	/// <summary>
	/// A picker for choosing a color from a palette.
	/// </summary>
	[DefaultEvent("PickedColorChanged")]
	[Designer(typeof(Design.ColorPickerDesigner))]
	public sealed class ColorPicker : Control, ISupportInitialize
	{


		#region Enums
		/// <summary>
		/// Types of Pickers.
		/// </summary>
		public enum PickerTypes
		{
			Circle, Line
		}

		/// <summary>
		/// Types of Palettes.
		/// </summary>
		public enum PaletteTypes
		{
			/// <summary>
			/// Custom palette.
			/// </summary>
			Custom, 
			/// <summary>
			/// Palette of colors, can't be redrawn.
			/// </summary>
			Color,
			/// <summary>
			/// 2-dimensional palette of colors and saturitions, can't be redrawn.
			/// </summary>
			ColorAndSaturation,
			/// <summary>
			/// 2-dimensional palette of colors and brightness, can't be redrawn.
			/// </summary>
			ColorAndBrightness,
			/// <summary>
			/// 1-dimensional palette of brightness, can be redrawn.
			/// </summary>
			Brightness, 
			/// <summary>
			/// 1-dimensional palette of colors, can be redrawn.
			/// </summary>
			ColorBrightness, 
			/// <summary>
			/// 1-dimensional palette of saturations, can be redrawn.
			/// </summary>
			ColorSaturation, 
		}
		#endregion


		#region Fields
		private System.ComponentModel.IContainer components;

		// Data
		private Bitmap customPalette = null, brightnessCache = null, saturationCache = null;

		private PaletteTypes paletteType = PaletteTypes.Color;
		private PickerTypes pickerType = PickerTypes.Circle;

		private byte pickerWidth = 1;
		private bool isPicking = false;
		private int pickerRadius = 10;
		private Point pickedLocation = Point.Empty;

		private Color pickedColor = Color.White;
		private Color pickerColor = Color.White;
		private Color paintedColor = Color.Red;

		private Color pickerShadowColor = Color.FromArgb(50, Color.Black);
		private bool pickerShadowed = true;


		// Defaults
		private Bitmap defaultColorsPalette = Dranefen.Skin.Skin.Skin_ColorPicker_ColorPalette;
		private Bitmap defaultBrightnePalette = Dranefen.Skin.Skin.Skin_ColorPicker_BrightnessPalette;
		private Bitmap defaultColorAndSaturationPalette = Dranefen.Skin.Skin.Skin_ColorPicker_ColorAndSaturationPalette;
		private Bitmap defaultColorAndBrightnessPalette = Dranefen.Skin.Skin.Skin_ColorPicker_ColorAndBrightnessPalette;
				

		// Buffer
		private Bitmap buffer;
		
		// Initialization
		private bool isInitializing = false;
		
		// Events
		public delegate void EventHandler(object sender, EventArgs e);
		public event EventHandler PickedColorChanged;
		public event EventHandler PickedLocationChanged;
		#endregion

		/// <summary>
		/// Creates a new <see cref="ColorPicker"/>.
		/// </summary>
		public ColorPicker()
		{
			// Control Styles
			this.SetStyle(
				ControlStyles.UserPaint			|
				ControlStyles.ResizeRedraw		|
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer, true);


			// Builds the buffer up front so that painting and picking have one from the start.
			DrawToBuffer();
		}
				
		#region Properties
		/// <summary>
		/// Type of palette used.
		/// </summary>
		[DefaultValue(PaletteTypes.Color)]
		public PaletteTypes Palette
		{
			get { return this.paletteType; }
			set
			{
				this.paletteType = value;

				// Fall back to the default palette when no custom palette is set
				if (value == PaletteTypes.Custom && this.customPalette == null)
					this.paletteType = PaletteTypes.Color;


				// Specific Action for Predefined Palettes
				if (this.paletteType == PaletteTypes.ColorBrightness)
				{
					// The cache must be rebuilt before DrawToBuffer, because PaletteBitmap returns
					// that cache for this palette type.
					this.ReDrawColorBrightnessPalette();
				}
				else if (this.paletteType == PaletteTypes.ColorSaturation)
				{
					this.ReDrawColorSaturationPalette();
				}


				this.DrawToBuffer();
			}
		}

		/// <summary>
		/// Gets or sets the custon color palette.
		/// </summary>
		public Bitmap CustomPalette
		{
			get { return this.customPalette; }
			set
			{
				// The field is set before Palette, so the Custom check in the Palette setter sees
				// the new bitmap.
				this.customPalette = value;
				if (value == null)
					this.Palette = PaletteTypes.Color;
				else
					this.Palette = PaletteTypes.Custom;
			}
		}
		
		/// <summary>
		/// Gets the <see cref="Bitmap"/> that is used as Palette.
		/// </summary>
		[Browsable(false)]
		public Bitmap PaletteBitmap
		{
			get 
			{
				switch (this.Palette)
				{
					case PaletteTypes.Brightness:
						return this.defaultBrightnePalette;
					case PaletteTypes.ColorAndSaturation:
						return this.defaultColorAndSaturationPalette;
					case PaletteTypes.ColorAndBrightness:
						return this.defaultColorAndBrightnessPalette;						
					case PaletteTypes.ColorBrightness:
						// This cache is null until a ColorBrightness palette has been drawn; a
						// null result makes DrawToBuffer clear the buffer.
						return this.brightnessCache;
					case PaletteTypes.ColorSaturation:
						return this.saturationCache;
					case PaletteTypes.Custom:
						return this.customPalette;
					default:
						return this.defaultColorsPalette;
				}
			}
		}
		

		/// <summary>
		/// Gets or sets the picker type.
		/// </summary>
		[DefaultValue(PickerTypes.Circle)]
		public PickerTypes PickerType
		{
			get { return this.pickerType; }
			set
			{
				this.pickerType = value;
				
				this.Invalidate();				
			}
		}

		/// <summary>
		/// Gets or sets the picker width.
		/// </summary>
		[DefaultValue((byte)1)]
		public byte PickerWidth
		{
			get { return this.pickerWidth; }
			set
			{
				// A byte is never negative, so this rejects only zero.
				if (value <= 0) return;
				this.pickerWidth = value;

				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the picker radius.
		/// </summary>
		[DefaultValue(10)]
		public int PickerRaduis
		{
			get { return this.pickerRadius; }
			set
			{
				if (value <= 0) return;
				this.pickerRadius = value;

				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the picker color.
		/// </summary>
		[DefaultValue(typeof(Color), "White")]
		public Color PickerColor
		{
			get { return this.pickerColor; }
			set
			{
				this.pickerColor = value;
				
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the location of the picker on the palette.
		/// </summary>
		[DefaultValue(typeof(Point), "0,0")]
		public Point PickedLocation
		{			
			get { return this.pickedLocation; }
			set 
			{
				this.pickedLocation = value;
				this.PickColor(this.pickedLocation);
			}
		}

		/// <summary>
		/// Gets or sets the palette color, this property is only
		/// avaible in ColorBrightness and ColorSaturation.
		/// </summary>
		/// <seealso cref="PaletteTypes.ColorBrightness"/>
		/// <seealso cref="PaletteTypes.ColorSaturation"/>
		[DefaultValue(typeof(Color), "Red")]
		public Color PaletteColor
		{
			get { return this.paintedColor; }
			set
			{
				// Skipping equal values avoids regenerating the cached gradient bitmap.
				if (this.paintedColor != value)
				{
					this.paintedColor = value;

					// Repaint only with specific palettes
					if (this.Palette == PaletteTypes.ColorBrightness)
						this.ReDrawColorBrightnessPalette();
					else if (this.Palette == PaletteTypes.ColorSaturation)
						this.ReDrawColorSaturationPalette();

					this.Invalidate();
				}
			}			
		}

		/// <summary>
		/// Gets or sets the shadow color of the picker.
		/// </summary>
		[DefaultValue(typeof(Color), "50,0,0,0")]
		public Color PickerShadowColor
		{
			get { return this.pickerShadowColor; }
			set 
			{
				this.pickerShadowColor = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets whether a shadow should be drawn under the picker.
		/// </summary>
		[DefaultValue(true)]
		public bool PickerShadowed
		{
			get { return this.pickerShadowed; }
			set
			{
				this.pickerShadowed = value;
				this.Invalidate();
			}
		}


		/// <summary>
		/// Gets the picked color.
		/// </summary>
		[Browsable(false)]
		public Color PickedColor
		{
			get { return this.pickedColor; }
		}
		#endregion



		// Methods
		// Private
		private void ReDrawColorBrightnessPalette()
		{
			float hue, saturation, brightness = 0;

			// Get HSV
			Dranefen.General.Imaging.RGBtoHSV(this.paintedColor.R, this.paintedColor.G, this.paintedColor.B,
				out hue, out saturation, out brightness);

			// Set
			SetColorBrightnessPalette(hue, saturation);
		}
		
		/// <summary>
		/// Sets HSV color from H, S in ColorBrightness Palette, only avaible with Palette = ColorBrightness.
		/// </summary>
		/// <param name="hue">0-360</param>
		/// <param name="saturation">0-1</param>
		public void SetColorBrightnessPalette(float hue, float saturation)
		{
			byte r, g,b;
			// Brightness is forced to 1, so the gradient runs from black to the full-brightness
			// color. For example, hue 0 with saturation 1 gives black to red across 100 pixels.
			Dranefen.General.Imaging.HSVtoRGB(hue, saturation, 1f, out r, out g, out b);
			Color color = Color.FromArgb(r, g, b);
			// paintedColor is replaced by the normalized color, so PaletteColor then reads back
			// the full-brightness variant rather than the value that was set.
			this.paintedColor = color;
			
			if(this.brightnessCache != null)
				this.brightnessCache.Dispose();
			// The cache is a fixed 100x20 bitmap; DrawToBuffer stretches it to the control's size.
			this.brightnessCache = new Bitmap(100, 20);

			using (Graphics g1 = Graphics.FromImage(this.brightnessCache))
			{
				g1.FillRectangle(new LinearGradientBrush(Point.Empty,
					new Point(100, 0), Color.Black, color),
					new Rectangle(0, 0, 100, 20));
			}

			this.DrawToBuffer();
		}


		private void ReDrawColorSaturationPalette()
		{
			float hue, saturation, brightness = 0;

			// Get HSV
			Dranefen.General.Imaging.RGBtoHSV(this.paintedColor.R, this.paintedColor.G, this.paintedColor.B,
				out hue, out saturation, out brightness);

			SetColorSaturationPalette(hue, brightness);
		}
		
		/// <summary>
		/// Sets HSV color from H, V in ColorSaturation Palette, only avaible with Palette = ColorSaturation.
		/// </summary>
		/// <param name="hue">0-360</param>
		/// <param name="brightness">0-1</param>
		public void SetColorSaturationPalette(float hue, float brightness)
		{
			byte r, g, b;
			// Saturation is forced to 1, so the gradient runs from gray to the fully saturated
			// color at the given brightness.
			Dranefen.General.Imaging.HSVtoRGB(hue, 1f, brightness, out r, out g, out b);
			Color color = Color.FromArgb(r, g, b);
			this.paintedColor = color;

			if (this.saturationCache != null)
				this.saturationCache.Dispose();
			// Like the brightness cache, this is a fixed 100x20 bitmap stretched to the control's
			// size.
			this.saturationCache = new Bitmap(100, 20);

			using (Graphics g1 = Graphics.FromImage(this.saturationCache))
			{
				g1.FillRectangle(new LinearGradientBrush(Point.Empty,
					new Point(100, 0), Color.Gray, color),
					new Rectangle(0, 0, 100, 20));
			}

			this.DrawToBuffer();
		}

		#region Picking

		/// <summary>
		/// Picks a color from a point and sets it as current.
		/// </summary>
		/// <param name="pickLocation">Location of the color to be picked.</param>
		/// <returns>The picked color.</returns>
		public Color PickColor(Point pickLocation)
		{
			// Before a buffer exists, or between BeginInit and EndInit, nothing changes and
			// Color.Empty is returned.
			if (this.buffer != null && !this.isInitializing)
			{
				// Clamps into the client area. With Width 100, X = 130 becomes 99 and X = -5
				// becomes 0.
				if (pickLocation.X < 0)
					pickLocation.X = 0;
				
				// < Width
				if (pickLocation.X > ClientRectangle.Width - 1)
					pickLocation.X = ClientRectangle.Width - 1;
				
				if (pickLocation.Y < 0)
				{
					pickLocation.Y = 0;
				}
				// < Height
				if (pickLocation.Y > ClientRectangle.Height - 1)
					pickLocation.Y = this.ClientRectangle.Height - 1;
					
				
				// Reads from the stretched buffer, not from PaletteBitmap, so the picked color is
				// the pixel shown under the marker.
				Color pickedColor = this.buffer.GetPixel(pickLocation.X, pickLocation.Y);

				// PickedColorChanged fires only when the color differs, but PickedLocationChanged
				// fires on every successful pick.
				if (pickedColor != this.pickedColor)
				{
					this.pickedColor = pickedColor;
					if (!this.isInitializing)
						this.OnPickedColorChanged(this, EventArgs.Empty);
				}

				// Stores the clamped point, so the marker is drawn inside the control.
				this.pickedLocation = pickLocation;
				this.OnPickedLocationChanged(this, EventArgs.Empty);

				this.Invalidate();
				return this.pickedColor;
			}
				
			return Color.Empty;
		}
		#endregion

		
		private void DrawToBuffer()
		{
			if (this.buffer != null)
				this.buffer.Dispose();

			if (this.PaletteBitmap != null && this.ClientRectangle.Width > 0 && this.ClientRectangle.Height > 0)
			{
				// The buffer matches the client area, so any location clamped by PickColor is a
				// valid GetPixel coordinate.
				this.buffer = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);

				using (Graphics bufferGraphics = Graphics.FromImage(this.buffer))
				{
					// Nearest-neighbor keeps scaled pixels unblended, so every buffer color is a
					// color from the palette bitmap.
					bufferGraphics.InterpolationMode = InterpolationMode.NearestNeighbor;

					ImageAttributes attr = new ImageAttributes();
					// TileFlipXY mirrors the image when sampling past its edges, so stretched
					// borders repeat edge pixels instead of fading toward transparent.
					attr.SetWrapMode(WrapMode.TileFlipXY);

					// The source rectangle is the full bitmap width but two rows short of its
					// height, and it is stretched over the whole client area.
					bufferGraphics.DrawImage(this.PaletteBitmap,
						this.ClientRectangle, 0, 0, this.PaletteBitmap.Width, this.PaletteBitmap.Height - 2,
						GraphicsUnit.Pixel, attr);
				}
			}
			else
				this.buffer = null;
			
			this.Invalidate();
		}

		#region Properties Overriden

		protected override Size DefaultSize
		{
			// The default size follows the current palette bitmap.
			get{return this.PaletteBitmap.Size;}
		}
		
		#endregion


		#region Events Overriden
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(this.components != null)
					components.Dispose();
				if (this.buffer != null)
					this.buffer.Dispose();
				if (this.brightnessCache != null)
					this.brightnessCache.Dispose();
				if (this.saturationCache != null)
					this.saturationCache.Dispose();
			}
			base.Dispose(disposing);
		}
		
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
		}
		
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// The flag is set before picking so that mouse moves keep picking until the button is
			// released.
			this.isPicking = true;
			this.PickColor(e.Location);

			base.OnMouseDown(e);
		}
		
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (this.isPicking)
			{
				this.PickColor(e.Location);
			}
			
			base.OnMouseMove(e);
		}
		
		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.isPicking = false;

			base.OnMouseUp(e);
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.buffer != null)
				e.Graphics.DrawImageUnscaled(this.buffer, Point.Empty);
			else
				base.OnPaint(e);

			Color pickerColor = this.PickerColor;
			byte pickerWidth = this.pickerWidth;
			Pen picker = new Pen(pickerColor, (float)pickerWidth);
			
			Color pickerShadowColor = this.PickerShadowColor;
			byte pickerShadowWidth = this.pickerWidth;
			Pen shadow = new Pen(pickerShadowColor, (float)pickerShadowWidth);
			
			switch(this.PickerType)
			{
				case PickerTypes.Circle:
					if(this.pickerShadowed)
						e.Graphics.DrawEllipse(shadow, new Rectangle(this.pickedLocation.X - this.PickerRaduis / 2 + 1, 
							this.pickedLocation.Y - this.PickerRaduis / 2 + 1, this.PickerRaduis, this.PickerRaduis));
					e.Graphics.DrawEllipse(picker, new Rectangle(this.pickedLocation.X - this.PickerRaduis / 2, 
						this.pickedLocation.Y - this.PickerRaduis / 2, this.PickerRaduis, this.PickerRaduis));
				break;
				
				case PickerTypes.Line:
					if(this.pickerShadowed)
						e.Graphics.DrawLine(shadow, new Point(this.pickedLocation.X + 1, 0), new Point(this.pickedLocation.X + 1, this.ClientRectangle.Height));
					e.Graphics.DrawLine(picker, new Point(this.pickedLocation.X, 0), new Point(this.pickedLocation.X, this.ClientRectangle.Height));
				break;
			}
			
			picker.Dispose();
			shadow.Dispose();
		}
		
		protected override void OnResize(EventArgs e)
		{
			// Redraw
			this.DrawToBuffer();

            base.OnResize(e);
		}


		#region Events
		private void OnPickedColorChanged(object sender, EventArgs e)
		{
			if (this.PickedColorChanged != null)
				this.PickedColorChanged(sender, e);
		}

		private void OnPickedLocationChanged(object sender, EventArgs e)
		{
			if (this.PickedLocationChanged != null)
				this.PickedLocationChanged(sender, e);
		}
		#endregion
		#endregion



		/// <summary>
		/// Sets the size of the <see cref="ColorPicker"/> to the default
		/// for the current <see cref="Palette"/>.
		/// </summary>
		public void SetDefaultSize()
		{
			this.Size = this.PaletteBitmap.Size;
		}



		#region ISupportInitialize Members

		public void BeginInit()
		{
			// While initializing, PickColor changes nothing, so designer-set properties can arrive
			// in any order.
			this.isInitializing = true;
		}

		public void EndInit()
		{
			// Re-applies the stored location once properties are in place.
			this.isInitializing = false;
			this.PickColor(this.pickedLocation);
		}

		#endregion
	}
}
