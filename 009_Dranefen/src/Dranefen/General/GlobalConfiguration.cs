using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using ZalbeTia;

namespace Dranefen.General
{
	/// <summary>
	/// The settings shared by the whole program (MainApplication.Configuration).
	/// </summary>
	public sealed class GlobalConfiguration : Configuration
	{
		/// <summary>
		/// The image file extensions the program reads (those GDI+ decodes).
		/// </summary>
		private static readonly string[] imageFilesExtensions = new string[] { "jpg", "jpeg", "jpe", "png", "bmp", "gif", "tif", "tiff" };

		private readonly string useSameFolderForTempFilesKey = "UseSameFolderForTempFiles";
		private readonly string skinBaseColorKey = "SkinBaseColor";
		private readonly string totalThreadsKey = "TotalThreads";
		private readonly string picturesFoldersKey = StringHelpers.DecodeBase64Unicode("UABpAGMAdAB1AHIAZQBzAEYAbwBsAGQAZQByAHMA");
		private readonly string showFoldersWithImagesOnlyKey = "ShowFoldersWithImagesOnly";
		private readonly string printUnitsKey = "PrintUnits";

		public GlobalConfiguration() : base("")
		{
		}

		public override void LoadDefaults()
		{
			base.LoadDefaults();
			Parameters.SetDefaultParameter(useSameFolderForTempFilesKey, bool.FalseString);
			Parameters.SetDefaultParameter(skinBaseColorKey, string.Empty);
			Parameters.SetDefaultParameter(totalThreadsKey, Environment.ProcessorCount.ToString());
			Parameters.SetDefaultParameter(picturesFoldersKey, new string[] { Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) });
			Parameters.SetDefaultParameter(showFoldersWithImagesOnlyKey, bool.TrueString);
			Parameters.SetDefaultEnumParameter(printUnitsKey, Units.cm);
		}

		/// <summary>
		/// Whether temporary files are made beside their source file rather than in the temp folder.
		/// </summary>
		public bool UseSameFolderForTempFiles
		{
			get { return bool.Parse(Parameters.GetParameter(useSameFolderForTempFilesKey)); }
			set { Parameters.SetParameter(useSameFolderForTempFilesKey, value.ToString()); }
		}

		/// <summary>
		/// The units the print preview measures margins in.
		/// </summary>
		public Units PrintUnits
		{
			get { return Parameters.GetEnumParameter<Units>(printUnitsKey); }
			set { Parameters.SetEnumParameter(printUnitsKey, value); }
		}

		/// <summary>
		/// The colour the skins are tinted with; Color.Empty keeps the skins' own colours.
		/// </summary>
		public Color SkinBaseColor
		{
			get
			{
				string text = Parameters.GetParameter(skinBaseColorKey);
				return string.IsNullOrEmpty(text) ? Color.Empty : Color.FromArgb(int.Parse(text));
			}
			set { Parameters.SetParameter(skinBaseColorKey, value.IsEmpty ? string.Empty : value.ToArgb().ToString()); }
		}

		/// <summary>
		/// How many threads a batch job may run at once.
		/// </summary>
		public int TotalThreads
		{
			get { return int.Parse(Parameters.GetParameter(totalThreadsKey)); }
			set { Parameters.SetParameter(totalThreadsKey, value.ToString()); }
		}

		/// <summary>
		/// The root folders the pictures are browsed from.
		/// </summary>
		public List<string> PicturesFolders
		{
			get
			{
				string[] folders = Parameters.GetParameterValues(picturesFoldersKey);
				return new List<string>(folders ?? Parameters.GetDefaultParameterValues(picturesFoldersKey));
			}
			set { Parameters.SetParameter(picturesFoldersKey, value.ToArray()); }
		}

		public bool ShowFoldersWithImagesOnly
		{
			get { return bool.Parse(Parameters.GetParameter(showFoldersWithImagesOnlyKey)); }
			set { Parameters.SetParameter(showFoldersWithImagesOnlyKey, value.ToString()); }
		}

		/// <summary>
		/// The folder where the folder trees keep their cached listings.
		/// </summary>
		public string FoldersCache
		{
			get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Dranefen"), "FoldersCache"); }
		}

		/// <summary>
		/// The supported extensions, each between the prefix and the suffix (e.g. "*." and "" give file patterns).
		/// </summary>
		public string[] GetSupportedImageFilesExtensions(string prefix, string suffix)
		{
			string[] result = new string[imageFilesExtensions.Length];
			for (int i = 0; i < result.Length; i++)
				result[i] = prefix + imageFilesExtensions[i] + suffix;
			return result;
		}

		/// <summary>
		/// The supported extensions as file patterns.
		/// </summary>
		public string[] GetSupportedImageFilesExtensions()
		{
			return GetSupportedImageFilesExtensions(StringHelpers.DecodeBase64Unicode("KgAuAA=="), string.Empty);
		}

		/// <summary>
		/// An OpenFileDialog filter for the supported images.
		/// </summary>
		public string SupportedFormatsFilter
		{
			get
			{
				string patterns = string.Join(";", GetSupportedImageFilesExtensions());
				return string.Format("Images ({0})|{0}|All files (*.*)|*.*", patterns);
			}
		}
	}
}
