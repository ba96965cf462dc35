/*
 * Caches thumbnails of image files on disk and keeps an index of them, persisted as XML, in a
 * per-user folder. The static constructor fixes the JPEG quality and loads the index. GetThumbnail
 * looks records up by hash code and calls CreateThumbnail when a record is new, its source was
 * rewritten or its image file is gone. CreateThumbnail prefers an image embedded in the source
 * under a fixed property id and otherwise decodes the whole file. The index stays in memory until
 * SaveThumbnailsData runs, directly or through ClearThumbnailsData or Dispose, and each step
 * raises a static event.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Dranefen.General;
using System.Xml.Serialization;
using System.Management;

namespace Dranefen.Thumbnails
{
	public static partial class ThumbnailsManager
	{
		#region Private/Internal fields
		/// <summary>
		/// The in-memory index, keyed by ThumbnailData hash code; LoadThumbnailsData replaces it
		/// wholesale and ClearThumbnailsData empties it.
		/// </summary>
		private static ThumbnailCollectionData _ThumbnailData;
		/// <summary>
		/// Property item id that GetBitmapFromFile reads from a source image to get its embedded
		/// picture.
		/// </summary>
		private static int _ThumbnailDataPropertyId = 20507;
		/// <summary>
		/// Set once SetAppDataFolder has built and created the folder, so that later calls return
		/// at once.
		/// </summary>
		private static bool _IsAppDataFolderSet;
		private static string _AppDataThumbnailsFolder;
		private static ThumbnailQuality _Quality;
		/// <summary>
		/// Built together with the codec by the ThumbnailsQuality setter and passed to every
		/// Bitmap.Save in CreateThumbnail.
		/// </summary>
		private static EncoderParameters _EncoderParams = null;
		private static ImageCodecInfo _CurrentCodec = null;
		#endregion
		#region Public fields
		public const string ThumbnailExtension = "";
		public const string ThumbnailsFolderName = @"\Dranefen\ThumbData\";
		public const string DBFileName = "data.xmldb";
		#endregion
		#region Initialization
		static ThumbnailsManager()
		{
			_ThumbnailData = new ThumbnailCollectionData();
			_ThumbnailDataPropertyId = 20507;
			_IsAppDataFolderSet = false;
			_AppDataThumbnailsFolder = string.Empty;
			// Goes through the setter, so the encoder parameters and codec exist before any
			// thumbnail is written.
			ThumbnailsQuality = ThumbnailQuality.Normal;

			// Runs inside the type initializer, before any handler can be attached, so this first
			// StartingDataLoad and DataLoadCompleted reach no subscriber.
			LoadThumbnailsData();
		}
		#endregion
		#region Public properties
		public static ThumbnailQuality ThumbnailsQuality
		{
			get
			{
				return _Quality;
			}
			set
			{
				_Quality = value;
				// Releases the previous parameter set, since each assignment builds a new one.
				General.Memory.DisposeObject(_EncoderParams);
				_EncoderParams = new EncoderParameters(1);
				// The enum value is the JPEG quality itself: Normal passes 60 and VeryHigh passes
				// 100.
				_EncoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (int)value);
				_CurrentCodec = General.Imaging.GetCodecFromFormat(ImageFormat.Jpeg);
			}
		}

		public static string ThumbnailsFolder
		{
			get
			{
				// Resolves the folder lazily on first read.
				if (_AppDataThumbnailsFolder == string.Empty)
				{
					SetAppDataFolder();
				}
				return _AppDataThumbnailsFolder;
			}
		}
		#endregion
		#region SaveData/LoadData

		public static void LoadThumbnailsData()
		{
			OnStartingDataLoad(EventArgs.Empty);

			SetAppDataFolder();
			XmlSerializer XMLSerializer = null;
			FileStream fs = null;
			try
			{
				XMLSerializer = new XmlSerializer(typeof(ThumbnailCollectionData));
				// Load and save decode the same literal, so both address the same file inside the
				// thumbnails folder.
				FileInfo xmlFile = new FileInfo(ThumbnailsFolder + StringCodec.DecodeBase64("XABkAGEAdABhAC4AeABtAGwAZABiAA=="));
				// When the file is missing, the collection already held is kept, which is empty at
				// startup.
				if (xmlFile.Exists)
				{
					fs = xmlFile.OpenRead();
					_ThumbnailData = XMLSerializer.Deserialize(fs) as ThumbnailCollectionData;
				}
			}
			catch
			{
				// Any read or parse failure discards the file's content and starts from an empty
				// index instead of failing the caller.
				_ThumbnailData = new ThumbnailCollectionData();
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
				}
			}

			OnDataLoadCompleted(new ProcessCountEventArgs(_ThumbnailData.Data.Count));
		}

		public static void SaveThumbnailsData()
		{
			OnStartingDataSave(EventArgs.Empty);

			SetAppDataFolder();
			StreamWriter SW = null;
			XmlSerializerNamespaces XMLNS = new XmlSerializerNamespaces();
			// Mapping an empty prefix to an empty namespace stops XmlSerializer from writing the
			// default xsi and xsd declarations.
			XMLNS.Add("", "");
			XmlSerializer XMLSerializer = null;
			try
			{
				XMLSerializer = new XmlSerializer(typeof(ThumbnailCollectionData));
				// Passing false overwrites the file, so it holds only the current collection.
				SW = new StreamWriter(ThumbnailsFolder + StringCodec.DecodeBase64("XABkAGEAdABhAC4AeABtAGwAZABiAA=="), false);
				XMLSerializer.Serialize(SW, _ThumbnailData, XMLNS);
			}
			catch
			{
				// Failures propagate after the writer is closed, and DataSaveCompleted is then not
				// raised.
				throw;
			}
			finally
			{
				if (SW != null)
				{
					SW.Close();
				}
			}

			OnDataSaveCompleted(new ProcessCountEventArgs(_ThumbnailData.Data.Count));
		}

		#endregion
		#region Get thumbnails

		public static ThumbnailData GetThumbnail(string imagePath, Size size)
		{
			return GetThumbnail(imagePath, size, 0);
		}

		public static ThumbnailData GetThumbnail(string imagePath, Size size, int frame)
		{
			FileInfo fi = new FileInfo(imagePath);
			ThumbnailData tdNew = new ThumbnailData(fi, size, frame);
			// The key is whatever ThumbnailData.GetHashCode yields for this file, size and frame;
			// a request whose code matches an existing entry reuses that entry.
			int Hash = tdNew.GetHashCode();
			if (!_ThumbnailData.Data.ContainsKey(Hash))
			{
				_ThumbnailData.Data.Add(Hash, tdNew);
				CreateThumbnail(tdNew);
				OnThumbnailReceived(new ThumbnailDataEventArgs(tdNew));
				return tdNew;
			}
			ThumbnailData td = _ThumbnailData.Data[Hash];
			// Cleared first so that, on return, ProcessedNow is true only when this call rebuilt
			// the image.
			td.ProcessedNow = false;
			// Rebuilds when the source was written after the thumbnail was made; the stored time
			// is updated only after the rebuild.
			if (tdNew.LastWrite != td.LastWrite)
			{
				CreateThumbnail(td);
				td.LastWrite = tdNew.LastWrite;
			}
			else if (!File.Exists(td.ThumbnailPath))
			{
				// Also rebuilds when the record is current but its image file is no longer on
				// disk.
				CreateThumbnail(td);
			}
			// Raised on every request, whether the entry was cached or rebuilt.
			OnThumbnailReceived(new ThumbnailDataEventArgs(td));
			return td;
		}
		#endregion
		#region Create thumbnail
		private static void CreateThumbnail(ThumbnailData td)
		{
			string FilePath = td.Path;
			ThumbnailAttributes TA = new ThumbnailAttributes();
			TA.FitType = ThumbnailFitTypes.ProportionalFit;
			TA.BackgroundBrush = new SolidBrush(Color.Black);
			TA.Size = td.Size;
			TA.LeaveEmptyRegions = false;
			// Replaces the black brush set above, so the background ends up transparent.
			TA.BackgroundBrush = new SolidBrush(Color.Transparent);

			Bitmap bmpNew = null;
			Bitmap bmpOld = (Bitmap)GetBitmapFromFile(FilePath);
			// Uses the embedded image unless it is smaller than the target in both width and
			// height. For a 128x128 target, an embedded 160x120 image is used, while 100x80 falls
			// back to decoding the whole file; a null result also falls back.
			if (bmpOld != null && !(bmpOld.Width < td.Size.Width && bmpOld.Height < td.Size.Height))
			{
				bmpNew = ThumbnailCreator.FromImage(bmpOld, TA, td.Frame);
			}
			else
			{
				bmpNew = ThumbnailCreator.FromFile(FilePath, TA, td.Frame);
			}
			if (bmpNew != null)
			{
				// Written through a managed stream, so the path is resolved as the readers resolve it.
				using (FileStream stream = File.Create(td.ThumbnailPath))
					bmpNew.Save(stream, _CurrentCodec, _EncoderParams);
			}
			// Set even when no bitmap was produced, in which case no file was written.
			td.ProcessedNow = true;
			TA.Dispose();
			if (bmpNew != null)
			{
				bmpNew.Dispose();
			}
			if (bmpOld != null)
			{
				bmpOld.Dispose();
			}
			OnThumbnailImageProcessed(new ThumbnailDataEventArgs(td));
		}

		/// <summary>
		/// Reads the embedded image stored under the thumbnail data property id. Returns null on any
		/// failure, including a missing property.
		/// </summary>
		private static Image GetBitmapFromFile(string file)
		{
			Image resImage = null;
			FileStream fs = null;
			try
			{
				fs = File.OpenRead(file);
				// Opened without embedded color management or image-data validation, since only
				// the property item is read.
				Image img = Image.FromStream(fs, false, false);
				PropertyItem pi = img.GetPropertyItem(_ThumbnailDataPropertyId);
				byte[] pidata = pi.Value;
				MemoryStream ms = new MemoryStream(pidata.Length);
				ms.Write(pidata, 0, pidata.Length);
				resImage = Image.FromStream(ms);
				ms.Dispose();
				img.Dispose();
			}
			catch
			{
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
				}
			}
			return resImage;
		}
		#endregion
		#region Clear thumbnails
		public static void ClearThumbnailsData()
		{
			string ExistingFilesPath = ThumbnailsFolder;
			DirectoryInfo DI = new DirectoryInfo(ExistingFilesPath);
			// Deletes only the folder's top-level files; any file that cannot be deleted is
			// skipped silently.
			foreach (FileInfo fi in DI.GetFiles())
			{
				try
				{
					fi.Delete();
				}
				catch { }
			}
			// Counted before clearing so that DataCleared reports how many entries were dropped.
			int TotalCount = _ThumbnailData.Data.Count;
			_ThumbnailData.Data.Clear();
			OnDataCleared(new ProcessCountEventArgs(TotalCount));
			// Writes the empty index out, so a later load does not bring the old entries back.
			SaveThumbnailsData();
		}
		#endregion
		#region Private methods
		private static void SetAppDataFolder()
		{
			if (_IsAppDataFolderSet)
			{
				return;
			}
			string appPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
			// Appends the decoded relative path to the per-user local application data folder,
			// turning its backslashes into the platform separator.
			_AppDataThumbnailsFolder = appPath + StringCodec.DecodeBase64("XABUAHcAaQBuAHMAXABUAGgAdQBtAGIARABhAHQAYQBcAA==").Replace('\\', Path.DirectorySeparatorChar);
			if (!Directory.Exists(_AppDataThumbnailsFolder))
			{
				Directory.CreateDirectory(_AppDataThumbnailsFolder);
			}
			// Set only after the directory exists, so a failed creation is retried on the next
			// call.
			_IsAppDataFolderSet = true;
		}
		#endregion
		#region Events
		#region StartingDataLoad
		/// <summary>
		/// These static events are raised synchronously on the caller's thread, so handlers run
		/// before the operation continues.
		/// </summary>
		public static event StaticEventHandler StartingDataLoad;
		private static void OnStartingDataLoad(EventArgs args)
		{
			if (StartingDataLoad != null)
			{
				StartingDataLoad(args);
			}
		}
		#endregion
		#region StartingDataSave
		public static event StaticEventHandler StartingDataSave;
		private static void OnStartingDataSave(EventArgs args)
		{
			if (StartingDataSave != null)
			{
				StartingDataSave(args);
			}
		}
		#endregion

		#region DataLoadCompleted
		public static event StaticProcessCountEventHandler DataLoadCompleted;
		private static void OnDataLoadCompleted(ProcessCountEventArgs args)
		{
			if (DataLoadCompleted != null)
			{
				DataLoadCompleted(args);
			}
		}
		#endregion
		#region DataSaveCompleted
		public static event StaticProcessCountEventHandler DataSaveCompleted;
		private static void OnDataSaveCompleted(ProcessCountEventArgs args)
		{
			if (DataSaveCompleted != null)
			{
				DataSaveCompleted(args);
			}
		}
		#endregion
		#region DataCleared
		public static event StaticProcessCountEventHandler DataCleared;
		private static void OnDataCleared(ProcessCountEventArgs args)
		{
			if (DataCleared != null)
			{
				DataCleared(args);
			}
		}
		#endregion
		#region DataCleaned
		public static event StaticProcessCountEventHandler DataCleaned;
		private static void OnDataCleaned(ProcessCountEventArgs args)
		{
			if (DataCleaned != null)
			{
				DataCleaned(args);
			}
		}
		#endregion
		#region ThumbnailReceived
		public static event StaticThumbnailDataEventHandler ThumbnailReceived;
		private static void OnThumbnailReceived(ThumbnailDataEventArgs args)
		{
			if (ThumbnailReceived != null)
			{
				ThumbnailReceived(args);
			}
		}
		#endregion
		#region ThumbnailImageProcessed
		public static event StaticThumbnailDataEventHandler ThumbnailImageProcessed;
		private static void OnThumbnailImageProcessed(ThumbnailDataEventArgs args)
		{
			if (ThumbnailImageProcessed != null)
			{
				ThumbnailImageProcessed(args);
			}
		}
		#endregion
		#endregion

		#region IDisposable Members
		public static void Dispose()
		{
			// Persists the index; a save failure reaches the caller.
			SaveThumbnailsData();
		}
		#endregion
	}
}
