/*
 * Replaces three placeholder tokens in a path string with real folders. The tokens are the startup
 * path taken from ApplicationLocations, the local application data folder, and the runtime
 * directory of the running framework. The token constants are decoded once, when the class is
 * first used.
 */
using System;
using System.Runtime.InteropServices;
using Dranefen.Update;

namespace PathExpansion
{
	internal static class PathTokenExpander
	{
		public static readonly string StartupPathToken = StringHelper.DecodeBase64Unicode("JQBBAFAAUABMAEkAQwBBAFQASQBPAE4AXwBGAE8ATABEAEUAUgAlAA==");
		public static readonly string LocalAppDataToken = StringHelper.DecodeBase64Unicode("JQBDAE8ATgBGAEkARwBVAFIAQQBUAEkATwBOAF8ARgBPAEwARABFAFIAJQA=");
		public static readonly string RuntimeDirToken = StringHelper.DecodeBase64Unicode("JQBOAEUAVABGAFIAQQBNAEUAVwBPAFIASwBfAEYATwBMAEQARQBSACUA");

		/// <summary>
		/// Replacements run in this fixed order, and each replaces every occurrence in the whole
		/// string. The result is written back through the ref parameter. A token that does not
		/// appear in the path leaves it unchanged.
		/// </summary>
		public static void ExpandPathTokens(ApplicationLocations locations, ref string path) {
			path = path.Replace(StartupPathToken, locations.StartupPath);
			path = path.Replace(LocalAppDataToken, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
			path = path.Replace(RuntimeDirToken, RuntimeEnvironment.GetRuntimeDirectory());
		}
	}
}
