/*
 * Previews and prints a list of images, one per page, each scaled to fit inside a uniform margin
 * and centred. The margin is kept in hundredths of an inch. ShowUnits converts it to the chosen
 * unit through UnitSize for the up-down, and MarginChanged converts it back. For every preview
 * render or print, BeginPrint resets the page counter and QueryPageSettings applies the margin to
 * all four sides. PrintPage then draws images[page] and sets HasMorePages. SetImage replaces the
 * list, resets the page selector and asks the preview to re-render.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ZalbeTia.Dialogs
{
	/// <summary>
	/// Print preview of one or more images, one image per page, fitted within the page margins.
	/// The margin is edited in Units. Print sends the document to the printer (System.Drawing.Printing).
	/// </summary>
	public sealed class PrintPreviewDialog : SkinnedForm
	{
		private readonly PrintDocument document = new PrintDocument();
		private readonly PrintPreviewControl preview = new PrintPreviewControl();
		private readonly NumericUpDown marginUpDown = new NumericUpDown();
		private readonly System.Windows.Forms.Label marginLabel = new System.Windows.Forms.Label();
		private readonly NumericUpDown pageUpDown = new NumericUpDown();
		private readonly System.Windows.Forms.Label pageLabel = new System.Windows.Forms.Label();
		private readonly Button printButton = new Button();
		private readonly Button closeButton = new Button();
		/// <summary>
		/// Holds one entry per printed page, in order.
		/// </summary>
		private readonly List<Image> images = new List<Image>();
		private Units units = Units.cm;
		/// <summary>
		/// Index of the next image PrintPage draws.
		/// </summary>
		private int page;
		private int margin = 100;   // hundredths of an inch

		public PrintPreviewDialog()
		{
			System.Windows.Forms.Panel bar = new System.Windows.Forms.Panel();
			bar.Dock = DockStyle.Bottom;
			bar.Height = 34;
			marginLabel.Location = new Point(6, 9);
			marginLabel.Size = new Size(90, 18);
			marginUpDown.Location = new Point(100, 6);
			marginUpDown.Size = new Size(60, 20);
			marginUpDown.DecimalPlaces = 2;
			marginUpDown.Increment = 0.1m;
			marginUpDown.ValueChanged += new EventHandler(MarginChanged);
			pageLabel.Text = "Page";
			pageLabel.Location = new Point(170, 9);
			pageLabel.Size = new Size(40, 18);
			pageUpDown.Location = new Point(210, 6);
			pageUpDown.Size = new Size(50, 20);
			// The maximum is set from the image count in SetImage.
			pageUpDown.Minimum = 1;
			pageUpDown.ValueChanged += new EventHandler(PageChanged);
			printButton.Text = "Print";
			printButton.Location = new Point(290, 5);
			printButton.Size = new Size(75, 23);
			printButton.Click += new EventHandler(PrintClick);
			closeButton.Text = "Close";
			closeButton.DialogResult = DialogResult.Cancel;
			closeButton.Location = new Point(370, 5);
			closeButton.Size = new Size(75, 23);
			bar.Controls.AddRange(new Control[] { marginLabel, marginUpDown, pageLabel, pageUpDown, printButton, closeButton });
			preview.Dock = DockStyle.Fill;
			preview.AutoZoom = true;
			preview.Rows = Type.GetType("Mono.Runtime") != null ? 0 : 1;   // Mono's preview draws a row more than Rows
			if (PrinterSettings.InstalledPrinters.Count > 0)   // the preview renders through the printer
				preview.Document = document;
			ContainerPanel.Controls.Add(preview);
			ContainerPanel.Controls.Add(bar);
			document.BeginPrint += new PrintEventHandler(BeginPrint);
			document.QueryPageSettings += new QueryPageSettingsEventHandler(QueryPageSettings);
			document.PrintPage += new PrintPageEventHandler(PrintPage);
			CancelButton = closeButton;
			ClientSize = new Size(460, 460);
			StartPosition = FormStartPosition.CenterParent;
			Text = "Print";
			// Fills the up-down from the default margin: 100 hundredths in cm is 100 / 39.37 =
			// 2.54.
			ShowUnits();
		}

		/// <summary>The unit the margin is shown in.</summary>
		[DefaultValue(Units.cm)]
		public Units Units
		{
			get { return units; }
			set
			{
				units = value;
				ShowUnits();
			}
		}

		/// <summary>The name of the print job.</summary>
		public string DocumentName
		{
			get { return document.DocumentName; }
			set
			{
				document.DocumentName = value;
				Text = value;
			}
		}

		public void SetImage(Bitmap image)
		{
			SetImage(new List<Image> { image });
		}

		public void SetImage(List<Image> images)
		{
			this.images.Clear();
			this.images.AddRange(images);
			pageUpDown.Value = 1;
			// An empty list still gives one page, so Maximum never falls below Minimum. PrintPage
			// then prints a single blank page.
			pageUpDown.Maximum = Math.Max(1, images.Count);
			preview.InvalidatePreview();
		}

		public void SetImage(string path)
		{
			SetImage(new List<string> { path });
		}

		public void SetImage(List<string> paths)
		{
			List<Image> loaded = new List<Image>();
			foreach (string path in paths)
				loaded.Add(Image.FromFile(path));
			SetImage(loaded);
		}

		/// <summary>Hundredths of an inch in one unit.</summary>
		private decimal UnitSize
		{
			get
			{
				switch (units)
				{
					case Units.inches: return 100m;
					case Units.mm: return 100m / 25.4m;
					case Units.points: return 100m / 72m;
					case Units.picas: return 100m / 6m;
					// Any other value, including Units.unknwon, counts as centimetres: 100 / 2.54
					// ≈ 39.37 hundredths per cm.
					default: return 100m / 2.54m;
				}
			}
		}

		private void ShowUnits()
		{
			// Shows cm for unknwon, which matches the default branch of UnitSize.
			marginLabel.Text = "Margin (" + (units == Units.unknwon ? Units.cm : units) + ")";
			// The margin is capped at 500 hundredths, or 5 inches. In mm that is 500 / 3.937 =
			// 127.00.
			marginUpDown.Maximum = Math.Round(500m / UnitSize, 2);
			// Setting Value raises MarginChanged, which rounds margin back from the shown value.
			// For example, 100 in points gives 72, and 72 × 1.3889 rounds back to 100.
			marginUpDown.Value = Math.Min(marginUpDown.Maximum, Math.Round(margin / UnitSize, 2));
		}

		private void MarginChanged(object sender, EventArgs e)
		{
			// Converts the shown value to hundredths of an inch. For example, 25.40 mm × 3.937
			// gives 100.
			margin = (int)Math.Round(marginUpDown.Value * UnitSize);
			preview.InvalidatePreview();
		}

		/// <summary>Shows the chosen page, one at a time.</summary>
		private void PageChanged(object sender, EventArgs e)
		{
			// StartPage is zero-based, while the up-down counts from 1.
			preview.StartPage = (int)pageUpDown.Value - 1;
		}

		private void BeginPrint(object sender, PrintEventArgs e)
		{
			// Preview rendering also runs these print events, so each render or print restarts
			// from the first image.
			page = 0;
		}

		private void QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
		{
			// The same margin is applied to every side of every page before PrintPage reads
			// MarginBounds.
			e.PageSettings.Margins = new Margins(margin, margin, margin, margin);
		}

		/// <summary>Draws the next image, as large as the margins allow, centred on the page.</summary>
		private void PrintPage(object sender, PrintPageEventArgs e)
		{
			if (page < images.Count)
			{
				Image image = images[page];
				Rectangle area = e.MarginBounds;
				// Uses the smaller ratio so the image fits both ways. For example, a 1300×900
				// image in a 650×900 area gives scale 0.5, so it is drawn at 650×450 and offset
				// 225 down.
				float scale = Math.Min((float)area.Width / image.Width, (float)area.Height / image.Height);
				SizeF size = new SizeF(image.Width * scale, image.Height * scale);
				e.Graphics.DrawImage(image, area.X + (area.Width - size.Width) / 2, area.Y + (area.Height - size.Height) / 2, size.Width, size.Height);
			}
			// The counter advances even when there is no image, so an empty list ends after one
			// page.
			page++;
			e.HasMorePages = page < images.Count;
		}

		private void PrintClick(object sender, EventArgs e)
		{
			document.PrintController = new StandardPrintController();   // Mono's preview leaves its own controller on the document
			document.Print();
			// Runs after Print returns and closes the dialog when it is shown modally.
			DialogResult = DialogResult.OK;
		}

		protected override void Dispose(bool disposing)
		{
			// The PrintDocument is not in the control tree, so it is disposed here.
			if (disposing)
				document.Dispose();
			base.Dispose(disposing);
		}
	}
}
