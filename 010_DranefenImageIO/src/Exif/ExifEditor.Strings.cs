namespace Dranefen.ImageIO.Exif
{
	public sealed partial class ExifEditor
	{
		/// <summary>
		/// Title format of a tag the catalogue doesn't hold: {0} is the tag id in hex.
		/// </summary>
		internal static readonly string StrPropertyWithId = ExifEditor.DecodeBase64("VABhAGcAIAAwAHgAewAwAH0A");

		/// <summary>
		/// The helper the encoded strings of the class go through: the assembly's copy of the
		/// decoder of the other parts (TextUtils.cs, linked from 013).
		/// </summary>
		internal static string DecodeBase64(string value)
		{
			return TextUtils.DecodeBase64(value);
		}
	}
}
