/*
 * Tests for the ZalbeTia tree and image controls: a folder tree that loads in the background and
 * caches its data, that data's XML form, a path chooser with check boxes, an image flow panel, an
 * image-folder tree, a zoomable picture box and a list view with attached editors. Each test
 * instance builds its own folder tree under the temp folder in the constructor and deletes it in
 * Dispose. Background loading is awaited by pumping messages in WaitFor. Two tests click and type
 * through the X server with xdotool and wait for the selection to change; because real input goes
 * to whatever window is on top, the class runs in a collection that is never run in parallel.
 */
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
	// The tests click through the X server, so no other test may show windows meanwhile.
	[CollectionDefinition("X server input", DisableParallelization = true)]
	public class XServerInput
	{
	}

	/// <summary>
	/// Joining this collection keeps these tests from running beside others that show windows.
	/// </summary>
	[Collection("X server input")]
	public class TreesTests : IDisposable
	{
		/// <summary>
		/// A new GUID per instance gives every test its own tree, since xUnit creates one instance
		/// per test.
		/// </summary>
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
			// An IOException during cleanup is ignored, so a folder still held open does not fail
			// the test.
			try { Directory.Delete(root, true); } catch (IOException) { }
		}

		/// <summary>
		/// Up to 500 rounds of 10 ms (about five seconds), pumping messages so background results
		/// reach the controls; the last check asserts, so a timeout fails the test.
		/// </summary>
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
			// Returns null when no child has that text; a child that is not a FolderTreeNode makes
			// the cast throw.
			return parent.Nodes.Cast<FolderTreeNode>().SingleOrDefault(n => n.Text == name);
		}

		[Fact]
		public void FolderTreeListsFoldersWithImagesExpandsAndReloadsFromItsCache()
		{
			string cache = Path.Combine(root, "cache");
			string[] patterns = { "*.png" };
			using (var form = new Form { ClientSize = new Size(300, 400) })
			using (var view = new FolderTreeView { CacheFolder = cache, Dock = DockStyle.Fill })
			{
				form.Controls.Add(view);
				form.Show();
				view.AddRoot(root, patterns, 1, false);
				FolderTreeNode top = (FolderTreeNode)view.Nodes[0];
				// Loading is asynchronous, so the test waits for the root's state to become Full
				// before reading its children.
				WaitFor(() => top.LogicalNode.LoadingState == NodeLoadingState.Full);

				// c has no image; b has none itself, so its sub-folder b1 moves up to the root
				Assert.Equal(new[] { "a", "b1" }, top.Nodes.Cast<FolderTreeNode>().Select(n => n.Text).ToArray());
				FolderTreeNode a = Child(top, "a");
				// Before the root is expanded, a's own sub-folders have not been loaded.
				Assert.Empty(a.Nodes);

				top.Expand();
				// Expanding the root starts the loading of its children, so a's sub-folder a1
				// appears only after this wait.
				WaitFor(() => a.LogicalNode.LoadingState == NodeLoadingState.Full && a.Nodes.Count == 1);
				Assert.Equal("a1", a.Nodes[0].Text);
				Assert.Equal(2, a.GetFilesList(false).Count);
				// Without sub-folders a counts its own two images; with them, a1's image makes
				// three.
				Assert.Equal(3, a.GetFilesList(true).Count);
				Assert.Equal(2, top.GetVisibleNodeCount(true));

				// shown, a folder with images gets a preview of them (kept with its cached data)
				view.Refresh();
				// Painting the view leads to the preview image, which is awaited and then expected
				// to be the node's image.
				WaitFor(() => ((ExtendedFolderData)a.LogicalNode.FolderData).MediumImage != null);
				Assert.Same(((ExtendedFolderData)a.LogicalNode.FolderData).MediumImage, a.Image);
				// Flushing writes the cache to disk before the view is disposed; the check below
				// expects cache files to exist.
				view.FlushCacheChanges();
			}
			Assert.NotEmpty(Directory.GetFiles(cache));

			// A new view on the same cache finds the root expanded, as it was left
			using (var view = new FolderTreeView { CacheFolder = cache })
			{
				// This view is never shown, yet it is expected to load from the cache, keep the
				// expanded state and not mark the data as modified.
				view.AddRoot(root, patterns, 1, false);
				FolderTreeNode top = (FolderTreeNode)view.Nodes[0];
				WaitFor(() => top.LogicalNode.LoadingState == NodeLoadingState.Full && top.IsExpanded);
				Assert.True(((ExtendedFolderData)top.LogicalNode.FolderData).IsExpanded);
				Assert.False(top.LogicalNode.FolderData.Modified);
				FolderTreeNode a = Child(top, "a");
				WaitFor(() => a.LogicalNode.LoadingState == NodeLoadingState.Full);
				Assert.Equal(new Size(64, 64), ((ExtendedFolderData)a.LogicalNode.FolderData).MediumImage.Size);
			}
		}

		[Fact]
		public void ExtendedFolderDataReadsBackWhatItWrites()
		{
			// Only Small and Large images are set, so MediumImage must read back as null.
			var data = new ExtendedFolderData(Path.Combine(root, "a"), new[] { "*.png" });
			data.IsExpanded = true;
			data.SmallImage = new Bitmap(8, 8);
			data.LargeImage = new Bitmap(16, 16);

			var writing = new StringWriter();
			using (var writer = System.Xml.XmlWriter.Create(writing))
			{
				// WriteXml writes only the inner content, so the test supplies the enclosing
				// Folder element and ReadXml is called between matching start and end reads.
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

		/// <summary>
		/// Recursive search by full path; it descends only into nodes whose path is a prefix of the
		/// target.
		/// </summary>
		private static DirectoryNode Find(TreeNodeCollection nodes, string path)
		{
			foreach (TreeNode node in nodes)
			{
				var folder = node as DirectoryNode;
				if (folder == null)
					continue;
				if (folder.Info.FullName == path)
					return folder;
				// The separator is appended so a folder named "trees-x" does not count as the
				// parent of "trees-xy".
				string prefix = folder.Info.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
				if (path.StartsWith(prefix) && Find(folder.Nodes, path) != null)
					return Find(folder.Nodes, path);
			}
			return null;
		}

		[Fact]
		public void PathChooserChecksSelectedFoldersAndKeepsOnlyTheTopmostPath()
		{
			using (var chooser = new PathChooser())
			{
				// the chooser opens a stored path from the file system's root down
				chooser.SelectedPaths = new System.Collections.Generic.List<string> { Path.Combine(root, "b") };
				// SelectedPaths is set before the starting folders, and the chooser is expected to
				// expand from the drive root down to the stored path, so the nodes searched below
				// exist.
				chooser.InitalDirectories = new[] { Path.GetPathRoot(root) };
				DirectoryNode top = Find(chooser.Nodes, root), a = Find(chooser.Nodes, Path.Combine(root, "a")), b = Find(chooser.Nodes, Path.Combine(root, "b"));

				Assert.True(top.IsExpanded);
				Assert.True(b.Checked);
				Assert.False(a.Checked);

				// checking a folder selects it alone; its checked sub-folder cannot be unchecked
				top.Checked = true;
				// Checking the root replaces the selection with its path alone; sub-folders then
				// show as checked and refuse to be unchecked.
				Assert.Equal(new[] { top.Info.FullName }, chooser.SelectedPaths.ToArray());
				Assert.True(a.Checked);
				b.Checked = false;
				Assert.True(b.Checked);

				top.Checked = false;
				// Unchecking the root empties the selection and releases b's check.
				Assert.Empty(chooser.SelectedPaths);
				Assert.False(b.Checked);
			}
		}

		// A real click through the X server (xdotool), with a modifier key held if given; the click
		// waits for the watched state (the selection) to change, as a loaded machine delivers late.
		private static void Click(Control control, Point point, string modifier, Func<string> watched)
		{
			// xdotool works in screen coordinates, so the control point is converted first.
			Point screen = control.PointToScreen(point);
			Xdotool(string.Format("mousemove {0} {1}", screen.X, screen.Y));
			if (modifier != null)
				Xdotool("keydown " + modifier);
			// Only the click waits on the watched state; moving and the modifier keys just pump
			// briefly.
			Xdotool("click 1", watched);
			if (modifier != null)
				Xdotool("keyup " + modifier);
		}

		private static void Xdotool(string arguments, Func<string> watched = null)
		{
			string before = watched == null ? null : watched();
			using (var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", arguments) { UseShellExecute = false }))
				process.WaitForExit();
			// Always at least 20 rounds (about 200 ms); with a watched function the loop goes on
			// until its value differs from the snapshot or 500 rounds pass, and it never asserts,
			// leaving that to the caller.
			for (int i = 0; i < 20 || (watched != null && i < 500 && watched() == before); i++)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		[Fact]
		public void ImagesFlowPanelShowsImagesAndSelectsWithClickShiftAndCtrl()
		{
			using (var form = new Form { ClientSize = new Size(500, 400), StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) })
			{
				var panel = new ImagesFlowPanel { Dock = DockStyle.Fill, ImageSize = new Size(60, 60), UseScrollEffect = false };
				form.Controls.Add(panel);
				// The four files are one.png and two.png from a, three.png from a1 and four.png
				// from b1, sorted by full path.
				string[] files = Directory.GetFiles(Path.Combine(root, "a")).Concat(Directory.GetFiles(Path.Combine(root, "a/a1"))).Concat(Directory.GetFiles(Path.Combine(root, "b/b1"))).OrderBy(f => f).ToArray();
				foreach (string file in files)
					panel.Images.Add(new GraphicImage(panel, file) { Caption = Path.GetFileName(file) });
				int changes = 0;
				panel.SelectionChanged += (s, e) => changes++;
				form.Show();
				// Activation makes the X server send the clicks and keys to this form.
				form.Activate();
				Application.DoEvents();

				// four thumbnails in one row, each with its own place
				Assert.Equal(4, panel.Images.Count);
				// Four distinct locations mean no two thumbnails overlap; each image is scaled to
				// the 60x60 ImageSize.
				Assert.Equal(4, panel.Images.Select(i => i.Location).Distinct().Count());
				Assert.All(panel.Images, i => Assert.Equal(new Size(60, 60), i.Image.Size));
				// Each click lands 10 pixels into its thumbnail from the top-left corner.
				Point[] at = panel.Images.Select(i => i.Location + new Size(10, 10)).ToArray();
				Func<string> selection = () => string.Join(",", panel.Selection.Select(i => panel.Images.IndexOf(i)));

				Click(panel, at[1], null, selection);
				Assert.Equal(new[] { panel.Images[1] }, panel.Selection.ToArray());
				Click(panel, at[3], "shift", selection);
				// Shift-clicking index 3 after selecting 1 extends the selection to the range 1 to
				// 3.
				Assert.Equal(new[] { 1, 2, 3 }, panel.Selection.Select(i => panel.Images.IndexOf(i)).OrderBy(i => i).ToArray());
				Click(panel, at[2], "ctrl", selection);
				// Ctrl-clicking index 2 toggles it out of the selection, leaving 1 and 3.
				Assert.Equal(new[] { 1, 3 }, panel.Selection.Select(i => panel.Images.IndexOf(i)).OrderBy(i => i).ToArray());
				Click(panel, at[0], null, selection);
				Assert.Equal(new[] { panel.Images[0] }, panel.Selection.ToArray());
				Assert.True(changes > 0);
			}
		}

		[Fact]
		public void ImageFoldersTreeViewBrowsesFoldersWithImagesAndSelects()
		{
			using (var form = new Form { ClientSize = new Size(500, 500), StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) })
			{
				var tree = new ImageFoldersTreeView { Dock = DockStyle.Fill, NodeHeight = 64, SearchPatterns = new[] { "*.png" } };
				form.Controls.Add(tree);
				form.Show();
				form.Activate();
				tree.AddFolder(root);
				var top = tree.Root.SubFolders.Single();
				tree.Invalidate();
				// Sub-folders are built in the background after the tree is invalidated, so the
				// test waits for them.
				WaitFor(() => top.IsSubFoldersBuilded);

				// b has no image: its sub-folder b1 shows in its place; c is left out
				Assert.Equal(new[] { "a", "b1" }, top.SubFolders.Select(n => n.Title).OrderBy(t => t).ToArray());
				// The top folder itself holds no picture, only its sub-folders do.
				Assert.Equal(0, top.PicturesCount);
				var a = top.SubFolders.Single(n => n.Title == "a");
				Assert.Equal(2, a.PicturesCount);

				// Uncollapsing the top node makes a visible, which in turn builds a1.
				top.Collapsed = false;
				tree.Invalidate();
				WaitFor(() => a.IsSubFoldersBuilded && a.IsVisible);
				Assert.Equal("a1", a.SubFolders.Single().Title);
				Assert.True(a.Location.Y > top.Location.Y);

				var first = top.SubFolders[0];
				Func<string> selection = () => string.Join(",", tree.Selection.Select(n => n.Title));
				// The click point is the node's location shifted by VerticalOffset, 100 pixels
				// across and 10 down inside the row.
				Click(tree, new Point(first.Location.X + 100, first.Location.Y + tree.VerticalOffset + 10), null, selection);
				Assert.Equal(new[] { first }, tree.Selection.ToArray());
				var next = top.SubFolders[1];
				// The Down key moves the selection from the first sub-folder to the second.
				Xdotool("key Down", selection);
				Assert.Equal(new[] { next }, tree.Selection.ToArray());
				Assert.Same(a, tree.Root.Search(Path.Combine(root, "a"), root, true));
			}
		}

		/// <summary>
		/// Calls the protected Control mouse handler by reflection with a synthetic one-click
		/// event, so no window or real input is needed.
		/// </summary>
		private static void Mouse(Control control, string handler, MouseButtons button, int x, int y)
		{
			typeof(Control).GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(MouseEventArgs) }, null)
				.Invoke(control, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
		}

		[Fact]
		public void AdvancedPictureBoxFitsZoomsAndSelectsInImageCoordinates()
		{
			using (var image = new Bitmap(400, 200))
			using (var box = new AdvancedPictureBox { Size = new Size(200, 200) })
			{
				int zoomChanges = 0;
				box.ZoomChanged += (s, e) => zoomChanges++;
				box.Image = image;

				box.Fit(AdvancedPictureBox.FitTypes.Autofit);
				// A 400x200 image in a 200x200 box: autofit gives min(200/400, 200/200) = 0.5.
				Assert.Equal(0.5f, box.Zoom);
				box.Size = new Size(800, 400);
				// Autofit stays in force on resize: 800x400 gives min(800/400, 400/200) = 2.
				Assert.Equal(2f, box.Zoom);
				box.Fit(AdvancedPictureBox.FitTypes.ShrinkToFit);
				Assert.Equal(1f, box.Zoom);
				// ShrinkToFit does not enlarge a fitting image, so zoom is 1 and the image is
				// centred at ((800-400)/2, (400-200)/2) = (200, 100).
				Assert.Equal(new Rectangle(200, 100, 400, 200), box.ImageToScreen(new Rectangle(0, 0, 400, 200)));

				// zoomed in, the scroll offset stays within the image
				box.Size = new Size(200, 200);
				box.Zoom = 2f;
				box.ScrollOffset = new Point(5000, -20);
				// At zoom 2 the image is 800x400 in a 200x200 box, so X is clamped to 800-200 =
				// 600 and the negative Y to 0.
				Assert.Equal(new Point(600, 0), box.ScrollOffset);
				// The autofit, the resize, ShrinkToFit and the set zoom account for four changes.
				Assert.True(zoomChanges >= 4);

				// a drag draws the selection in image coordinates
				box.ScrollOffset = Point.Empty;
				box.AllowSelection = true;
				Mouse(box, "OnMouseDown", MouseButtons.Left, 20, 40);
				Mouse(box, "OnMouseMove", MouseButtons.Left, 60, 100);
				Assert.True(box.IsSelecting);
				Mouse(box, "OnMouseUp", MouseButtons.Left, 60, 100);
				// At zoom 2 with no scroll, screen (20, 40) to (60, 100) maps to image (10, 20) to
				// (30, 50), a 20x30 rectangle.
				Assert.Equal(new RectangleF(10, 20, 20, 30), box.SelectionRectangles.Single());
			}
		}

		[Fact]
		public void ExtendedListViewWritesAnAttachedControlsValueToItsSubitem()
		{
			using (var list = new ExtendedListView { View = View.Details })
			{
				list.Columns.Add("Name");
				list.Columns.Add("Value");
				var item = list.Items.Add(new ListViewItem(new[] { "width", "" }));
				var box = new TextBox { Text = "10" };
				ListViewItem changed = null;
				list.ItemValueChanged += (s, e) => changed = e.Item;

				// Attaching writes the box's current text into the sub-item at once; later edits
				// update it and raise ItemValueChanged for the row.
				list.AttachControlToItem(0, 1, box, true, DockStyle.Fill);
				Assert.Equal("10", item.SubItems[1].Text);
				box.Text = "25";
				Assert.Equal("25", item.SubItems[1].Text);
				Assert.Same(item, changed);
			}
		}
	}
}
