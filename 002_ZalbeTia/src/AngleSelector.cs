/*
 * Provides a square, skinned dial where the user drags a button around a circle to pick an integer
 * angle from 0 to 359, with 0 at the top and values rising clockwise. Mouse events turn the
 * pointer position into an angle in CheckAngle, round it to a multiple of AngleSteps and assign it
 * through Angle, which raises AngleChanged and repaints only when the value changes. OnPaint
 * places the button on the circle relative to the cx/cy origin that SetCenter recomputes on each
 * size change, scaling skin images by Width/128.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Dranefen.Skin;


namespace ZalbeTia
{
	/// <summary>
	/// Class that provides selection circle for angles.
	/// </summary>
	[DefaultProperty("Angle"), DefaultEvent("AngleChanged")]
	public sealed class AngleSelector : Control
	{

		int iAngle = 0;
		bool mouseDown = false;	// true if mouse was pressed
		/// <summary>
		/// Top-left position at which the button image would sit if centred in the control; set by
		/// SetCenter and used by OnPaint.
		/// </summary>
		int cx, cy;
		float buttonDistance = 0.65f;
		int angleSteps = 1;


		public event EventHandler AngleChanged;
		public AngleSelector ()
		{			
			SetStyle (ControlStyles.ResizeRedraw
				| ControlStyles.Selectable
				| ControlStyles.UserMouse
				| ControlStyles.SupportsTransparentBackColor
				| ControlStyles.AllPaintingInWmPaint
				| ControlStyles.OptimizedDoubleBuffer, true);
		}


		[DefaultValue(0.65f)]
		public float ButtonDistance
		{
			get { return buttonDistance; }
			set
			{
				if ((value > 0) && (value <= 1.0f))
				{
					buttonDistance = value;
					Invalidate ();
				}
			}
		}

		[DefaultValue(1)]
		public int AngleSteps
		{
			get { return (angleSteps); }
			set { if ((value > 0) && (value <= 180)) angleSteps = value; }
		}
		[DefaultValue(0)]
		public int Angle
		{
			get { return (iAngle); }
			set
			{
				// Out-of-range values are ignored, so a rounded value of 360 from CheckAngle
				// leaves the angle unchanged.
				if ((value >= 0) && (value <= 359))
				{
					if (iAngle != value)
					{
						iAngle = value;
						OnAngleChanged (this, EventArgs.Empty);
						Invalidate ();
					}
				}
			}
		}
		protected override void OnMouseDown (MouseEventArgs e)
		{
			base.OnMouseDown (e);
			Point pt = e.Location;

			CheckAngle (pt);
			mouseDown = true;
		}

		protected override void OnMouseMove (MouseEventArgs e)
		{
			if (mouseDown)
			{
				Point pt = e.Location;

				CheckAngle (pt);
			}
			base.OnMouseMove (e);
		}
		protected override void OnMouseUp (MouseEventArgs e)
		{
			Point pt = e.Location;

			CheckAngle (pt);

			base.OnMouseUp (e);
			mouseDown = false;

		}

		protected override void OnPaintBackground (PaintEventArgs e)
		{
			base.OnPaintBackground (e);
			e.Graphics.DrawImage (Dranefen.Skin.Skin.Skin_AngleSelector_Base, ClientRectangle);
		}
		protected override void OnPaint (PaintEventArgs e)
		{
			int d = Width;
			int iRadius = (int)((d / 2.0f) * buttonDistance);
			float m_fZoomFactor = Width / 128.0f;
			// Sine gives x and cosine gives y, which is subtracted from cy below, so 0 degrees
			// points up and 90 points right, e.g. 90 gives x = iRadius, y = 0.
			int x = (int)(Math.Sin (iAngle / 180.0f * Math.PI) * iRadius);
			int y = (int)(Math.Cos ((iAngle / 180.0f * Math.PI)) * iRadius);

			if (iAngle < 90)
			{
				y = (cy - y);
				x += cx;
			}
			else if (iAngle < 180)
			{
				y = (cy - y);
				x += cx;
			}
			else if (iAngle < 270)
			{
				y = (cy - y);
				x = cx + x;
			}
			else
			{
				y = (cy - y);
				x = cx + x;
			}

			e.Graphics.DrawImage (Dranefen.Skin.Skin.Skin_AngleSelector_Button, new Rectangle (x, y, (int) (Dranefen.Skin.Skin.Skin_AngleSelector_Button.Width * m_fZoomFactor), (int)(Dranefen.Skin.Skin.Skin_AngleSelector_Button.Height * m_fZoomFactor)));

			base.OnPaint (e);
		}

		// checks angle for mouse position and fires AngleChanged event
		void CheckAngle (Point pt)
		{
			int iHalfWidth = Height;
			int iHalfHeight = Height;
			float fr, fcy, fcx;

			fr = iHalfWidth / 2.0f;
			fcx = pt.X - (Width / 2.0f);
			fcy = (iHalfHeight / 2.0f) - pt.Y;

			double dotProduct = fr * fcy;
			double upLength = Math.Sqrt (fr * fr);
			double squaredDistance = fcx * fcx + fcy * fcy;
			double distance = Math.Sqrt (squaredDistance);

			// This is the angle between the upward vector and the pointer offset, in 0..180;
			// points left of centre become 360 minus it, e.g. directly left gives 270.
			double angle = Math.Acos (dotProduct / (upLength * distance));

			int iAngle = (int)(angle * 180 / Math.PI);
			if (pt.X < Width / 2)
				iAngle = 360 - iAngle;

			// Rounds to the nearest step: with AngleSteps 15 and 100 degrees, (100 + 7) / 15 = 7,
			// giving Angle 105.
			iAngle = (iAngle + angleSteps / 2) / angleSteps; // normalisierung
			Angle = iAngle * AngleSteps;
		}
		void SetCenter ()
		{
			cx = (int)((Width / 2) - (Dranefen.Skin.Skin.Skin_AngleSelector_Button.Width * (Width / 128.0f) / 2.0f));
			cy = (int)((Height / 2) - (Dranefen.Skin.Skin.Skin_AngleSelector_Button.Height * (Width / 128.0f) / 2.0f));
		}

		void OnAngleChanged (object sender, EventArgs e)
		{
			if (AngleChanged != null)
				AngleChanged (sender, e);
		}

		protected override void OnSizeChanged (System.EventArgs e)
		{
			if (Width != Height)
			{
				// Keeps the control square by matching Width to Height; the assignment raises a
				// nested size change before SetCenter runs.
				int d = Height;
				Width = d;
			}
			base.OnSizeChanged (e);
			SetCenter ();
		}
	}
}
