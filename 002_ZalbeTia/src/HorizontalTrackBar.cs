using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace ZalbeTia
{
	/// <summary>Represents a skinned horizontal track bar control (the mirror of VerticalTrackBar: Minimum at the left).</summary>
	[ToolboxItem(true)]
	public sealed class HorizontalTrackBar : TrackBarBase
	{
		protected override string DefaultSkinPath
		{
			get { return (@"Skin_Data_HorizontalTrackBar"); }
		}

		[DefaultValue("Skin_Data_HorizontalTrackBar")]
		public override string SkinPath { get { return base.SkinPath; } set { base.SkinPath = value; } }

		protected override void ControlButton_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				// Left and Down move toward Minimum, which sits at the left of the track.
				case Keys.Left:
				case Keys.Down:
					Value -= 1;
					OnTrackScrolling(this, EventArgs.Empty);
					break;
				case Keys.Right:
				case Keys.Up:
					Value += 1;
					OnTrackScrolling(this, EventArgs.Empty);
					break;
				case Keys.Prior:
					Value = Value - LargeChange;
					OnTrackScrolling(this, EventArgs.Empty);
					break;
				case Keys.Next:
					Value = Value + LargeChange;
					OnTrackScrolling(this, EventArgs.Empty);
					break;
			}
		}

		protected override void ControlButton_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_Moving)
			{
				BaseControl ctrl = (BaseControl)sender;
				Point control_location = ctrl.Location;
				Point point = new Point(((control_location.X + e.X) - MouseStartPosition.X), control_location.Y);
				if ((e.X < -ControlButton.Location.X))
					point.X = 0;
				if ((e.X > (this.ClientRectangle.Width - ControlButton.Location.X)))
					point.X = this.ClientRectangle.Width;
				int value = X_to_position(point.X);
				if (Value != value)
					Value = value;
			}
		}

		protected override void CreateRulersBitmap()
		{
			if (ClientRectangle.Width > 0 && ClientRectangle.Height > 0)
			{
				RulersBitmap = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
				if (RulersType == RulerTypes.ImageList && ImageList == null) return;
				using (Graphics g = Graphics.FromImage(RulersBitmap))
				{
					g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
					// Zero holds the Y start and end of a ruler line in the free area beside the thumb.
					Point Zero = new Point();
					switch (ControlButtonPosition)
					{
						case ControlButtonPositions.Near:
							Zero = new Point(ControlButton.Height, this.ClientRectangle.Height);
							break;
						case ControlButtonPositions.Far:
							Zero = new Point(0, this.ClientRectangle.Height - ControlButton.Height);
							break;
					}
					int step = 1;
					int linewd = 0;
					switch (RulersType)
					{
						case RulerTypes.Values:
							SizeF s = g.MeasureString(string.Format(ValuesFormat, Maximum), Font);
							linewd = (int)s.Width + 5;
							break;
						case RulerTypes.Lines:
							linewd = LineRulerThickness + 1;
							break;
					}
					if (RulersType != RulerTypes.None && linewd > 0)
					{
						int rulerlen = Maximum - Minimum;
						step = rulerlen / (int)Math.Ceiling((float)ClientRectangle.Width / linewd);
						if (step != 0)
						{
							if (step < rulerlen)
							{
								while (rulerlen % step != 0) step++;
							}
						}
						else step = 1;
					}
					for (int i = Minimum; i <= Maximum; i += step)
					{
						int x = 0;
						int xpos = position_to_X(i) + (ControlButton.Width / 2);
						switch (RulersType)
						{
							case RulerTypes.Lines:
								using (Pen pen = new Pen(RulersColor, (float)LineRulerThickness))
								{
									if (ControlButtonPosition == ControlButtonPositions.Center)
									{
										g.DrawLine(pen, new Point(xpos, 0), new Point(xpos, ControlButton.Top));
										g.DrawLine(pen, new Point(xpos, ControlButton.Bottom), new Point(xpos, this.ClientRectangle.Height));
									}
									else
										g.DrawLine(pen, new Point(xpos, Zero.X), new Point(xpos, Zero.Y));
								}
								break;
							case RulerTypes.ImageList:
								Image image = GetImage(i);
								if (image != null)
								{
									if (i == Minimum)
										x = 0;
									else if (i == Maximum)
										x = this.ClientRectangle.Width - image.Width;
									else
										x = position_to_X(i) - (image.Width / 2) + (ControlButton.Width / 2);
									switch (ControlButtonPosition)
									{
										case ControlButtonPositions.Center:
											g.DrawImageUnscaled(image, new Point(x, 0));
											g.DrawImageUnscaled(image, new Point(x, this.ClientRectangle.Height - image.Height));
											break;
										case ControlButtonPositions.Near:
											g.DrawImageUnscaled(image, new Point(x, this.ClientRectangle.Height - image.Height));
											break;
										case ControlButtonPositions.Far:
											g.DrawImageUnscaled(image, new Point(x, Zero.X));
											break;
									}
								}
								break;
							case RulerTypes.Values:
							case RulerTypes.CustomValues:
								string text = RulersType == RulerTypes.CustomValues ? GetCustomValue(i) : string.Format(ValuesFormat, i);
								SizeF t = g.MeasureString(text, Font);
								int w = (int)t.Width;
								int h = (int)t.Height;
								if (i == Minimum)
									x = 0;
								else if (i == Maximum)
									x = this.ClientRectangle.Width - w;
								else
									x = position_to_X(i) - (w / 2) + (ControlButton.Width / 2);
								switch (ControlButtonPosition)
								{
									case ControlButtonPositions.Center:
										DrawRulerText(g, text, new Point(x, 0));
										DrawRulerText(g, text, new Point(x, this.ClientRectangle.Height - h));
										break;
									case ControlButtonPositions.Near:
										DrawRulerText(g, text, new Point(x, this.ClientRectangle.Height - h));
										break;
									case ControlButtonPositions.Far:
										DrawRulerText(g, text, new Point(x, Zero.X));
										break;
								}
								break;
						}
					}
					g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
				}
			}
		}

		private void DrawRulerText(Graphics g, string text, Point p)
		{
			if (ShadowEnabled == ExpandedBoolean.True)
			{
				using (SolidBrush shadow = new SolidBrush(ShadowColor))
					g.DrawString(text, Font, shadow, (PointF)Point.Add(p, new Size(ShadowOffset)));
			}
			using (SolidBrush brush = new SolidBrush(RulersColor))
				g.DrawString(text, Font, brush, (PointF)p);
		}

		protected override void DoMouseDown(MouseEventArgs mevent)
		{
			// Controls[0] is the thumb. A click right of it pages toward Maximum, left of it toward Minimum.
			int x = this.Controls[0].Location.X;
			if (mevent.X > x && Value < Maximum)
			{
				if (MouseDownDirection == ControlButtonPositions.Near)
					MouseDownTimer.Stop();
				else
				{
					Value = Value + LargeChange;
					OnTrackScrolling(this, EventArgs.Empty);
				}
			}
			else if (MouseDownDirection == ControlButtonPositions.Far)
				MouseDownTimer.Stop();
			else
			{
				Value = Value - LargeChange;
				OnTrackScrolling(this, EventArgs.Empty);
			}
		}

		protected override void DrawControl(PaintEventArgs pevent, ImagesStructure images, float transparency)
		{
			base.DrawControl(pevent, images, transparency);
			// The centre bitmap is tiled along the full width of the track.
			using (TextureBrush brush = new TextureBrush(TrackCenterBitmap, new Rectangle(new Point(), TrackCenterBitmap.Size)))
			{
				Rectangle rect = ClientRectangle;
				switch (ControlButtonPosition)
				{
					case ControlButtonPositions.Near:
						rect = new Rectangle(0, 0, ClientRectangle.Width, ControlButton.Height);
						break;
					case ControlButtonPositions.Center:
						pevent.Graphics.ResetTransform();
						pevent.Graphics.TranslateTransform(0f, (float)((ClientRectangle.Height - TrackCenterBitmap.Height) / 2));
						rect = new Rectangle(0, 0, ClientRectangle.Width, TrackCenterBitmap.Height);
						break;
					case ControlButtonPositions.Far:
						pevent.Graphics.ResetTransform();
						pevent.Graphics.TranslateTransform(0f, (float)(ClientRectangle.Height - TrackCenterBitmap.Height));
						rect = new Rectangle(0, 0, ClientRectangle.Width, ControlButton.Height);
						break;
				}
				pevent.Graphics.FillRectangle(brush, rect);
			}
			pevent.Graphics.ResetTransform();
		}

		protected override void DrawControlNonClient(PaintEventArgs pevent, ImagesStructure images, float transparency)
		{
			base.DrawControlNonClient(pevent, images, transparency);
			int ypos = 0;
			switch (ControlButtonPosition)
			{
				case ControlButtonPositions.Near:
					ypos = images.Top.Height;
					break;
				case ControlButtonPositions.Center:
					ypos = images.Top.Height + (ClientRectangle.Height - TrackNearBitmap.Height) / 2;
					break;
				case ControlButtonPositions.Far:
					ypos = this.Height - TrackNearBitmap.Height - images.Bottom.Height;
					break;
			}
			// The near cap sits at the very left, the far cap just before the right border.
			pevent.Graphics.DrawImageUnscaled(TrackNearBitmap, new Point(0, ypos));
			pevent.Graphics.DrawImageUnscaled(TrackFarBitmap, new Point(this.Width - images.Right.Width, ypos));
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			MouseDownEventArgs = mevent;
			MouseDownTimer.Interval = MouseDownSpeed;
			MouseDownDelayTimer.Interval = MouseDownDelay;
			MouseDownDelayTimer.Start();
			if (mevent.X > this.Controls[0].Location.X)
				MouseDownDirection = ControlButtonPositions.Far;
			else
				MouseDownDirection = ControlButtonPositions.Near;
			DoMouseDown(mevent);
			base.OnMouseDown(mevent);
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			MouseDownDelayTimer.Stop();
			MouseDownTimer.Stop();
			base.OnMouseUp(mevent);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// Rolling the wheel up (positive delta) moves toward Maximum at the right.
			if (e.Delta > 0)
				Value = Value + LargeChange;
			else
				Value = Value - LargeChange;
			OnTrackScrolling(this, EventArgs.Empty);
			base.OnMouseWheel(e);
		}

		protected override void RepositionControlButton()
		{
			int PointY = 0;
			switch (ControlButtonPosition)
			{
				case ControlButtonPositions.Near:
					PointY = 0;
					break;
				case ControlButtonPositions.Center:
					PointY = (this.ClientRectangle.Height - ControlButton.Height) / 2;
					break;
				case ControlButtonPositions.Far:
					PointY = this.ClientRectangle.Height - ControlButton.Height;
					break;
			}
			if (this.Controls.Count > 0)
				this.Controls[0].Location = new Point(position_to_X(Value), PointY);
		}

		private int position_to_X(int value)
		{
			// Maps a value to the thumb's left X over the client width less both bounds and the thumb width.
			if (Maximum == Minimum)
				return ControlButtonBounds.Near;
			float position = ((float)(value - Minimum) / (float)(Maximum - Minimum));
			int reducedWidth = this.ClientRectangle.Width - ControlButtonBounds.Near - ControlButtonBounds.Far;
			return (ControlButtonBounds.Near + (int)(position * (reducedWidth - ControlButton.Width)));
		}

		private int X_to_position(int XPoint)
		{
			// Inverse of position_to_X, rounded to the nearest value.
			int travel = this.ClientRectangle.Width - ControlButtonBounds.Near - ControlButtonBounds.Far - ControlButton.Width;
			if (travel <= 0)
				return Minimum;
			return Minimum + (int)Math.Round((double)((float)(XPoint - ControlButtonBounds.Near) / travel * (Maximum - Minimum)));
		}
	}
}
