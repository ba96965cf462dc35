namespace Dranefen.FlickrServices
{
	/// <summary>
	/// Reads the hidden request names held by the holder classes below through the part's decoder.
	/// </summary>
	internal static class RequestNames
	{
		internal static string Decode(string value)
		{
			return StringDecoder.DecodeBase64Unicode(value);
		}
	}

	// Holders of the request keys and method names FlickrConnector.cs passes through RequestNames;
	// each holds its name encoded like the literals around it.
	internal static class MethodKey { internal const string Encoded = "bQBlAHQAaABvAGQA"; }
	internal static class PhotoIdKey { internal const string Encoded = "cABoAG8AdABvAF8AaQBkAA=="; }
	internal static class SecretKey { internal const string Encoded = "cwBlAGMAcgBlAHQA"; }
	internal static class PerPageKey { internal const string Encoded = "cABlAHIAXwBwAGEAZwBlAA=="; }
	internal static class PageKey { internal const string Encoded = "cABhAGcAZQA="; }
	internal static class ExtrasKey { internal const string Encoded = "ZQB4AHQAcgBhAHMA"; }
	internal static class MinUploadDateKey { internal const string Encoded = "bQBpAG4AXwB1AHAAbABvAGEAZABfAGQAYQB0AGUA"; }
	internal static class MinTakenDateKey { internal const string Encoded = "bQBpAG4AXwB0AGEAawBlAG4AXwBkAGEAdABlAA=="; }
	internal static class MaxTakenDateKey { internal const string Encoded = "bQBhAHgAXwB0AGEAawBlAG4AXwBkAGEAdABlAA=="; }
	internal static class PrivacyFilterKey { internal const string Encoded = "cAByAGkAdgBhAGMAeQBfAGYAaQBsAHQAZQByAA=="; }
	internal static class GetUntaggedMethod { internal const string Encoded = "ZgBsAGkAYwBrAHIALgBwAGgAbwB0AG8AcwAuAGcAZQB0AFUAbgB0AGEAZwBnAGUAZAA="; }
	internal static class GetNotInSetMethod { internal const string Encoded = "ZgBsAGkAYwBrAHIALgBwAGgAbwB0AG8AcwAuAGcAZQB0AE4AbwB0AEkAbgBTAGUAdAA="; }
	internal static class GetRecentMethod { internal const string Encoded = "ZgBsAGkAYwBrAHIALgBwAGgAbwB0AG8AcwAuAGcAZQB0AFIAZQBjAGUAbgB0AA=="; }
}
