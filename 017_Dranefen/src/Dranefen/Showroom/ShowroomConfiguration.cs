/*
 * Stores the Showroom panel's settings as text parameters, each under a key made of a section name
 * and a setting name. LoadDefaults registers a text default for every key declared here. Each
 * typed property converts between that text and its value through the private Get and Set helpers
 * or the enum parameter calls. Numbers and colors are written and parsed with the invariant
 * culture, so saved text reads back the same under any regional format. The getters parse the
 * stored text with no fallback, so text that does not parse throws instead of reverting to the
 * default.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Dranefen.General;
using Dranefen.Slideshow;
using Dranefen.Thumbnails;
using SlimDX;
using SlimDX.Direct3D9;

namespace Dranefen.Showroom
{
	/// <summary>
	/// Settings of the Showroom panel: its boards and camera, the slideshow, the image viewer and the tour.
	/// </summary>
	public sealed class ShowroomConfiguration : Configuration
	{
		/// <summary>
		/// Path.Combine joins section and name with the platform's directory separator, giving
		/// Showroom\AlbumsDataFilePath on Windows. Saved values are looked up by this exact text,
		/// so changing a string here stops earlier saved values from being found under the new key.
		/// </summary>
		private readonly string albumsDataFilePathKey = Path.Combine("Showroom", "AlbumsDataFilePath");
		private readonly string showFilesPanelKey = Path.Combine("Showroom", "ShowFilesPanel");
		private readonly string localFoldersItemHeightKey = Path.Combine("Showroom", "LocalFoldersItemHeight");
		private readonly string autoStartSearchKey = Path.Combine("Showroom", "AutoStartSearch");

		private readonly string slideshowEngineTypeKey = Path.Combine("Slideshow", "EngineType");
		private readonly string slideshowBackgroundColorKey = Path.Combine("Slideshow", "BackgroundColor");
		private readonly string slideshowTextColorKey = Path.Combine("Slideshow", "TextColor");
		private readonly string slideshowImageFitTypeKey = Path.Combine("Slideshow", "ImageFitType");
		private readonly string slideshowFullScreenKey = Path.Combine("Slideshow", "FullScreen");
		private readonly string slideshowWindowWidthKey = Path.Combine("Slideshow", "WindowWidth");
		private readonly string slideshowWindowHeightKey = Path.Combine("Slideshow", "WindowHeight");
		private readonly string slideshowShowTextKey = Path.Combine("Slideshow", "ShowText");
		private readonly string slideshowSlideTimeKey = Path.Combine("Slideshow", "SlideTime");
		private readonly string slideshowSlideTransitionTimeKey = Path.Combine("Slideshow", "SlideTransitionTime");
		private readonly string slideshowImageTransitionTypeKey = Path.Combine("Slideshow", "ImageTransitionType");
		private readonly string slideshowTextTransitionTypeKey = Path.Combine("Slideshow", "TextTransitionType");

		private readonly string boardsStateKey = Path.Combine("Boards", "BoardsState");
		private readonly string loadedBoardsKey = Path.Combine("Boards", "LoadedBoards");
		private readonly string boardsFormationTypesKey = Path.Combine("Boards", "FormationType");
		private readonly string showSkyBoxKey = Path.Combine("Boards", "ShowSkyBox");
		private readonly string animationDurationKey = Path.Combine("Boards", "AnimationDuration");
		private readonly string showroomMultiSamplingKey = Path.Combine("Boards", "MultiSampling");
		private readonly string fitBoardsWidthToScreenKey = Path.Combine("Boards", "FitBoardsWidthToScreen");
		private readonly string maximalBoardRatioKey = Path.Combine("Boards", "MaximalBoardRatio");
		private readonly string cameraSwingKey = Path.Combine("Boards", "CameraSwing");
		/// <summary>
		/// The field names spell Offest while the stored key text spells Offset. A field can be
		/// renamed freely, but changing the string loses the saved camera offsets.
		/// </summary>
		private readonly string cylinderCameraPositionOffestKey = Path.Combine("Boards", "CylinderCameraPositionOffset");
		private readonly string colosseumCameraPositionOffestKey = Path.Combine("Boards", "ColosseumCameraPositionOffset");
		private readonly string horizontalWheelCameraPositionOffestKey = Path.Combine("Boards", "HorizontalWheelCameraPositionOffset");
		private readonly string verticalWheelCameraPositionOffestKey = Path.Combine("Boards", "VerticalWheelCameraPositionOffset");
		private readonly string discsCameraPositionOffestKey = Path.Combine("Boards", "DiscsCameraPositionOffset");
		private readonly string carouselWheelCameraPositionOffestKey = Path.Combine("Boards", "CarouselWheelCameraPositionOffset");
		private readonly string thumbnailSizeTrackbarValueKey = Path.Combine("Boards", "ThumbnailSizeTrackbarValue");
		private readonly string showImagePreviewKey = Path.Combine("Boards", "ShowImagePreview");
		private readonly string imagePreviewSizeKey = Path.Combine("Boards", "ImagePreviewSize");
		private readonly string bringBoardsToCameraKey = Path.Combine("Boards", "BringBoardsToCamera");
		private readonly string showQuickEditKey = Path.Combine("Boards", "ShowQuickEdit");
		private readonly string animateThumbnailsSizeChangeKey = Path.Combine("Boards", "AnimateThumbnailsSizeChange");
		private readonly string checkAvailableMemoryKey = Path.Combine("Boards", "CheckAvailableMemory");
		private readonly string availableMemoryLimitKey = Path.Combine("Boards", "AvailableMemoryLimit");
		private readonly string checkBoardsCountKey = Path.Combine("Boards", "CheckBoardsCount");
		private readonly string boardsCountLimitKey = Path.Combine("Boards", "BoardsCountLimit");
		private readonly string askTransferFilesKey = Path.Combine("Boards", "AskTransferFiles");

		private readonly string tourChangeThumbnailsSizeKey = Path.Combine("Tour", "ChangeThumbnailsSize");
		private readonly string tourThumbnailsSizeKey = Path.Combine("Tour", "ThumbnailsSize");
		private readonly string tourThumbnailsIntervalKey = Path.Combine("Tour", "ThumbnailsInterval");
		private readonly string tourBoardIntervalKey = Path.Combine("Tour", "BoardInterval");

		private readonly string viewWindowStateKey = Path.Combine("Viewer", "WindowState");
		private readonly string viewWindowWidthKey = Path.Combine("Viewer", "WindowWidth");
		private readonly string viewWindowHeightKey = Path.Combine("Viewer", "WindowHeight");
		private readonly string viewShowImageTrackerKey = Path.Combine("Viewer", "ShowImageTracker");
		private readonly string viewShowActualSizeKey = Path.Combine("Viewer", "ShowActualSize");
		private readonly string viewDisplayNextPreviousKey = Path.Combine("Viewer", "DisplayNextPrevious");

		public ShowroomConfiguration() : base("")
		{
		}

		/// <summary>
		/// Runs the base defaults first, then sets a default for each of the keys above. Numbers
		/// are given either as literal digit strings or through the invariant-culture helpers, so
		/// the Get helpers can always parse a default back.
		/// </summary>
		public override void LoadDefaults()
		{
			base.LoadDefaults();
			// The default album file sits in a subfolder of the user's ApplicationData folder. The
			// two-argument Path.Combine joins one pair at a time, so it is nested twice.
			Parameters.SetDefaultParameter(albumsDataFilePathKey, Path.Combine(Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dranefen"), "Albums.xml"));
			Parameters.SetDefaultParameter(showFilesPanelKey, bool.TrueString);
			Parameters.SetDefaultParameter(localFoldersItemHeightKey, "20");
			Parameters.SetDefaultParameter(autoStartSearchKey, bool.FalseString);

			Parameters.SetDefaultEnumParameter<EngineType>(slideshowEngineTypeKey, EngineType.Best);
			// Colors are kept as signed ARGB integers. Color.Black is 0xFF000000 and is written as
			// -16777216, and Color.White is 0xFFFFFFFF and is written as -1.
			Parameters.SetDefaultParameter(slideshowBackgroundColorKey, ColorToText(Color.Black));
			Parameters.SetDefaultParameter(slideshowTextColorKey, ColorToText(Color.White));
			Parameters.SetDefaultEnumParameter<ThumbnailFitTypes>(slideshowImageFitTypeKey, ThumbnailFitTypes.ProportionalFit);
			Parameters.SetDefaultParameter(slideshowFullScreenKey, bool.FalseString);
			Parameters.SetDefaultParameter(slideshowWindowWidthKey, "800");
			Parameters.SetDefaultParameter(slideshowWindowHeightKey, "600");
			Parameters.SetDefaultParameter(slideshowShowTextKey, bool.TrueString);
			// These values are milliseconds, as the SlideshowSlideTime and
			// SlideshowSlideTransitionTime comments state: a slide shows for four seconds and each
			// transition lasts one second.
			Parameters.SetDefaultParameter(slideshowSlideTimeKey, "4000");
			Parameters.SetDefaultParameter(slideshowSlideTransitionTimeKey, "1000");
			Parameters.SetDefaultEnumParameter<TransitionType>(slideshowImageTransitionTypeKey, TransitionType.Fade);
			Parameters.SetDefaultEnumParameter<TransitionType>(slideshowTextTransitionTypeKey, TransitionType.Fade);

			// Empty arrays mean a first run has no saved board state and no boards to reopen.
			Parameters.SetDefaultParameter(boardsStateKey, new string[0]);
			Parameters.SetDefaultParameter(loadedBoardsKey, new string[0]);
			Parameters.SetDefaultEnumParameter<BoardCollection.FormationTypes>(boardsFormationTypesKey, BoardCollection.FormationTypes.Cylinder);
			Parameters.SetDefaultParameter(showSkyBoxKey, bool.TrueString);
			Parameters.SetDefaultParameter(animationDurationKey, "60");
			Parameters.SetDefaultEnumParameter<MultisampleType>(showroomMultiSamplingKey, MultisampleType.None);
			Parameters.SetDefaultParameter(fitBoardsWidthToScreenKey, bool.TrueString);
			// 4f / 3f is written in round-trip form, which is about 1.3333334, so
			// MaximalBoardRatio reads back exactly the same float.
			Parameters.SetDefaultParameter(maximalBoardRatioKey, FloatToText(4f / 3f));
			Parameters.SetDefaultParameter(cameraSwingKey, bool.TrueString);
			// A zero Vector3 becomes three strings, "0", "0" and "0", one for each axis. GetVector
			// later needs all three of them.
			Parameters.SetDefaultParameter(cylinderCameraPositionOffestKey, VectorToText(new Vector3()));
			Parameters.SetDefaultParameter(colosseumCameraPositionOffestKey, VectorToText(new Vector3()));
			Parameters.SetDefaultParameter(horizontalWheelCameraPositionOffestKey, VectorToText(new Vector3()));
			Parameters.SetDefaultParameter(verticalWheelCameraPositionOffestKey, VectorToText(new Vector3()));
			Parameters.SetDefaultParameter(discsCameraPositionOffestKey, VectorToText(new Vector3()));
			Parameters.SetDefaultParameter(carouselWheelCameraPositionOffestKey, VectorToText(new Vector3()));
			Parameters.SetDefaultParameter(thumbnailSizeTrackbarValueKey, "50");
			Parameters.SetDefaultParameter(showImagePreviewKey, bool.TrueString);
			Parameters.SetDefaultEnumParameter<ShowroomBase.ImagePreviewSizes>(imagePreviewSizeKey, ShowroomBase.ImagePreviewSizes.Normal);
			Parameters.SetDefaultParameter(bringBoardsToCameraKey, bool.FalseString);
			Parameters.SetDefaultParameter(showQuickEditKey, bool.TrueString);
			Parameters.SetDefaultParameter(animateThumbnailsSizeChangeKey, bool.TrueString);
			Parameters.SetDefaultParameter(checkAvailableMemoryKey, bool.TrueString);
			// 16 * 1024 * 1024 gives 16777216 bytes, that is 16 MiB. It is computed as an int and
			// written with invariant digits.
			Parameters.SetDefaultParameter(availableMemoryLimitKey, (16 * 1024 * 1024).ToString(CultureInfo.InvariantCulture));
			Parameters.SetDefaultParameter(checkBoardsCountKey, bool.TrueString);
			Parameters.SetDefaultParameter(boardsCountLimitKey, "20");
			Parameters.SetDefaultParameter(askTransferFilesKey, bool.TrueString);

			Parameters.SetDefaultParameter(tourChangeThumbnailsSizeKey, bool.TrueString);
			// During a tour, 0.5 means half of the size slider's range, as the TourThumbnailsSize
			// comment describes.
			Parameters.SetDefaultParameter(tourThumbnailsSizeKey, FloatToText(0.5f));
			Parameters.SetDefaultParameter(tourThumbnailsIntervalKey, "3000");
			Parameters.SetDefaultParameter(tourBoardIntervalKey, "10000");

			Parameters.SetDefaultEnumParameter<FormWindowState>(viewWindowStateKey, FormWindowState.Normal);
			Parameters.SetDefaultParameter(viewWindowWidthKey, "800");
			Parameters.SetDefaultParameter(viewWindowHeightKey, "600");
			Parameters.SetDefaultParameter(viewShowImageTrackerKey, bool.TrueString);
			Parameters.SetDefaultParameter(viewShowActualSizeKey, bool.FalseString);
			Parameters.SetDefaultParameter(viewDisplayNextPreviousKey, bool.TrueString);
		}

		public override ConfigurationPanel ConfigurationPanel
		{
			// Builds a new ShowroomConfigurationPanel on every read, bound to this instance, so
			// each caller gets its own panel and not a shared one.
			get { return new ShowroomConfigurationPanel(this); }
		}

		#region Value conversions

		private static string FloatToText(float value)
		{
			// "R" is the round-trip format, so the text parses back to the identical float. The
			// invariant culture keeps the decimal separator a period on every machine.
			return value.ToString("R", CultureInfo.InvariantCulture);
		}

		private static string ColorToText(Color value)
		{
			// ToArgb packs alpha, red, green and blue into one int, so a color is stored as a
			// single number without its name.
			return value.ToArgb().ToString(CultureInfo.InvariantCulture);
		}

		private static string[] VectorToText(Vector3 value)
		{
			// The order X, Y, Z matches the indexes 0, 1 and 2 that GetVector reads.
			return new string[] { FloatToText(value.X), FloatToText(value.Y), FloatToText(value.Z) };
		}

		private bool GetBool(string key)
		{
			// bool.Parse accepts True or False in any letter case and throws FormatException on
			// other text. SetBool writes the same "True" and "False" that LoadDefaults takes from
			// bool.TrueString and bool.FalseString.
			return bool.Parse(Parameters.GetParameter(key));
		}

		private int GetInt(string key)
		{
			// Parsing uses the invariant culture, matching the way SetInt writes. Text that is not
			// digits throws FormatException, and a number outside the int range throws
			// OverflowException.
			return int.Parse(Parameters.GetParameter(key), CultureInfo.InvariantCulture);
		}

		private float GetFloat(string key)
		{
			return float.Parse(Parameters.GetParameter(key), CultureInfo.InvariantCulture);
		}

		private Color GetColor(string key)
		{
			// Color.FromArgb returns an unnamed color. The Black default therefore reads back with
			// the same ARGB value but is not == Color.Black, because Color equality also compares
			// the name and known-color state; compare ToArgb values instead.
			return Color.FromArgb(GetInt(key));
		}

		private Vector3 GetVector(string key)
		{
			// The list must hold at least three values, in the X, Y, Z order that VectorToText
			// writes. Fewer values throw IndexOutOfRangeException, a null list throws
			// NullReferenceException, and any extra values are ignored.
			string[] values = Parameters.GetParameterValues(key);
			return new Vector3(float.Parse(values[0], CultureInfo.InvariantCulture),
				float.Parse(values[1], CultureInfo.InvariantCulture), float.Parse(values[2], CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// A stored empty list is read back as no values at all.
		/// </summary>
		private string[] GetList(string key)
		{
			string[] values = Parameters.GetParameterValues(key);
			return values ?? new string[0];
		}

		private void SetBool(string key, bool value)
		{
			// bool.ToString gives "True" or "False", which GetBool parses back.
			Parameters.SetParameter(key, value.ToString());
		}

		private void SetInt(string key, int value)
		{
			Parameters.SetParameter(key, value.ToString(CultureInfo.InvariantCulture));
		}

		#endregion

		#region Showroom panel

		/// <summary>
		/// The XML file the albums are kept in.
		/// </summary>
		public string AlbumsDataFilePath
		{
			// The path is read and stored as given, with no check that the file or its folder
			// exists.
			get { return Parameters.GetParameter(albumsDataFilePathKey); }
			set { Parameters.SetParameter(albumsDataFilePathKey, value); }
		}

		public bool ShowFilesPanel
		{
			get { return GetBool(showFilesPanelKey); }
			set { SetBool(showFilesPanelKey, value); }
		}

		public int LocalFoldersItemHeight
		{
			get { return GetInt(localFoldersItemHeightKey); }
			set { SetInt(localFoldersItemHeightKey, value); }
		}

		public bool AutoStartSearch
		{
			get { return GetBool(autoStartSearchKey); }
			set { SetBool(autoStartSearchKey, value); }
		}

		#endregion

		#region Slideshow

		public EngineType SlideshowEngineType
		{
			// Enum settings go through GetEnumParameter and SetEnumParameter, typed by the generic
			// argument, not through the text helpers.
			get { return Parameters.GetEnumParameter<EngineType>(slideshowEngineTypeKey); }
			set { Parameters.SetEnumParameter<EngineType>(slideshowEngineTypeKey, value); }
		}

		public Color SlideshowBackgroundColor
		{
			get { return GetColor(slideshowBackgroundColorKey); }
			// The color is written as its ARGB integer, so a named color such as Color.Black comes
			// back from the getter without its name.
			set { Parameters.SetParameter(slideshowBackgroundColorKey, ColorToText(value)); }
		}

		public Color SlideshowTextColor
		{
			get { return GetColor(slideshowTextColorKey); }
			set { Parameters.SetParameter(slideshowTextColorKey, ColorToText(value)); }
		}

		public ThumbnailFitTypes SlideshowImageFitType
		{
			get { return Parameters.GetEnumParameter<ThumbnailFitTypes>(slideshowImageFitTypeKey); }
			set { Parameters.SetEnumParameter<ThumbnailFitTypes>(slideshowImageFitTypeKey, value); }
		}

		public bool SlideshowFullScreen
		{
			get { return GetBool(slideshowFullScreenKey); }
			set { SetBool(slideshowFullScreenKey, value); }
		}

		public int SlideshowWindowWidth
		{
			// The getter and setter share one key, and the value is stored as invariant-culture
			// digits.
			get { return GetInt(slideshowWindowWidthKey); }
			set { SetInt(slideshowWindowWidthKey, value); }
		}

		public int SlideshowWindowHeight
		{
			get { return GetInt(slideshowWindowHeightKey); }
			set { SetInt(slideshowWindowHeightKey, value); }
		}

		public bool SlideshowShowText
		{
			get { return GetBool(slideshowShowTextKey); }
			set { SetBool(slideshowShowTextKey, value); }
		}

		/// <summary>
		/// How long a slide shows, in milliseconds.
		/// </summary>
		public int SlideshowSlideTime
		{
			get { return GetInt(slideshowSlideTimeKey); }
			set { SetInt(slideshowSlideTimeKey, value); }
		}

		/// <summary>
		/// How long a transition lasts, in milliseconds.
		/// </summary>
		public int SlideshowSlideTransitionTime
		{
			get { return GetInt(slideshowSlideTransitionTimeKey); }
			set { SetInt(slideshowSlideTransitionTimeKey, value); }
		}

		public TransitionType SlideshowImageTransitionType
		{
			get { return Parameters.GetEnumParameter<TransitionType>(slideshowImageTransitionTypeKey); }
			set { Parameters.SetEnumParameter<TransitionType>(slideshowImageTransitionTypeKey, value); }
		}

		public TransitionType SlideshowTextTransitionType
		{
			get { return Parameters.GetEnumParameter<TransitionType>(slideshowTextTransitionTypeKey); }
			set { Parameters.SetEnumParameter<TransitionType>(slideshowTextTransitionTypeKey, value); }
		}

		#endregion

		#region Boards

		/// <summary>
		/// The boards' state lines (BoardCollection.SaveBoardsState).
		/// </summary>
		public string[] BoardsState
		{
			get { return GetList(boardsStateKey); }
			// The array is stored as given. The getter goes through GetList, so a missing value
			// list comes back as an empty array, never null.
			set { Parameters.SetParameter(boardsStateKey, value); }
		}

		/// <summary>
		/// The folders and albums shown as boards when the panel was left.
		/// </summary>
		public string[] LoadedBoards
		{
			get { return GetList(loadedBoardsKey); }
			// Like BoardsState, an empty or missing list reads back as an empty array, so callers
			// can loop over it without a null check.
			set { Parameters.SetParameter(loadedBoardsKey, value); }
		}

		public BoardCollection.FormationTypes BoardsFormationTypes
		{
			get { return Parameters.GetEnumParameter<BoardCollection.FormationTypes>(boardsFormationTypesKey); }
			set { Parameters.SetEnumParameter<BoardCollection.FormationTypes>(boardsFormationTypesKey, value); }
		}

		public bool ShowSkyBox
		{
			get { return GetBool(showSkyBoxKey); }
			set { SetBool(showSkyBoxKey, value); }
		}

		public int AnimationDuration
		{
			get { return GetInt(animationDurationKey); }
			set { SetInt(animationDurationKey, value); }
		}

		public MultisampleType ShowroomMultiSampling
		{
			// MultisampleType comes from SlimDX Direct3D9, and the default set in LoadDefaults is
			// None.
			get { return Parameters.GetEnumParameter<MultisampleType>(showroomMultiSamplingKey); }
			set { Parameters.SetEnumParameter<MultisampleType>(showroomMultiSamplingKey, value); }
		}

		public bool FitBoardsWidthToScreen
		{
			get { return GetBool(fitBoardsWidthToScreenKey); }
			set { SetBool(fitBoardsWidthToScreenKey, value); }
		}

		public float MaximalBoardRatio
		{
			get { return GetFloat(maximalBoardRatioKey); }
			// The setter writes in round-trip form, so a ratio such as 4f / 3f reads back bit for
			// bit.
			set { Parameters.SetParameter(maximalBoardRatioKey, FloatToText(value)); }
		}

		public bool CameraSwing
		{
			get { return GetBool(cameraSwingKey); }
			set { SetBool(cameraSwingKey, value); }
		}

		public Vector3 CylinderCameraPositionOffest
		{
			get { return GetVector(cylinderCameraPositionOffestKey); }
			// Each formation has its own offset key. A setter writes three axis strings that the
			// getter needs back in the same order.
			set { Parameters.SetParameter(cylinderCameraPositionOffestKey, VectorToText(value)); }
		}

		public Vector3 ColosseumCameraPositionOffest
		{
			get { return GetVector(colosseumCameraPositionOffestKey); }
			set { Parameters.SetParameter(colosseumCameraPositionOffestKey, VectorToText(value)); }
		}

		public Vector3 HorizontalWheelCameraPositionOffest
		{
			get { return GetVector(horizontalWheelCameraPositionOffestKey); }
			set { Parameters.SetParameter(horizontalWheelCameraPositionOffestKey, VectorToText(value)); }
		}

		public Vector3 VerticalWheelCameraPositionOffest
		{
			get { return GetVector(verticalWheelCameraPositionOffestKey); }
			set { Parameters.SetParameter(verticalWheelCameraPositionOffestKey, VectorToText(value)); }
		}

		public Vector3 DiscsCameraPositionOffest
		{
			get { return GetVector(discsCameraPositionOffestKey); }
			set { Parameters.SetParameter(discsCameraPositionOffestKey, VectorToText(value)); }
		}

		public Vector3 CarouselWheelCameraPositionOffest
		{
			get { return GetVector(carouselWheelCameraPositionOffestKey); }
			set { Parameters.SetParameter(carouselWheelCameraPositionOffestKey, VectorToText(value)); }
		}

		public int ThumbnailSizeTrackbarValue
		{
			// The default is 50, written as the literal string "50".
			get { return GetInt(thumbnailSizeTrackbarValueKey); }
			set { SetInt(thumbnailSizeTrackbarValueKey, value); }
		}

		public bool ShowImagePreview
		{
			get { return GetBool(showImagePreviewKey); }
			set { SetBool(showImagePreviewKey, value); }
		}

		public ShowroomBase.ImagePreviewSizes ImagePreviewSize
		{
			// Stored through the enum parameter calls. The default is ImagePreviewSizes.Normal.
			get { return Parameters.GetEnumParameter<ShowroomBase.ImagePreviewSizes>(imagePreviewSizeKey); }
			set { Parameters.SetEnumParameter<ShowroomBase.ImagePreviewSizes>(imagePreviewSizeKey, value); }
		}

		public bool BringBoardsToCamera
		{
			get { return GetBool(bringBoardsToCameraKey); }
			set { SetBool(bringBoardsToCameraKey, value); }
		}

		public bool ShowQuickEdit
		{
			get { return GetBool(showQuickEditKey); }
			set { SetBool(showQuickEditKey, value); }
		}

		public bool AnimateThumbnailsSizeChange
		{
			get { return GetBool(animateThumbnailsSizeChangeKey); }
			set { SetBool(animateThumbnailsSizeChangeKey, value); }
		}

		public bool CheckAvailableMemory
		{
			get { return GetBool(checkAvailableMemoryKey); }
			set { SetBool(checkAvailableMemoryKey, value); }
		}

		/// <summary>
		/// The video memory, in bytes, that loading boards leaves free.
		/// </summary>
		public int AvailableMemoryLimit
		{
			// Held as an int, so the limit can reach at most int.MaxValue bytes, just under 2 GiB.
			// The default is 16777216.
			get { return GetInt(availableMemoryLimitKey); }
			set { SetInt(availableMemoryLimitKey, value); }
		}

		public bool CheckBoardsCount
		{
			get { return GetBool(checkBoardsCountKey); }
			set { SetBool(checkBoardsCountKey, value); }
		}

		public int BoardsCountLimit
		{
			// The default of 20 is stored as text and parsed with the invariant culture on every
			// read.
			get { return GetInt(boardsCountLimitKey); }
			set { SetInt(boardsCountLimitKey, value); }
		}

		public bool AskTransferFiles
		{
			get { return GetBool(askTransferFilesKey); }
			set { SetBool(askTransferFilesKey, value); }
		}

		#endregion

		#region Tour

		public bool TourChangeThumbnailsSize
		{
			get { return GetBool(tourChangeThumbnailsSizeKey); }
			set { SetBool(tourChangeThumbnailsSizeKey, value); }
		}

		/// <summary>
		/// The thumbnails' size during a tour, as a part (0..1) of the size slider's range.
		/// </summary>
		public float TourThumbnailsSize
		{
			get { return GetFloat(tourThumbnailsSizeKey); }
			// Written with FloatToText, so a value such as 0.5 reads back exactly. The getter does
			// not check that the value stays within 0..1.
			set { Parameters.SetParameter(tourThumbnailsSizeKey, FloatToText(value)); }
		}

		public int TourThumbnailsInterval
		{
			// The defaults are 3000 for this interval and 10000 for TourBoardInterval, both stored
			// as literal digit strings.
			get { return GetInt(tourThumbnailsIntervalKey); }
			set { SetInt(tourThumbnailsIntervalKey, value); }
		}

		public int TourBoardInterval
		{
			get { return GetInt(tourBoardIntervalKey); }
			set { SetInt(tourBoardIntervalKey, value); }
		}

		#endregion

		#region Image viewer

		public FormWindowState ViewWindowState
		{
			// FormWindowState is stored through the enum parameter calls. The default is Normal.
			get { return Parameters.GetEnumParameter<FormWindowState>(viewWindowStateKey); }
			set { Parameters.SetEnumParameter<FormWindowState>(viewWindowStateKey, value); }
		}

		public int ViewWindowWidth
		{
			// Read together with ViewWindowHeight when the viewer sizes its window. The defaults
			// give an 800 by 600 window.
			get { return GetInt(viewWindowWidthKey); }
			set { SetInt(viewWindowWidthKey, value); }
		}

		public int ViewWindowHeight
		{
			get { return GetInt(viewWindowHeightKey); }
			set { SetInt(viewWindowHeightKey, value); }
		}

		public bool ViewShowImageTracker
		{
			get { return GetBool(viewShowImageTrackerKey); }
			// Both this flag and ViewShowActualSize are written as "True" or "False" and parsed
			// with bool.Parse.
			set { SetBool(viewShowImageTrackerKey, value); }
		}

		public bool ViewShowActualSize
		{
			get { return GetBool(viewShowActualSizeKey); }
			set { SetBool(viewShowActualSizeKey, value); }
		}

		public bool ViewDisplayNextPrevious
		{
			// The default is true, set from bool.TrueString in LoadDefaults.
			get { return GetBool(viewDisplayNextPreviousKey); }
			set { SetBool(viewDisplayNextPreviousKey, value); }
		}

		#endregion
	}
}
