/// <summary>
/// Name under which FlickrConnector reads its encoded literals; forwards to StringDecoder.
/// </summary>
internal static class EncodedLiterals
{
	internal static string Decode(string value)
	{
		return StringDecoder.DecodeBase64Unicode(value);
	}
}
