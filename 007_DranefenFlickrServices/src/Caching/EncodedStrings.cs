namespace Dranefen.FlickrServices
{
	/// <summary>
	/// Name under which the caching code reads its encoded literals; forwards to StringDecoder.
	/// </summary>
	internal static class EncodedStrings
	{
		internal static string Decode(string value)
		{
			return StringDecoder.DecodeBase64Unicode(value);
		}
	}
}
