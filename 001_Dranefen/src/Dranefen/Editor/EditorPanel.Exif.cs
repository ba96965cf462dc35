using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dranefen.Editor
{
	public sealed partial class EditorPanel
	{
		partial void AttachExifEditor()
		{
			exifButton.Visible = true;
			exifButton.Click += new EventHandler(exifButton_Click);
		}

		/// <summary>
		/// Edits the image's Exif tags; the dialog saves the file, which is then opened again.
		/// </summary>
		public void EditExif()
		{
			using (ExifEditorDialog dialog = new ExifEditorDialog(fileName, (Bitmap)image.Clone()))
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
					OpenImage(fileName);
			}
		}

		private void exifButton_Click(object sender, EventArgs e) { EditExif(); }
	}
}
