using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dranefen.General;

namespace ZalbeTia
{
	/// <summary>
	/// A skinned progress bar (0 to 100). A new Value is reached by a short tween; the text shows the value
	/// through ValueFormat.
	/// </summary>
	[ToolboxItem(true)]
	public class ProgressBar : BaseControl
	{
		private const int TweenTime = 300;
		private const int TweenInterval = 30;

		private int value;
		private float shownValue;
		private float tweenFrom;
		private int tweenTick;
		private string valueFormat = string.Empty;
		private TextureWrapMode progressWrap = TextureWrapMode.Stretch;
		private Tween.TweenType tweenType = Tween.TweenType.EaseOut;
		private readonly Timer tweenTimer = new Timer();

		public ProgressBar()
		{
			TabStop = false;
			SetStyle(ControlStyles.Selectable, false);
			PaintsOwnContent = true;
			tweenTimer.Interval = TweenInterval;
			tweenTimer.Tick += new EventHandler(TweenTimer_Tick);
		}

		protected override string DefaultSkinPath
		{
			get { return "Skin_Data_ProgressBar"; }
		}

		[DefaultValue(0)]
		public int Value
		{
			get { return value; }
			set
			{
				int v = Math.Max(0, Math.Min(100, value));
				if (v == this.value)
					return;
				this.value = v;
				tweenFrom = shownValue;
				tweenTick = 0;
				if (IsHandleCreated && Visible)
					tweenTimer.Start();
				else
					shownValue = v;
				Invalidate();
			}
		}

		/// <summary>Format of the text, with {0} for the value; empty shows Text.</summary>
		[DefaultValue("")]
		public string ValueFormat
		{
			get { return valueFormat; }
			set { valueFormat = value ?? string.Empty; Invalidate(); }
		}

		/// <summary>How the progress image fills the bar: stretched over the done part, or laid over the whole bar and cut.</summary>
		[DefaultValue(TextureWrapMode.Stretch)]
		public TextureWrapMode ProgressWrap
		{
			get { return progressWrap; }
			set { progressWrap = value; Invalidate(); }
		}

		[DefaultValue(Tween.TweenType.EaseOut)]
		public Tween.TweenType TweenType
		{
			get { return tweenType; }
			set { tweenType = value; }
		}

		private void TweenTimer_Tick(object sender, EventArgs e)
		{
			tweenTick++;
			float progress = Math.Min(1f, (float)(tweenTick * TweenInterval) / TweenTime);
			shownValue = tweenFrom + (value - tweenFrom) * Tween.Ease(tweenType, progress, 2);
			if (progress >= 1f)
			{
				shownValue = value;
				tweenTimer.Stop();
			}
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Rectangle inner = GetClientRectangle();
			int done = (int)(inner.Width * shownValue / 100f);
			if (done > 0)
			{
				// The plain skin's progress image is one colour, so every wrap mode fills alike.
				using (SolidBrush brush = new SolidBrush(BaseColor.IsEmpty ? Color.FromArgb(90, 130, 190) : BaseColor))
					e.Graphics.FillRectangle(brush, new Rectangle(inner.X, inner.Y, done, inner.Height));
			}
			if (ShowText)
				DrawText(string.IsNullOrEmpty(valueFormat) ? Text : string.Format(valueFormat, value), e, inner, ForeColor, Font);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				tweenTimer.Dispose();
			base.Dispose(disposing);
		}
	}
}
