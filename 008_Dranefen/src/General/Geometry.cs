/*
 * Static helpers for GDI+ drawing: edge-inclusive containment tests for points and rectangles, and
 * a builder for a closed rounded-rectangle outline with a separate radius per corner.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Dranefen.General
{
	public static class Geometry
	{
		static Geometry()
		{
		}

		public static Boolean IsRectangleInRectangle(Rectangle rect1, Rectangle rect2)
		{
			// Edges count as inside, so a rectangle equal to rect2 is contained; e.g. (5,5,10,10)
			// lies in (0,0,20,20) since 15 <= 20 on both axes.
			if (rect1.X >= rect2.X && rect1.Y >= rect2.Y && rect1.X + rect1.Width <= rect2.X + rect2.Width && rect1.Y + rect1.Height <= rect2.Y + rect2.Height)
				return true;
			return false;
		}

		public static Boolean IsRectangleInRectangle(RectangleF rect1, RectangleF rect2)
		{
			if (rect1.X >= rect2.X && rect1.Y >= rect2.Y && rect1.X + rect1.Width <= rect2.X + rect2.Width && rect1.Y + rect1.Height <= rect2.Y + rect2.Height)
				return true;
			return false;
		}

		public static Boolean IsPointInRectangle(Point point, Rectangle rectangle)
		{
			// Unlike Rectangle.Contains, the right and bottom edges count as inside here: point
			// (10,10) is in rectangle (0,0,10,10).
			if (point.X >= rectangle.X && point.Y >= rectangle.Y && point.X <= rectangle.X + rectangle.Width && point.Y <= rectangle.Y + rectangle.Height)
				return true;
			return false;
		}

		public static Boolean IsPointInRectangle(Point point, RectangleF rectangle)
		{
			if (point.X >= rectangle.X && point.Y >= rectangle.Y && point.X <= rectangle.X + rectangle.Width && point.Y <= rectangle.Y + rectangle.Height)
				return true;
			return false;
		}

		public static GraphicsPath GetRoundedRectangle(Rectangle rectangle, int radius)
		{
			return GetRoundedRectangle(rectangle, radius, radius, radius, radius);
		}

		public static GraphicsPath GetRoundedRectangle(Rectangle rectangle, int topLeftRadius, int topRightRadius, int bottomLeftRadius, int bottomRightRadius)
		{
			// Any negative radius, or all four radii zero, falls back to a plain rectangle path.
			if (topLeftRadius < 0 || topRightRadius < 0 || bottomLeftRadius < 0 || bottomRightRadius < 0 || (topLeftRadius == 0 && topRightRadius == 0 && bottomLeftRadius == 0 && bottomRightRadius == 0))
			{
				GraphicsPath plainPath = new GraphicsPath();
				plainPath.AddRectangle(rectangle);
				plainPath.CloseFigure();
				return plainPath;
			}
			Int32 topLeftDiameter = topLeftRadius * 2;
			// A single zero corner gets a diameter of 1 so its arc still has a non-empty bounding
			// box, which keeps that corner nearly square.
			if (topLeftDiameter == 0)
				topLeftDiameter = 1;
			RectangleF topLeftArc = new RectangleF(rectangle.Location, new SizeF(topLeftDiameter, topLeftDiameter));
			Int32 topRightDiameter = topRightRadius * 2;
			if (topRightDiameter == 0)
				topRightDiameter = 1;
			RectangleF topRightArc = new RectangleF(rectangle.Location, new SizeF(topRightDiameter, topRightDiameter));
			Int32 bottomLeftDiameter = bottomLeftRadius * 2;
			if (bottomLeftDiameter == 0)
				bottomLeftDiameter = 1;
			RectangleF bottomLeftArc = new RectangleF(rectangle.Location, new SizeF(bottomLeftDiameter, bottomLeftDiameter));
			Int32 bottomRightDiameter = bottomRightRadius * 2;
			if (bottomRightDiameter == 0)
				bottomRightDiameter = 1;
			RectangleF bottomRightArc = new RectangleF(rectangle.Location, new SizeF(bottomRightDiameter, bottomRightDiameter));
			GraphicsPath path = new GraphicsPath();
			path.StartFigure();
			// Arcs go clockwise from the left side, each sweeping 90 degrees; AddArc joins each
			// arc to the previous one with a straight edge and CloseFigure draws the left side
			// back to the start.
			path.AddArc(topLeftArc, 180, 90);
			// Every arc box starts at the top-left corner and is shifted here; for (0,0,100,50)
			// with radius 10, the top-right box moves to X = 80 and the bottom-right box to
			// (80,30).
			topRightArc.X = rectangle.Right - topRightDiameter;
			path.AddArc(topRightArc, 270, 90);
			bottomRightArc.Y = rectangle.Bottom - bottomRightDiameter;
			bottomRightArc.X = rectangle.Right - bottomRightDiameter;
			path.AddArc(bottomRightArc, 0, 90);
			bottomLeftArc.Y = rectangle.Bottom - bottomLeftDiameter;
			path.AddArc(bottomLeftArc, 90, 90);
			path.CloseFigure();
			return path;
		}
	}
}
