/*
 * Enums for reading and editing Exif tags. They give the value types and tag ids as the numbers
 * found in PropertyItem.Type and PropertyItem.Id, plus how a tag's value is edited and which text
 * encoding a string tag uses. They carry no behaviour; they are compared with, or cast from, the
 * raw numbers of a property item.
 */
namespace Dranefen.ImageIO.Exif
{
	/// <summary>
	/// Exif property types (the PropertyItem.Type values).
	/// </summary>
	public enum EXIFPropertyTypes
	{
		/// <summary>
		/// The numbers are the field type codes of the TIFF/Exif standard, so a PropertyItem.Type
		/// can be cast straight to this enum. Types 5 and 10 hold each value as two 32-bit
		/// integers, numerator then denominator.
		/// </summary>
		ExifTypeUnsignedByte = 1,
		ExifTypeString = 2,
		ExifTypeUnsignedChar = 3,
		ExifTypeUnsignedInt = 4,
		ExifTypeUnsignedRational = 5,
		ExifTypeSignedByte = 6,
		ExifTypeUndefined = 7,
		ExifTypeSignedChar = 8,
		ExifTypeSignedInt = 9,
		ExifTypeSignedRational = 10,
		ExifTypeFloat = 11,
		ExifTypeDouble = 12
	}

	/// <summary>
	/// How the value of a tag is edited.
	/// </summary>
	public enum ExifEditModes
	{
		NotDefined = 0,
		String,
		Rational,
		Number,
		NoValue
	}

	/// <summary>
	/// Text encoding of a string tag.
	/// </summary>
	public enum EncodingType
	{
		ASCII,
		UTF8,
		Unicode,
		Default
	}

	/// <summary>
	/// Exif tag ids (PropertyItem.Id values).
	/// </summary>
	public enum EXIFIDCodes
	{
		ImageWidth = 0x0100,
		ImageLength = 0x0101,
		BitsPerSample = 0x0102,
		Compression = 0x0103,
		PhotometricInterpretation = 0x0106,
		ImageDescription = 0x010E,
		Make = 0x010F,
		Model = 0x0110,
		Orientation = 0x0112,
		SamplesPerPixel = 0x0115,
		XResolution = 0x011A,
		YResolution = 0x011B,
		ResolutionUnit = 0x0128,
		Software = 0x0131,
		DateTime = 0x0132,
		Artist = 0x013B,
		YCbCrPositioning = 0x0213,
		Copyright = 0x8298,
		ExposureTime = 0x829A,
		FNumber = 0x829D,
		ExposureProgram = 0x8822,
		ISOSpeedRatings = 0x8827,
		ExifVersion = 0x9000,
		DateTimeOriginal = 0x9003,
		DateTimeDigitized = 0x9004,
		ComponentsConfiguration = 0x9101,
		ShutterSpeedValue = 0x9201,
		ApertureValue = 0x9202,
		BrightnessValue = 0x9203,
		ExposureBiasValue = 0x9204,
		MaxApertureValue = 0x9205,
		SubjectDistance = 0x9206,
		MeteringMode = 0x9207,
		LightSource = 0x9208,
		Flash = 0x9209,
		FocalLength = 0x920A,
		MakerNote = 0x927C,
		UserComment = 0x9286,
		FlashpixVersion = 0xA000,
		ColorSpace = 0xA001,
		PixelXDimension = 0xA002,
		PixelYDimension = 0xA003,
		ExposureMode = 0xA402,
		WhiteBalance = 0xA403,
		DigitalZoomRatio = 0xA404,
		FocalLengthIn35mmFilm = 0xA405,
		SceneCaptureType = 0xA406
	}
}
