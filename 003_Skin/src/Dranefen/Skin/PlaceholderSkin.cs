// Stand-in for the absent skin bitmaps: plain generated images in the sizes and roles the controls use
// (dial, knob, arrows, colour palettes, frame pieces, plus/minus boxes). Names not listed get a blank one.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Dranefen.Skin {
	public partial class Skin {
		/// <summary>
		/// Maps a resource name to a newly drawn bitmap. Exact names go through the switch. Names
		/// that start with Skin_ImagesFlowPanel_ are read part by part. Any other name falls
		/// through to a 16x16 transparent bitmap. Each call draws a fresh image, so no two callers
		/// share a bitmap.
		/// </summary>
		private static Bitmap CreatePlaceholder(string name) {
			// Grey for the outline of the dial and for the border of every Box below.
			Color frame = Color.FromArgb(120, 120, 120);
			switch (name) {
				case "Skin_AngleSelector_Base":
					return PlaceholderResources.Draw(128, 128, g => {
						// The disc spans pixels 2 to 125, so its 2 pixel outline stays inside the
						// 128x128 bitmap.
						g.FillEllipse(Brushes.Gainsboro, 2, 2, 123, 123);
						g.DrawEllipse(new Pen(frame, 2), 2, 2, 123, 123);
					});
				case "Skin_AngleSelector_Button":
					return PlaceholderResources.Draw(20, 20, g => g.FillEllipse(Brushes.DimGray, 1, 1, 17, 17));
				case "Skin_ColorPicker_ColorPalette":
					// 180 columns step the hue by 2 degrees. Column 90 gives hue 180, a full cyan,
					// and the last column gives 358.
					return Palette(180, 22, (x, y) => Hsv(x * 360f / 180, 1f, 1f));
				case "Skin_ColorPicker_BrightnessPalette":
					// Column x gives brightness x/99, so column 0 is black and column 99 is white.
					// Hue plays no part at zero saturation.
					return Palette(100, 22, (x, y) => Hsv(0f, 0f, x / 99f));
				case "Skin_ColorPicker_ColorAndSaturationPalette":
					// Saturation falls from 1 at row 0 to 0 at row 99. Palette repeats row 99 for
					// rows 100 and 101.
					return Palette(180, 102, (x, y) => Hsv(x * 360f / 180, 1f - y / 99f, 1f));
				case "Skin_ColorPicker_ColorAndBrightnessPalette":
					return Palette(180, 102, (x, y) => Hsv(x * 360f / 180, 1f, 1f - y / 99f));
				case "Skin_Graphics_ControlHider_Up":
					return Arrow(new Point(4, 1), new Point(0, 6), new Point(8, 6));
				case "Skin_Graphics_ControlHider_Down":
					return Arrow(new Point(0, 2), new Point(8, 2), new Point(4, 7));
				case "Skin_Graphics_ControlHider_Left":
					return Arrow(new Point(1, 4), new Point(6, 0), new Point(6, 8));
				case "Skin_Graphics_ControlHider_Right":
					return Arrow(new Point(2, 0), new Point(7, 4), new Point(2, 8));
				case "Skin_FolderTreeViewImageBackground_SmallEmpty":
					return Box(32, Color.WhiteSmoke, frame);
				case "Skin_FolderTreeViewImageBackground_MediumEmpty":
					return Box(64, Color.WhiteSmoke, frame);
				case "Skin_FolderTreeViewImageBackground_LargeEmpty":
				case "Skin_ImagesFolderTreeView_PictureBackground":
					return Box(96, Color.WhiteSmoke, frame);
				case "Skin_ImagesFolderTreeView_EmptyFolder":
				case "Skin_ImagesFolderTreeView_ProcessingSubFolders":
					return Box(16, Color.Khaki, frame);
				case "Skin_ImagesFolderTreeView_Guides_Plus":
				case "Skin_PlusOff":
				case "Skin_PlusOn":
					// Guides_Plus draws the same white plus box as Skin_PlusOff, because only
					// Skin_PlusOn turns the blue fill on.
					return Sign(true, name == "Skin_PlusOn");
				case "Skin_MinusOff":
				case "Skin_MinusOn":
					return Sign(false, name == "Skin_MinusOn");
			}
			if (name.StartsWith("Skin_ImagesFlowPanel_")) {
				// 4x4 frame pieces: the border is grey, hover light blue, selection blue; the mask is opaque.
				string[] parts = name.Split('_');
				// Splitting Skin_ImagesFlowPanel_Hover_TopLeft gives Skin, ImagesFlowPanel, Hover
				// and TopLeft. The prefix check guarantees at least three parts, so parts[2]
				// always exists. It picks the colour, and the last part marks the centre piece.
				bool center = parts[parts.Length - 1] == "Center";
				switch (parts[2]) {
					// The mask is opaque white for every position, the centre included.
					case "Mask": return PlaceholderResources.Solid(4, 4, Color.White);
					case "Hover": return PlaceholderResources.Solid(4, 4, center ? Color.Transparent : Color.LightSkyBlue);
					case "Selected": return PlaceholderResources.Solid(4, 4, center ? Color.Transparent : Color.RoyalBlue);
					// Border and any other kind land here as silver edges.
					default: return PlaceholderResources.Solid(4, 4, center ? Color.Transparent : Color.Silver);
				}
			}
			return PlaceholderResources.Solid(16, 16, Color.Transparent);
		}

		private static Bitmap Palette(int width, int height, Func<int, int, Color> color) {
			Bitmap bitmap = new Bitmap(width, height);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
					bitmap.SetPixel(x, y, color(x, Math.Min(y, 99)));
			return bitmap;
		}

		private static Color Hsv(float h, float s, float v) {
			// h in degrees, s and v from 0 to 1.
			h = (h % 360f) / 60f;
			int i = (int)Math.Floor(h);
			float f = h - i, p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
			float r, g, b;
			switch (i) {
				case 0: r = v; g = t; b = p; break;
				case 1: r = q; g = v; b = p; break;
				case 2: r = p; g = v; b = t; break;
				case 3: r = p; g = q; b = v; break;
				case 4: r = t; g = p; b = v; break;
				// Sector 5 lands here. The column-based hues stay below 360, so i stays within 0
				// to 5.
				default: r = v; g = p; b = q; break;
			}
			// The casts truncate rather than round, so a channel of 0.5 becomes 127.
			return Color.FromArgb((int)(r * 255), (int)(g * 255), (int)(b * 255));
		}

		private static Bitmap Arrow(params Point[] points) {
			// All four arrows are filled triangles inside the same 9x9 bitmap, so they line up
			// when they are swapped.
			return PlaceholderResources.Draw(9, 9, g => g.FillPolygon(Brushes.DimGray, points));
		}

		private static Bitmap Box(int size, Color fill, Color border) {
			return PlaceholderResources.Draw(size, size, g => {
				g.Clear(fill);
				// The border is drawn at size - 1 so that its right and bottom edges fall inside
				// the bitmap.
				g.DrawRectangle(new Pen(border), 0, 0, size - 1, size - 1);
			});
		}

		private static Bitmap Sign(bool plus, bool on) {
			return PlaceholderResources.Draw(9, 9, g => {
				// Anti-aliasing is off so the 1 pixel lines stay crisp in the 9x9 image.
				g.SmoothingMode = SmoothingMode.None;
				g.FillRectangle(on ? Brushes.LightSkyBlue : Brushes.White, 0, 0, 8, 8);
				g.DrawRectangle(Pens.Gray, 0, 0, 8, 8);
				// A horizontal bar from x 2 to 6 on the middle row makes the minus. Plus adds the
				// matching vertical bar.
				g.DrawLine(Pens.Black, 2, 4, 6, 4);
				if (plus)
					g.DrawLine(Pens.Black, 4, 2, 4, 6);
			});
		}
	}
}
