namespace Dranefen.FlickrServices
{
	/// <summary>
	/// Reads the hidden request names held by the holder classes below through the part's decoder.
	/// </summary>
	internal static class NLogzp4DP43
	{
		internal static string Id5iOoUcLP(string value)
		{
			return StringDecoder.DecodeBase64Unicode(value);
		}
	}

	// Holders of the request keys and method names FlickrConnector.cs passes through NLogzp4DP43;
	// each holds its name encoded like the literals around it.
	internal static class method8DB { internal const string sPa1SoEDpN = "bQBlAHQAaABvAGQA"; }
	internal static class methodAEF { internal const string sPa1SoEDpN = "bQBlAHQAaABvAGQA"; }
	internal static class method508 { internal const string sPa1SoEDpN = "bQBlAHQAaABvAGQA"; }
	internal static class methodF5C { internal const string sPa1SoEDpN = "bQBlAHQAaABvAGQA"; }
	internal static class method42D { internal const string sPa1SoEDpN = "bQBlAHQAaABvAGQA"; }
	internal static class method415 { internal const string sPa1SoEDpN = "bQBlAHQAaABvAGQA"; }
	internal static class string266 { internal const string sPa1SoEDpN = "cABoAG8AdABvAF8AaQBkAA=="; }
	internal static class stringD41 { internal const string sPa1SoEDpN = "cABoAG8AdABvAF8AaQBkAA=="; }
	internal static class string4DD { internal const string sPa1SoEDpN = "cABoAG8AdABvAF8AaQBkAA=="; }
	internal static class classBA { internal const string sPa1SoEDpN = "cABoAG8AdABvAF8AaQBkAA=="; }
	internal static class string45A { internal const string sPa1SoEDpN = "cwBlAGMAcgBlAHQA"; }
	internal static class string2DD { internal const string sPa1SoEDpN = "cABlAHIAXwBwAGEAZwBlAA=="; }
	internal static class string321 { internal const string sPa1SoEDpN = "cABhAGcAZQA="; }
	internal static class string5F3 { internal const string sPa1SoEDpN = "ZQB4AHQAcgBhAHMA"; }
	internal static class string3E7 { internal const string sPa1SoEDpN = "bQBpAG4AXwB1AHAAbABvAGEAZABfAGQAYQB0AGUA"; }
	internal static class string501 { internal const string sPa1SoEDpN = "bQBpAG4AXwB0AGEAawBlAG4AXwBkAGEAdABlAA=="; }
	internal static class method6BB { internal const string sPa1SoEDpN = "bQBhAHgAXwB0AGEAawBlAG4AXwBkAGEAdABlAA=="; }
	internal static class string35D { internal const string sPa1SoEDpN = "cAByAGkAdgBhAGMAeQBfAGYAaQBsAHQAZQByAA=="; }
	internal static class method47F { internal const string sPa1SoEDpN = "ZgBsAGkAYwBrAHIALgBwAGgAbwB0AG8AcwAuAGcAZQB0AFUAbgB0AGEAZwBnAGUAZAA="; }
	internal static class methodFAB { internal const string sPa1SoEDpN = "ZgBsAGkAYwBrAHIALgBwAGgAbwB0AG8AcwAuAGcAZQB0AE4AbwB0AEkAbgBTAGUAdAA="; }
	internal static class method46D { internal const string sPa1SoEDpN = "ZgBsAGkAYwBrAHIALgBwAGgAbwB0AG8AcwAuAGcAZQB0AFIAZQBjAGUAbgB0AA=="; }
}
