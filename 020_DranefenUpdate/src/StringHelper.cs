// The encoded-string helper that this assembly's files call. It forwards to the project's own
// decoder (TextHelpers, linked from 003_Skin/src/TextHelpers.cs by the project file).
internal static class StringHelper
{
	internal static string DecodeBase64Unicode(string value) {
		return TextHelpers.DecodeBase64Unicode(value);
	}
}
