using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalbeTia
{
	/// <summary>
	/// Base of the skinned track bars: a track with a thumb button (ControlButton) that moves between
	/// Minimum and Maximum, rulers beside the track, paging on a press of the track (repeated while held)
	/// and keyboard steps on the thumb. The derived bars lay the track out vertically or horizontally.
	/// </summary>
	public abstract class TrackBarBase : BaseControl
	{
		public delegate void ValueChangedHandler(object sender, EventArgs e);

		/// <summary>What the rulers beside the track show.</summary>
		public enum RulerTypes
		{
			None,
			Lines,
			Values,
			CustomValues,
			ImageList,
			Both,
			Default
		}

		/// <summary>Where the thumb sits across the track.</summary>
		public enum ControlButtonPositions
		{
			Near,
			Center,
			Far
		}

		/// <summary>Free space kept before and after the thumb's travel.</summary>
		public struct ControlButtonBoundsStructure
		{
			public int Near;
			public int Far;
		}

		private const int PlainThumbSize = 14;

		private readonly Button controlButton = new Button();
		private ControlButtonBoundsStructure controlButtonBounds;
		private ControlButtonPositions controlButtonPosition = ControlButtonPositions.Center;
		private int value;
		private int minimum;
		private int maximum = 10;
		private int largeChange = 5;
		private int lineRulerThickness = 1;
		private Color rulersColor = Color.Gray;
		private RulerTypes rulersType = RulerTypes.None;
		private string valuesFormat = "{0}";
		private string[] customValues;
		private ImageList imageList;
		private Bitmap trackCenterBitmap;
		private Bitmap trackNearBitmap;
		private Bitmap trackFarBitmap;

		/// <summary>The rulers, drawn over the track.</summary>
		protected Bitmap RulersBitmap;
		/// <summary>True while the thumb is dragged.</summary>
		protected bool m_Moving;
		/// <summary>Where in the thumb the drag began.</summary>
		protected Point MouseStartPosition;
		/// <summary>The press that pages the track; replayed by MouseDownTimer.</summary>
		protected MouseEventArgs MouseDownEventArgs;
		/// <summary>Side of the thumb that was pressed.</summary>
		protected ControlButtonPositions MouseDownDirection;
		/// <summary>Wait before paging repeats, and the repeat interval, in milliseconds.</summary>
		protected int MouseDownDelay = 400;
		protected int MouseDownSpeed = 80;
		protected readonly Timer MouseDownDelayTimer = new Timer();
		protected readonly Timer MouseDownTimer = new Timer();

		public event ValueChangedHandler ValueChanged;

		protected TrackBarBase()
		{
			TabStop = false;
			controlButton.Size = new Size(PlainThumbSize, PlainThumbSize);
			controlButton.ShowText = false;
			controlButton.KeyDown += new KeyEventHandler(ControlButton_KeyDown);
			controlButton.PreviewKeyDown += new PreviewKeyDownEventHandler(ControlButton_PreviewKeyDown);
			controlButton.MouseDown += new MouseEventHandler(ControlButton_MouseDown);
			controlButton.MouseMove += new MouseEventHandler(ControlButton_MouseMove);
			controlButton.MouseUp += new MouseEventHandler(ControlButton_MouseUp);
			Controls.Add(controlButton);
			trackCenterBitmap = Track(Color.FromArgb(170, 170, 170));
			trackNearBitmap = Track(Color.FromArgb(140, 140, 140));
			trackFarBitmap = Track(Color.FromArgb(140, 140, 140));
			MouseDownDelayTimer.Tick += new EventHandler(MouseDownDelayTimer_Tick);
			MouseDownTimer.Tick += new EventHandler(MouseDownTimer_Tick);
		}

		private static Bitmap Track(Color color)
		{
			Bitmap bitmap = new Bitmap(4, 4);
			using (Graphics g = Graphics.FromImage(bitmap))
				g.Clear(color);
			return bitmap;
		}

		#region Properties

		/// <summary>The thumb.</summary>
		[Browsable(false)]
		public Button ControlButton
		{
			get { return controlButton; }
		}

		[Browsable(false)]
		public ControlButtonBoundsStructure ControlButtonBounds
		{
			get { return controlButtonBounds; }
			set
			{
				controlButtonBounds = value;
				RepositionControlButton();
			}
		}

		[DefaultValue(ControlButtonPositions.Center)]
		public ControlButtonPositions ControlButtonPosition
		{
			get { return controlButtonPosition; }
			set
			{
				controlButtonPosition = value;
				RepositionControlButton();
				RebuildRulers();
			}
		}

		[DefaultValue(0)]
		public int Value
		{
			get { return value; }
			set
			{
				int v = Math.Max(minimum, Math.Min(maximum, value));
				if (v == this.value)
					return;
				this.value = v;
				RepositionControlButton();
				Invalidate();
				if (ValueChanged != null)
					ValueChanged(this, EventArgs.Empty);
			}
		}

		[DefaultValue(0)]
		public int Minimum
		{
			get { return minimum; }
			set
			{
				minimum = value;
				if (maximum < minimum)
					maximum = minimum;
				Value = Math.Max(this.value, minimum);
				RepositionControlButton();
				RebuildRulers();
			}
		}

		[DefaultValue(10)]
		public int Maximum
		{
			get { return maximum; }
			set
			{
				maximum = value;
				if (minimum > maximum)
					minimum = maximum;
				Value = Math.Min(this.value, maximum);
				RepositionControlButton();
				RebuildRulers();
			}
		}

		[DefaultValue(5)]
		public int LargeChange
		{
			get { return largeChange; }
			set { largeChange = value; }
		}

		[DefaultValue(1)]
		public int LineRulerThickness
		{
			get { return lineRulerThickness; }
			set { lineRulerThickness = value; RebuildRulers(); }
		}

		[DefaultValue(typeof(Color), "Gray")]
		public Color RulersColor
		{
			get { return rulersColor; }
			set { rulersColor = value; RebuildRulers(); }
		}

		[DefaultValue(RulerTypes.None)]
		public RulerTypes RulersType
		{
			get { return rulersType; }
			set { rulersType = value; RebuildRulers(); }
		}

		/// <summary>Format of the values on the rulers, with {0} for the value.</summary>
		[DefaultValue("{0}")]
		public string ValuesFormat
		{
			get { return valuesFormat; }
			set { valuesFormat = value; RebuildRulers(); }
		}

		/// <summary>Ruler texts for the values from Minimum on (RulerTypes.CustomValues).</summary>
		[DefaultValue(null)]
		public string[] CustomValues
		{
			get { return customValues; }
			set { customValues = value; RebuildRulers(); }
		}

		/// <summary>Ruler images for the values from Minimum on (RulerTypes.ImageList).</summary>
		[DefaultValue(null)]
		public ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; RebuildRulers(); }
		}

		protected Bitmap TrackCenterBitmap
		{
			get { return trackCenterBitmap; }
		}

		protected Bitmap TrackNearBitmap
		{
			get { return trackNearBitmap; }
		}

		protected Bitmap TrackFarBitmap
		{
			get { return trackFarBitmap; }
		}

		#endregion

		/// <summary>The custom ruler text of a value, or an empty text.</summary>
		protected string GetCustomValue(int value)
		{
			int index = value - minimum;
			if (customValues == null || index < 0 || index >= customValues.Length)
				return string.Empty;
			return customValues[index];
		}

		/// <summary>The ruler image of a value, or null.</summary>
		protected Image GetImage(int value)
		{
			int index = value - minimum;
			if (imageList == null || index < 0 || index >= imageList.Images.Count)
				return null;
			return imageList.Images[index];
		}

		private void RebuildRulers()
		{
			if (RulersBitmap != null)
				RulersBitmap.Dispose();
			RulersBitmap = null;
			CreateRulersBitmap();
			Invalidate();
		}

		/// <summary>Draws the rulers into RulersBitmap.</summary>
		protected abstract void CreateRulersBitmap();

		/// <summary>Pages the track toward the press.</summary>
		protected abstract void DoMouseDown(MouseEventArgs mevent);

		/// <summary>Places the thumb for the current value.</summary>
		protected abstract void RepositionControlButton();

		/// <summary>Steps the value by the keys pressed on the thumb.</summary>
		protected abstract void ControlButton_KeyDown(object sender, KeyEventArgs e);

		/// <summary>Drags the thumb.</summary>
		protected abstract void ControlButton_MouseMove(object sender, MouseEventArgs e);

		/// <summary>Shows the track at once while the user scrolls it.</summary>
		protected virtual void OnTrackScrolling(object sender, EventArgs e)
		{
			Update();
		}

		private void ControlButton_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// The arrow keys step the thumb instead of moving the focus.
			switch (e.KeyCode)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
					e.IsInputKey = true;
					break;
			}
		}

		private void ControlButton_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				m_Moving = true;
				MouseStartPosition = e.Location;
			}
		}

		private void ControlButton_MouseUp(object sender, MouseEventArgs e)
		{
			m_Moving = false;
		}

		private void MouseDownDelayTimer_Tick(object sender, EventArgs e)
		{
			MouseDownDelayTimer.Stop();
			MouseDownTimer.Start();
		}

		private void MouseDownTimer_Tick(object sender, EventArgs e)
		{
			DoMouseDown(MouseDownEventArgs);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			ControlButton_KeyDown(this, e);
			base.OnKeyDown(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			RepositionControlButton();
			RebuildRulers();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (RulersBitmap != null)
				e.Graphics.DrawImageUnscaled(RulersBitmap, ClientRectangle.Location);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				MouseDownDelayTimer.Dispose();
				MouseDownTimer.Dispose();
				if (RulersBitmap != null)
					RulersBitmap.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
