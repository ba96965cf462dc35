using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZalbeTia;

namespace Dranefen.Tests
{
	public class TreesTests : IDisposable
	{
		private readonly string root = Path.Combine(Path.GetTempPath(), "trees-" + Guid.NewGuid().ToString("N"));

		// root/a (2 images, sub a1 with 1 image), root/b (no images, sub b1 with 1 image), root/c (only a text file)
		public TreesTests()
		{
			foreach (string dir in new[] { "a/a1", "b/b1", "c" })
				Directory.CreateDirectory(Path.Combine(root, dir));
			foreach (string file in new[] { "a/one.png", "a/two.png", "a/a1/three.png", "b/b1/four.png" })
				using (var bitmap = new Bitmap(40, 30))
					bitmap.Save(Path.Combine(root, file), ImageFormat.Png);
			File.WriteAllText(Path.Combine(root, "c/notes.txt"), "text");
		}

		public void Dispose()
		{
			try { Directory.Delete(root, true); } catch (IOException) { }
		}

		private static void WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 500 && !condition(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			Assert.True(condition());
		}

		private static FolderTreeNode Child(GraphicTreeNode parent, string name)
		{
			return parent.Nodes.Cast<FolderTreeNode>().SingleOrDefault(n => n.Text == name);
		}

		[Fact]
		public void FolderTreeListsFoldersWithImagesExpandsAndReloadsFromItsCache()
		{
			string cache = Path.Combine(root, "cache");
			string[] patterns = { "*.png" };
			using (var view = new FolderTreeView { CacheFolder = cache, Size = new Size(300, 400) })
			{
				view.AddRoot(root, patterns, 1, false);
				FolderTreeNode top = (FolderTreeNode)view.Nodes[0];
				WaitFor(() => top.LogicalNode.LoadingState == NodeLoadingState.Full);

				// c has no image; b has none itself, so its sub-folder b1 moves up to the root
				Assert.Equal(new[] { "a", "b1" }, top.Nodes.Cast<FolderTreeNode>().Select(n => n.Text).ToArray());
				FolderTreeNode a = Child(top, "a");
				Assert.Empty(a.Nodes);

				top.Expand();
				WaitFor(() => a.LogicalNode.LoadingState == NodeLoadingState.Full && a.Nodes.Count == 1);
				Assert.Equal("a1", a.Nodes[0].Text);
				Assert.Equal(2, a.GetFilesList(false).Count);
				Assert.Equal(3, a.GetFilesList(true).Count);
				Assert.Equal(2, top.GetVisibleNodeCount(true));
				view.FlushCacheChanges();
			}
			Assert.NotEmpty(Directory.GetFiles(cache));

			// A new view on the same cache finds the root expanded, as it was left
			using (var view = new FolderTreeView { CacheFolder = cache })
			{
				view.AddRoot(root, patterns, 1, false);
				FolderTreeNode top = (FolderTreeNode)view.Nodes[0];
				WaitFor(() => top.LogicalNode.LoadingState == NodeLoadingState.Full && top.IsExpanded);
				Assert.True(((ExtendedFolderData)top.LogicalNode.FolderData).IsExpanded);
				Assert.False(top.LogicalNode.FolderData.Modified);
			}
		}

		[Fact]
		public void ExtendedFolderDataReadsBackWhatItWrites()
		{
			var data = new ExtendedFolderData(Path.Combine(root, "a"), new[] { "*.png" });
			data.IsExpanded = true;
			data.SmallImage = new Bitmap(8, 8);
			data.LargeImage = new Bitmap(16, 16);

			var writing = new StringWriter();
			using (var writer = System.Xml.XmlWriter.Create(writing))
			{
				writer.WriteStartElement("Folder");
				data.WriteXml(writer);
				writer.WriteEndElement();
			}
			var read = new ExtendedFolderData();
			using (var reader = System.Xml.XmlReader.Create(new StringReader(writing.ToString())))
			{
				reader.ReadStartElement("Folder");
				read.ReadXml(reader);
				reader.ReadEndElement();
			}

			Assert.Equal(data.Path, read.Path);
			Assert.Equal(data.Files, read.Files);
			Assert.Equal(data.SubFolders, read.SubFolders);
			Assert.Equal(data.LastSavedWriteTime, read.LastSavedWriteTime);
			Assert.True(read.IsExpanded);
			Assert.Equal(new Size(8, 8), read.SmallImage.Size);
			Assert.Null(read.MediumImage);
			Assert.Equal(new Size(16, 16), read.LargeImage.Size);
		}
	}
}
