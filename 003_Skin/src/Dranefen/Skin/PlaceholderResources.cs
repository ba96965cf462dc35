// Stand-in for the absent skin art of Dranefen.Skin: the .resources with the cursor, logo and skin
// bitmaps were not shipped. This resource manager answers every resource name with a plain generated
// bitmap, so the resource classes (Cursors, General, Skin) work at run time.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Resources;

namespace Dranefen.Skin {
	internal sealed class PlaceholderResources : ResourceManager {
		private readonly Func<string, Bitmap> create;

		internal PlaceholderResources(Func<string, Bitmap> create) {
			this.create = create;
		}

		public override object GetObject(string name) {
			return create(name);
		}

		public override object GetObject(string name, CultureInfo culture) {
			return create(name);
		}

		/// <summary>A transparent bitmap drawn by the given painter.</summary>
		internal static Bitmap Draw(int width, int height, Action<Graphics> paint) {
			Bitmap bitmap = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(bitmap)) {
				g.SmoothingMode = SmoothingMode.AntiAlias;
				paint(g);
			}
			return bitmap;
		}

		/// <summary>A bitmap filled with one colour.</summary>
		internal static Bitmap Solid(int width, int height, Color color) {
			return Draw(width, height, g => g.Clear(color));
		}
	}

	public partial class Cursors {
		static Cursors() {
			// Every cursor is the same plain arrow.
			resourceMan = new PlaceholderResources(name => PlaceholderResources.Draw(32, 32, g => {
				Point[] arrow = { new Point(0, 0), new Point(0, 16), new Point(4, 12), new Point(7, 19), new Point(9, 18), new Point(6, 11), new Point(11, 11) };
				g.FillPolygon(Brushes.White, arrow);
				g.DrawPolygon(Pens.Black, arrow);
			}));
		}
	}

	public partial class General {
		static General() {
			// The logo is a blank placeholder.
			resourceMan = new PlaceholderResources(name => PlaceholderResources.Solid(64, 64, Color.Transparent));
		}
	}
}
