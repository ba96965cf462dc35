using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Dranefen.ImageIO
{
	/// <summary>
	/// Holds a bitmap loaded from a file or stream (or given by the caller) and saves it with a codec.
	/// </summary>
	public class ImageEditor : IDisposable
	{
		protected Bitmap m_Bitmap;

		/// <summary>
		/// True when the editor loaded the bitmap itself and so disposes it.
		/// </summary>
		private bool ownsBitmap;

		/// <param name="filename">The filename.</param>
		/// <param name="validateImageData">if set to <c>true</c> validate image data.</param>
		/// <param name="readOnly">if set to <c>true</c> the file is opened without write permission.</param>
		public ImageEditor(string filename, bool validateImageData, bool readOnly)
		{
			// opening the file checks the access asked for
			using (FileStream stream = new FileStream(filename, FileMode.Open, readOnly ? FileAccess.Read : FileAccess.ReadWrite, FileShare.ReadWrite))
			{
				if (validateImageData)
					Image.FromStream(stream, false, true).Dispose();
			}
			// the file stays open until the editor is disposed
			m_Bitmap = (Bitmap)Image.FromFile(filename);
			ownsBitmap = true;
		}

		public ImageEditor(string filename, bool validateImageData)
			: this(filename, validateImageData, true)
		{
		}

		public ImageEditor(string filename)
			: this(filename, false)
		{
		}

		/// <summary>
		/// Works on the given bitmap; the caller keeps owning it.
		/// </summary>
		public ImageEditor(Bitmap bitmap)
		{
			m_Bitmap = bitmap;
		}

		public ImageEditor(Stream stream)
		{
			m_Bitmap = (Bitmap)Image.FromStream(stream);
			ownsBitmap = true;
		}

		public Bitmap Bitmap
		{
			get { return m_Bitmap; }
		}

		/// <param name="reserved">Not used (every caller passes false).</param>
		public void SaveImage(string filename, ImageCodecInfo codec, bool reserved, EncoderParameters encoderParams)
		{
			SaveImage(filename, null, codec, reserved, encoderParams);
		}

		/// <summary>
		/// Saves the bitmap; with <paramref name="extraFrames"/> the file gets the bitmap as its first frame
		/// and the extra frames after it (multi-frame codecs such as TIFF).
		/// </summary>
		/// <param name="reserved">Not used (every caller passes false).</param>
		public void SaveImage(string filename, Bitmap[] extraFrames, ImageCodecInfo codec, bool reserved, EncoderParameters encoderParams)
		{
			if (extraFrames == null || extraFrames.Length == 0)
			{
				m_Bitmap.Save(filename, codec, encoderParams);
				return;
			}

			EncoderParameters frameParams = new EncoderParameters(1);
			frameParams.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
			m_Bitmap.Save(filename, codec, frameParams);
			frameParams.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
			foreach (Bitmap frame in extraFrames)
				m_Bitmap.SaveAdd(frame, frameParams);
			frameParams.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.Flush);
			m_Bitmap.SaveAdd(frameParams);
		}

		public void Dispose()
		{
			if (ownsBitmap && m_Bitmap != null)
				m_Bitmap.Dispose();
			m_Bitmap = null;
		}
	}
}
