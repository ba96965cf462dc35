/// <summary>
/// Short name under which FlickrConnector reads its encoded literals; forwards to StringDecoder.
/// </summary>
internal static class b
{
	internal static string l(string value)
	{
		return StringDecoder.DecodeBase64Unicode(value);
	}
}
