/*
 * Draws a panel whose Padding areas are filled as colored border strips, one per side. Each side
 * color falls back to the shared default color while it is left Empty. Every property setter and
 * padding change calls Invalidate, so the next OnPaint redraws with current values. The strips
 * overlap at the corners, and a flag chooses which pair is painted last and so covers the corners.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace ZalbeTia
{
	public sealed class SimplePanel : Panel
	{
		private Color _defaultBorderColor = Color.Gray;
		private Color _topBorderColor = Color.Empty;
		private Color _bottomBorderColor = Color.Empty;
		private Color _leftBorderColor = Color.Empty;
		private Color _rightBorderColor = Color.Empty;
		private bool _paintVerticalBorderFirst = true;

		public SimplePanel()
		{
			// ResizeRedraw repaints the whole client area on resize, which matters because the
			// bottom and right strips move with the size; double buffering avoids flicker.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
		}

		[DefaultValue(typeof(Color), "Gray")]
		public Color DefaultBorderColor
		{
			get
			{
				return _defaultBorderColor;
			}
			set
			{
				_defaultBorderColor = value;
				Invalidate();
			}
		}

		[DefaultValue(typeof(Color), "Empty")]
		public Color TopBorderColor
		{
			get
			{
				// Empty means unset, so this side follows DefaultBorderColor; setting Empty again
				// restores that link.
				return _topBorderColor == Color.Empty ? _defaultBorderColor : _topBorderColor;
			}
			set
			{
				_topBorderColor = value;
				Invalidate();
			}
		}

		[DefaultValue(typeof(Color), "Empty")]
		public Color BottomBorderColor
		{
			get
			{
				return _bottomBorderColor == Color.Empty ? _defaultBorderColor : _bottomBorderColor;
			}
			set
			{
				_bottomBorderColor = value;
				Invalidate();
			}
		}

		[DefaultValue(typeof(Color), "Empty")]
		public Color LeftBorderColor
		{
			get
			{
				return _leftBorderColor == Color.Empty ? _defaultBorderColor : _leftBorderColor;
			}
			set
			{
				_leftBorderColor = value;
				Invalidate();
			}
		}

		[DefaultValue(typeof(Color), "Empty")]
		public Color RightBorderColor
		{
			get
			{
				return _rightBorderColor == Color.Empty ? _defaultBorderColor : _rightBorderColor;
			}
			set
			{
				_rightBorderColor = value;
				Invalidate();
			}
		}

		/// <summary>
		/// When true, top and bottom are filled first and left and right are drawn over them, so
		/// the side strips cover the four corners; when false the reverse holds.
		/// </summary>
		[DefaultValue(true)]
		public bool PaintVerticalBorderFirst
		{
			get
			{
				return _paintVerticalBorderFirst;
			}
			set
			{
				_paintVerticalBorderFirst = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Padding sets each strip's thickness, so a change needs a repaint.
		/// </summary>
		protected override void OnPaddingChanged(EventArgs e)
		{
			base.OnPaddingChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Rectangle rectTop = new Rectangle(0, 0, ClientRectangle.Width, Padding.Top);
			// Example: a height of 100 with a bottom padding of 3 gives a strip covering y 97 to
			// 99. A padding of zero gives an empty rectangle, so nothing is drawn for that side.
			Rectangle rectBottom = new Rectangle(0, ClientRectangle.Height - Padding.Bottom, ClientRectangle.Width, Padding.Bottom);
			Rectangle rectLeft = new Rectangle(0, 0, Padding.Left, ClientRectangle.Height);
			Rectangle rectRight = new Rectangle(ClientRectangle.Width - Padding.Right, 0, Padding.Right, ClientRectangle.Height);

			if (_paintVerticalBorderFirst)
			{
				e.Graphics.FillRectangle(new SolidBrush(TopBorderColor), rectTop);
				e.Graphics.FillRectangle(new SolidBrush(BottomBorderColor), rectBottom);
				e.Graphics.FillRectangle(new SolidBrush(LeftBorderColor), rectLeft);
				e.Graphics.FillRectangle(new SolidBrush(RightBorderColor), rectRight);
			}
			else
			{
				e.Graphics.FillRectangle(new SolidBrush(LeftBorderColor), rectLeft);
				e.Graphics.FillRectangle(new SolidBrush(RightBorderColor), rectRight);
				e.Graphics.FillRectangle(new SolidBrush(TopBorderColor), rectTop);
				e.Graphics.FillRectangle(new SolidBrush(BottomBorderColor), rectBottom);
			}
		}
	}
}
