using System;
using System.IO;
using System.Xml.Serialization;
using Dranefen.Update;
using Xunit;

namespace Dranefen.Tests
{
	public class StartTests
	{
		[Fact]
		public void VersionFileRestoresItsBackedUpContent()
		{
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				var file = new VersionFile(folder, "", "a.txt", 3, "", new SerializableVersion(new Version(1, 2)), DateTime.Now);
				File.WriteAllText(file.FullName, "old");
				IRestorable restorable = file;
				restorable.Backup(VersionObjectState.Updated);
				File.WriteAllText(file.FullName, "new");
				restorable.Restore(VersionObjectState.Updated);
				Assert.Equal("old", File.ReadAllText(file.FullName));


				IRestorable added = new VersionFile(folder, "", "b.txt", 3, "", SerializableVersion.Empty, DateTime.Now);
				added.Backup(VersionObjectState.Added);
				File.WriteAllText(Path.Combine(folder, "b.txt"), "new");
				added.Restore(VersionObjectState.Added);
				Assert.False(File.Exists(Path.Combine(folder, "b.txt")));
			}
			finally { Directory.Delete(folder, true); }
		}

		[Fact]
		public void VersionContentRoundTripsThroughXml()
		{
			var content = new VersionContent();
			content.Files = new[] { new VersionFile("dir", "url", "a.dll", 10, "hash", new SerializableVersion(new Version(2, 0, 1, 5)), DateTime.MinValue) };
			var serializer = new XmlSerializer(typeof(VersionContent));
			var writer = new StringWriter();
			serializer.Serialize(writer, content);
			var read = (VersionContent)serializer.Deserialize(new StringReader(writer.ToString()));
			Assert.Equal(new Version(2, 0, 1, 5), read.Files[0].Version.Version);
			Assert.Equal("hash", read.Files[0].MD5Hash);
		}
	}
}
