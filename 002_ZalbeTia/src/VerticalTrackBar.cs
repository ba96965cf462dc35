/*
 * Implements a vertical skinned track bar on top of TrackBarBase, with Minimum at the top and
 * Maximum at the bottom. position_to_Y turns a value into the Y of the control button, and
 * Y_to_position turns a Y back into a value. RepositionControlButton and the ruler drawing use the
 * first, and dragging uses the second. A mouse press records a direction relative to the first
 * child control, starts MouseDownDelayTimer and takes one page step at once. Mouse-up stops both
 * timers.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace ZalbeTia
{
	/// <summary>Represents a skinned vertical track bar control.</summary>
	[ToolboxItem(true)]
	public sealed class VerticalTrackBar : TrackBarBase
	{
		/// <summary>
		/// Gets the default skin path to apply.
		/// </summary>
		/// <value>The default skin path.</value>
		protected override string DefaultSkinPath
		{
			get
			{
				// With SkinType.Inherit, a path set in the containing SkinnedForm's SkinDesign
				// wins. Any other case, a form of another type, or an empty path falls back to the
				// fixed resource name, which matches the DefaultValue on SkinPath.
				switch (SkinType)
				{
					case SkinType.Inherit:
						if (FindForm() is SkinnedForm)
						{
							SkinnedForm Form = (SkinnedForm)FindForm();
							SkinnedForm.SkinDesignStructure SkinDesign = Form.SkinDesign;
							if (!string.IsNullOrEmpty(SkinDesign.VerticalTrackBar.Path))
								return SkinDesign.VerticalTrackBar.Path;
						}
						return (@"Skin_Data_VerticalTrackBar");
				}
				return (@"Skin_Data_VerticalTrackBar");
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the path to the skin resource.
		/// </summary>
		/// <value>The skin path.</value>
		[DefaultValue("Skin_Data_VerticalTrackBar")]
		public override string SkinPath { get { return base.SkinPath; } set { base.SkinPath = value; } }

		/// <summary>
		/// Handles the <see cref="E:ControlButton.KeyDown"/> event of the ControlButton.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		protected override void ControlButton_KeyDown(object sender, KeyEventArgs e)
		{
			// Up and Left lower the value, which moves the button toward the top. PageUp (Prior)
			// and PageDown (Next) step by LargeChange. Each handled key raises OnTrackScrolling,
			// and unhandled keys do nothing.
			switch (e.KeyCode)
			{
				case Keys.Left:
				case Keys.Up:
					Value -= 1;
					OnTrackScrolling(this, EventArgs.Empty);
					break;
				case Keys.Right:
				case Keys.Down:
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

		/// <summary>
		/// Handles the <see cref="E:ControlButton.MouseMove"/> event of the ControlButton.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		protected override void ControlButton_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_Moving)
			{
				BaseControl ctrl = (BaseControl)sender;
				Point control_location = ctrl.Location;
				int new_x = control_location.X;
				// e.Y is relative to the button, so the new top is the button's top plus how far
				// the pointer moved from where it grabbed. Example: the button top is at 40, it
				// was grabbed at 5 and the pointer is now at 15, giving 40 + 15 - 5 = 50.
				Point point = new Point(new_x, ((control_location.Y + e.Y) - MouseStartPosition.Y));
				// e.Y plus the button's Y is the pointer's Y in this control. A pointer above the
				// top snaps to 0, and one below the bottom snaps to the client height.
				if ((e.Y < -ControlButton.Location.Y))
					point.Y = 0;
				if ((e.Y > (this.ClientRectangle.Height - ControlButton.Location.Y)))
					point.Y = this.ClientRectangle.Height;
				int value = Y_to_position(point.Y);
					// Assigning only on change keeps repeated mouse moves at the same value from
					// setting Value again.
					if (Value != value)
						Value = value;
				
			}
		}

		/// <summary>
		/// Creates the rulers bitmap for this control.
		/// </summary>
		protected override void CreateRulersBitmap()
		{
			// A zero-sized client area leaves RulersBitmap as it was, because a Bitmap cannot be
			// created with a zero dimension.
			if (ClientRectangle.Width > 0 && ClientRectangle.Height > 0)
			{
				RulersBitmap = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
				// An ImageList ruler with no ImageList still gets a fresh, empty bitmap, so no
				// stale marks remain.
				if (RulersType == RulerTypes.ImageList && ImageList == null) return;
				using (Graphics g = Graphics.FromImage(RulersBitmap))
				{
					g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
					Point Zero = new Point();
					// Zero holds an X range (X to Y) beside the button for Near and Far. Center
					// leaves it at (0,0) and uses the button's own Left and Right instead.
					switch (ControlButtonPosition)
					{
						case ControlButtonPositions.Near:
							Zero = new Point(ControlButton.Width, this.ClientRectangle.Width);
							break;
						case ControlButtonPositions.Far:
							Zero = new Point(0, this.ClientRectangle.Width - ControlButton.Width);
							break;
					}
					int step = 1;
					int lineht = 0;
					// lineht is the vertical room one ruler mark needs. For values it is the text
					// height of the formatted Maximum plus 5 pixels, and for lines it is the
					// thickness plus one.
					switch (RulersType)
					{
						case RulerTypes.Values:
							SizeF s = g.MeasureString(string.Format(ValuesFormat, Maximum), Font);
							lineht = (int)s.Height + 5;
							break;
						case RulerTypes.Lines:
							lineht = LineRulerThickness + 1;
							break;
					}
					if (RulersType != RulerTypes.None)
					{
						int rulerlen = Maximum - Minimum;
						// The step is the value range divided by how many marks fit in the height,
						// then raised until it divides the range so the last mark lands on
						// Maximum. Example: range 100, height 150 and lineht 20 give ceil(7.5) = 8
						// and 100 / 8 = 12. That is raised to 20, so marks fall at 0, 20, 40, 60,
						// 80 and 100. A step of 0 becomes 1.
						step = rulerlen / (int)Math.Ceiling((float)ClientRectangle.Height / lineht);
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
						int y = 0;
						// Adding half the button height puts the mark on the button's centre at
						// that value, not its top.
						int ypos = position_to_Y(i) + (ControlButton.Height / 2);
						switch (RulersType)
						{
							case RulerTypes.Lines:
								// With a centred button, lines are drawn on both sides of it and
								// leave the button's own span empty.
								if (ControlButtonPosition == ControlButtonPositions.Center)
								{
									g.DrawLine(new Pen(RulersColor, (float)LineRulerThickness), new Point(0, ypos), new Point(ControlButton.Left, ypos));
									g.DrawLine(new Pen(RulersColor, LineRulerThickness), new Point(ControlButton.Right, ypos), new Point(this.ClientRectangle.Width, ypos));
								}
								else
								{
									g.DrawLine(new Pen(RulersColor, (float)LineRulerThickness), new Point(Zero.X, ypos), new Point(Zero.Y, ypos));
								}
								break;
							case RulerTypes.ImageList:
								Image image = GetImage(i);
								if (image != null)
								{
									// The first image sits flush with the top and the last flush
									// with the bottom, so neither is clipped. The others are
									// centred on the button centre.
									if (i == Minimum)
										y = 0;
									else if (i == Maximum)
										y = this.ClientRectangle.Height - image.Height;
									else
										y = position_to_Y(i) - (image.Height / 2) + (ControlButton.Height / 2);
									switch (ControlButtonPosition)
									{
										case ControlButtonPositions.Center:
											Point p = new Point(0, y);
											g.DrawImageUnscaled(image, p);
											Point p2 = new Point(this.ClientRectangle.Width - image.Width, y);
											g.DrawImageUnscaled(image, p2);
											break;
										case ControlButtonPositions.Near:
											Point p3 = new Point(this.ClientRectangle.Width - image.Width, y);
											g.DrawImageUnscaled(image, p3);
											break;
										case ControlButtonPositions.Far:
											Point p4 = new Point(Zero.X, y);
											g.DrawImageUnscaled(image, p4);
											break;
									}
								}
								break;
							case RulerTypes.Values:
							case RulerTypes.CustomValues:
								string s;
								if (RulersType == RulerTypes.CustomValues)
									s = GetCustomValue(i);
								else
									s = string.Format(ValuesFormat, i);
								// Value text uses the same placement rule as images, with the
								// measured text size in place of the image size.
								SizeF t = g.MeasureString(s, Font);
								int w = (int)t.Width;
								int h = (int)t.Height;
								if (i == Minimum)
									y = 0;
								else if (i == Maximum)
									y = this.ClientRectangle.Height - h;
								else
									y = position_to_Y(i) - (h / 2) + (ControlButton.Height / 2);
								Color c = RulersColor;
								switch (ControlButtonPosition)
								{
									case ControlButtonPositions.Center:
										Point p = new Point(0, y);
										Point p2 = new Point((this.ClientRectangle.Width - w), y);
										// The shadow is drawn first, shifted by ShadowOffset, so
										// the main text is painted over it.
										if (ShadowEnabled == ExpandedBoolean.True)
										{
											g.DrawString(s, Font, new SolidBrush(ShadowColor), ((PointF)(Point.Add(p, new Size(ShadowOffset)))));
											g.DrawString(s, Font, new SolidBrush(ShadowColor), ((PointF)(Point.Add(p2, new Size(ShadowOffset)))));
										}
										g.DrawString(s, Font, new SolidBrush(c), (PointF)p);
										g.DrawString(s, Font, new SolidBrush(c), (PointF)p2);
										break;
									case ControlButtonPositions.Near:
										Point p3 = new Point((this.ClientRectangle.Width - w), y);
										if (ShadowEnabled == ExpandedBoolean.True)
										{
											g.DrawString(s, Font, new SolidBrush(ShadowColor), ((PointF)(Point.Add(p3, new Size(ShadowOffset)))));
										}
										g.DrawString(s, Font, new SolidBrush(c), (PointF)p3);
										break;
									case ControlButtonPositions.Far:
										Point p4 = new Point(Zero.X, y);
										if (ShadowEnabled == ExpandedBoolean.True)
										{
											g.DrawString(s, Font, new SolidBrush(ShadowColor), ((PointF)(Point.Add(p4, new Size(ShadowOffset)))));
										}
										g.DrawString(s, Font, new SolidBrush(c), (PointF)p4);
										break;
								}
								break;
						}
					}
					// Restores the default text hint on this Graphics after the antialiased ruler
					// text.
					g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
				}
			}
		}

		/// <summary>
		/// Performs the actual mouse down event.
		/// </summary>
		/// <param name="mevent">The <see cref="T:System.Windows.Forms.MouseEventArgs" /> that contains the event data.</param>
		protected override void DoMouseDown(MouseEventArgs mevent)
		{
			// The first child's top edge divides presses into "below the button" and "at or above
			// it".
			int y = ((Point)(this.Controls[0].Location)).Y;
			// A press below the button while under Maximum pages down. If the direction recorded
			// in OnMouseDown was Near, meaning the press began above the button, the button has
			// passed the pointer, so MouseDownTimer stops instead. The else branch mirrors this
			// for upward paging. It is also reached at Maximum, where a Far direction stops the
			// timer.
			if (mevent.Y > y && Value < Maximum)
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

		/// <summary>
		/// Draws the control.
		/// </summary>
		/// <param name="pevent">The <see cref="T:PaintEventArgs" /> object that contains the data for this event.</param>
		/// <param name="images">The images associated to this control state.</param>
		/// <param name="transparency">The transparency value.</param>
		protected override void DrawControl(PaintEventArgs pevent, ImagesStructure images, float transparency)
		{
			base.DrawControl(pevent, images, transparency);
			// The brush spans the whole TrackCenterBitmap and is released in the finally block
			// even if filling throws.
			TextureBrush brush = new TextureBrush(TrackCenterBitmap, new Rectangle(new Point(), TrackCenterBitmap.Size));
			try
			{
				Rectangle rect = ClientRectangle;
				// Near fills a strip as wide as the button at the left. Center and Far instead
				// translate the Graphics and fill from origin 0. The horizontal offset is computed
				// with integer division before the float cast, so an odd difference loses half a
				// pixel.
				switch (ControlButtonPosition)
				{
					case ControlButtonPositions.Near:
						rect = new Rectangle(0, 0, ControlButton.Width, ClientRectangle.Height);
						break;
					case ControlButtonPositions.Center:
						pevent.Graphics.ResetTransform();
						pevent.Graphics.TranslateTransform((float)((ClientRectangle.Width - TrackCenterBitmap.Width) / 2), (float)0);
						rect = new Rectangle(0, 0, TrackCenterBitmap.Width, ClientRectangle.Height);
						break;
					case ControlButtonPositions.Far:
						pevent.Graphics.ResetTransform();
						pevent.Graphics.TranslateTransform((float)(ClientRectangle.Width - TrackCenterBitmap.Width), (float)0);
						rect = new Rectangle(0, 0, ControlButton.Width, ClientRectangle.Height);
						break;
				}
				pevent.Graphics.FillRectangle(brush, rect);
			}
			finally { if (brush != null) { brush.Dispose(); } }
			// Clears the translation so later painting on the same Graphics starts from the
			// untranslated origin.
			pevent.Graphics.ResetTransform();
		}

		/// <summary>
		/// Draws the non client area of the control.
		/// </summary>
		/// <param name="pevent">The <see cref="T:PaintEventArgs" /> object that contains the data for this event.</param>
		/// <param name="images">The images associated to this control state.</param>
		/// <param name="transparency">The transparency value.</param>
		protected override void DrawControlNonClient(PaintEventArgs pevent, ImagesStructure images, float transparency)
		{
			base.DrawControlNonClient(pevent, images, transparency);
			int xpos = 0;
			// X positions here include the left border width, images.Left.Width, because
			// non-client drawing covers the whole control. Far measures from this.Width less the
			// right border.
			switch (ControlButtonPosition)
			{
				case ControlButtonPositions.Near:
					xpos = images.Left.Width;
					break;
				case ControlButtonPositions.Center:
					int Left_width = images.Left.Width;
					xpos = Left_width + (ClientRectangle.Width - TrackNearBitmap.Width) / 2;
					break;
				case ControlButtonPositions.Far:
					int Width = this.Width;
					int wf = TrackNearBitmap.Width;
					xpos = Width - wf - images.Right.Width;
					break;
			}
			Point pc = new Point(xpos, 0);
			pevent.Graphics.DrawImageUnscaled(TrackNearBitmap, pc);
			// TrackNearBitmap caps the top of the track and TrackFarBitmap the bottom. The bottom
			// one is placed just above the bottom border image.
			Point pb = new Point(xpos, this.Height - images.Bottom.Height);
			pevent.Graphics.DrawImageUnscaled(TrackFarBitmap, pb);
		}

		/// <summary>
		/// Raises the <see cref="E:MouseDown"/> event.
		/// </summary>
		/// <param name="mevent">The <see cref="T:System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			// The event args and timer intervals are stored before the first step, for use while
			// the button stays pressed.
			MouseDownEventArgs = mevent;
			MouseDownTimer.Interval = MouseDownSpeed;
			MouseDownDelayTimer.Interval = MouseDownDelay;
			MouseDownDelayTimer.Start();
			int MouseDownPosition = mevent.Y;
			Point NearButtonLocation = this.Controls[0].Location;
			int NearButtonPosition = NearButtonLocation.Y;
			// A press below the first child's top edge records Far (paging down), otherwise Near
			// (paging up). DoMouseDown compares later positions against this.
			if (MouseDownPosition > NearButtonPosition)
				MouseDownDirection = ControlButtonPositions.Far;
			else
				MouseDownDirection = ControlButtonPositions.Near;
			// The first page step happens immediately. The delay timer started above governs
			// anything further.
			DoMouseDown(mevent);
			base.OnMouseDown(mevent);
		}

		/// <summary>
		/// Raises the <see cref="E:MouseUp"/> event.
		/// </summary>
		/// <param name="mevent">The <see cref="T:System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			// Both timers stop on release, so no further page steps follow.
			MouseDownDelayTimer.Stop();
			MouseDownTimer.Stop();
			base.OnMouseUp(mevent);
		}

		/// <summary>
		/// Raises the <see cref="E:MouseWheel"/> event.
		/// </summary>
		/// <param name="e">The <see cref="T:System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// Positive Delta lowers the value and moves the button up. Any other delta, zero
			// included, raises it by LargeChange.
			if (e.Delta > 0)
				Value = Value - LargeChange;
			else
				Value = Value + LargeChange;
			OnTrackScrolling(this, EventArgs.Empty);
			base.OnMouseWheel(e);
		}

		/// <summary>
		/// Repositions the control button depending on the value of the ControlButtonPosition.
		/// </summary>
		protected override void RepositionControlButton()
		{
			int PointX = 0;
			switch (ControlButtonPosition)
			{
				case ControlButtonPositions.Near:
					PointX = 0;
					break;
				case ControlButtonPositions.Center:
					int ClientRectangleWidth = this.ClientRectangle.Width;
					int ButtonWidth = ControlButton.Width;
					// Example: a client width of 30 and a button width of 20 give X = 5.
					PointX = (ClientRectangleWidth - ButtonWidth) / 2;
					break;
				case ControlButtonPositions.Far:
					int ClientRectangleWidth1 = this.ClientRectangle.Width;
					int ButtonWidth1 = ControlButton.Width;
					PointX = ClientRectangleWidth1 - ButtonWidth1;
					break;
			}
			// The first child is moved, and nothing happens while there are no child controls. Its
			// width for centring is taken from ControlButton.
			if (this.Controls.Count > 0)
			{
				Control TempControl = this.Controls[0];
				Point Pt = new Point(PointX, position_to_Y(Value));
				TempControl.Location = Pt;
			}
		}

		private int position_to_Y(int value)
		{
			float float_position = ((float)(value - Minimum) / (float)(Maximum - Minimum));
			float PositionPercent = float_position;
			int PointOffset = ControlButtonBounds.Near;
			int ClientRectangleHeight = this.ClientRectangle.Height;
			int NearOffsetB = ControlButtonBounds.Near;
			int ReducedHeight = ClientRectangleHeight - NearOffsetB - ControlButtonBounds.Far;
			Button TemplateButton = ControlButton;
			int TemplateButtonHeight = TemplateButton.Height;
			// The button travels over the height minus both ControlButtonBounds offsets and its
			// own height, starting at the Near offset. Example: Min 0, Max 100, height 200,
			// offsets 5 and 5 and a button of 20 give a travel of 170. Value 50 then gives 5 + 85
			// = 90, with the result truncated to int.
			return (PointOffset + (int)(PositionPercent * (ReducedHeight - TemplateButtonHeight)));
		}

		private int Y_to_position(int YPoint)
		{
			// Inverse of position_to_Y, rounded to the nearest value: with the numbers above, Y 90
			// gives 50. The result is not limited to Minimum..Maximum here. The drag clamp to Y
			// 200 gives 0 + round(195 / 170 * 100) = 115.
			int value = Minimum + (int)Math.Round((double)((float)(YPoint - ControlButtonBounds.Near) / (this.ClientRectangle.Height - ControlButtonBounds.Near - ControlButtonBounds.Far - ControlButton.Height) * (Maximum - Minimum)));
			return value;
		}
	}
}
