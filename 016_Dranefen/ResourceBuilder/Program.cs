using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Writes the showroom's resources file. Each line of the list is "key file": the key in the
/// encoded form Resources.Designer.cs uses, the file relative to the list. Images (.png, .jpg) go in
/// as bitmaps, anything else as bytes; in text files (.x) every {{key}} is replaced by the key's name,
/// so a mesh can name its textures by the same keys.
/// </summary>
internal static class Program
{
	private static int Main(string[] args)
	{
		if (args.Length != 2)
		{
			Console.Error.WriteLine("usage: ShowroomResourceBuilder LIST OUTPUT");
			return 2;
		}

		string folder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
		using (ResourceWriter writer = new ResourceWriter(args[1]))
		{
			foreach (string line in File.ReadAllLines(args[0]))
			{
				string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length != 2 || parts[0].StartsWith("#"))
					continue;

				string name = Utilities.FromBase64Unicode(parts[0]);
				string file = Path.Combine(folder, parts[1]);
				string extension = Path.GetExtension(file).ToLowerInvariant();
				if (extension == ".png" || extension == ".jpg")
				{
					writer.AddResource(name, new Bitmap(new MemoryStream(File.ReadAllBytes(file))));
				}
				else if (extension == ".x")
				{
					string text = Regex.Replace(File.ReadAllText(file), @"\{\{([A-Za-z0-9+/=]+)\}\}", m => Utilities.FromBase64Unicode(m.Groups[1].Value));
					writer.AddResource(name, Encoding.ASCII.GetBytes(text));
				}
				else
				{
					writer.AddResource(name, File.ReadAllBytes(file));
				}
			}
		}
		return 0;
	}
}
