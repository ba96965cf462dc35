/*
 * Tests for the update classes, the main window's basket, the picture-folder search dialog, the
 * exception dialog, the About box and the stored settings, each driving the real forms and files.
 * Tests that need files build them in a fresh temporary folder and delete it in a finally block.
 * The tests that write lasting state (the pictures folders and the registry's file associations)
 * record what was there and put it back in a finally block. Two helpers are shared: SavePicture
 * writes a small image, and Find digs a control of a given type out of a form's control tree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Dranefen.General;
using Dranefen.Update;
using Microsoft.Win32;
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
				// The file is written as "old", backed up as Updated, then overwritten with "new";
				// Restore must bring back the backed-up content.
				var file = new VersionFile(folder, "", "a.txt", 3, "", new SerializableVersion(new Version(1, 2)), DateTime.Now);
				File.WriteAllText(file.FullName, "old");
				IRestorable restorable = file;
				restorable.Backup(VersionObjectState.Updated);
				File.WriteAllText(file.FullName, "new");
				restorable.Restore(VersionObjectState.Updated);
				Assert.Equal("old", File.ReadAllText(file.FullName));


				// This file did not exist at backup time, so restoring the Added state must delete
				// the file written afterwards instead of restoring content.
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
			// A four-part version and DateTime.MinValue are used so that the version and the hash
			// can be compared exactly after the XML round trip.
			content.Files = new[] { new VersionFile("dir", "url", "a.dll", 10, "hash", new SerializableVersion(new Version(2, 0, 1, 5)), DateTime.MinValue) };
			var serializer = new XmlSerializer(typeof(VersionContent));
			var writer = new StringWriter();
			serializer.Serialize(writer, content);
			var read = (VersionContent)serializer.Deserialize(new StringReader(writer.ToString()));
			Assert.Equal(new Version(2, 0, 1, 5), read.Files[0].Version.Version);
			Assert.Equal("hash", read.Files[0].MD5Hash);
		}

		[Fact]
		public void MainWindowBasketAddsRemovesAndClears()
		{
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				string a = SavePicture(folder, "a.png"), b = SavePicture(folder, "b.png");
				using (var window = new Dranefen.Visions.MainForm())
				{
					window.Show();
					IApplicationHost host = window;
					int changes = 0;
					host.BasketChanged += delegate { changes++; };
					// Adding the same path twice and adding a missing file both return false,
					// which leaves exactly two entries.
					Assert.True(host.AddImageToBasket(a));
					Assert.True(host.AddImageToBasket(b));
					Assert.False(host.AddImageToBasket(a));
					Assert.False(host.AddImageToBasket(Path.Combine(folder, "missing.png")));
					Assert.Equal(2, host.BasketImagesCount);

					// The basket list is a private field, reached by reflection, so the test can
					// select an item the way a user would; CurrentBasketFile then follows that
					// selection.
					var basket = (ListView)typeof(Dranefen.Visions.MainForm).GetField("basketListView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(window);
					basket.Items[0].Selected = true;
					Assert.Equal(a, host.CurrentBasketFile);
					host.RemoveSelectionFromBasket();
					Assert.Equal(new[] { b }, host.GetFilenamesFromBasket());
					host.ClearBasket();
					Assert.Equal(0, host.BasketImagesCount);
					// The two successful adds, the removal and the clear give four changes, so the
					// count is checked as a lower bound.
					Assert.True(changes >= 4);
				}
			}
			finally { Directory.Delete(folder, true); }
		}

		[Fact]
		public void FindPictureFoldersFindsFoldersWithEnoughPictures()
		{
			string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			// albums holds no picture itself but has 2020 with two pictures, and few holds one
			// picture; with 2 passed to the dialog, only albums is expected back, not 2020 and not
			// few.
			string albums = Path.Combine(root, "albums"), few = Path.Combine(root, "few"), many = Path.Combine(albums, "2020");
			Directory.CreateDirectory(many);
			Directory.CreateDirectory(few);
			try
			{
				SavePicture(many, "1.jpg"); SavePicture(many, "2.png");
				SavePicture(few, "1.jpg");
				using (var dialog = new Dranefen.Visions.FindPictureFoldersDialog(2, new[] { root }))
				{
					Assert.Equal(DialogResult.OK, dialog.ShowDialog());
					Assert.Equal(new[] { albums }, dialog.FoundFolders.ToArray());
				}
			}
			finally { Directory.Delete(root, true); }
		}

		[Fact]
		public void ExceptionDialogAbortRequestsAbort()
		{
			// The timer ticks on the message loop that the modal dialog runs, finds the dialog
			// among the open forms and sets Abort, which closes it and lets ShowExceptionDialog
			// return.
			var timer = new Timer { Interval = 200 };
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
					if (form is Dranefen.General.Forms.ExceptionDialog)
					{
						timer.Stop();
						form.DialogResult = DialogResult.Abort;
						return;
					}
			};
			timer.Start();
			bool requestedAbort = false;
			MainApplication.ShowExceptionDialog(new InvalidOperationException("boom"), ref requestedAbort);
			timer.Dispose();
			Assert.True(requestedAbort);
		}

		[Fact]
		public void AboutShowsTheVersion()
		{
			using (var about = new Dranefen.Visions.About())
				Assert.Contains(typeof(Dranefen.Visions.About).Assembly.GetName().Version.ToString(), about.Text);
		}

		[Fact]
		public void PicturesFoldersSurviveARestartAndReportTheChange()
		{
			var configuration = new Dranefen.General.GlobalConfiguration();
			// The current folders are kept so the finally block can save them back, because
			// SaveConfiguration writes settings that outlive the test.
			List<string> before = configuration.PicturesFolders;
			string changed = null;
			configuration.ParameterChanged += (s, e) => changed = e.Name;
			try
			{
				configuration.PicturesFolders = new List<string> { "/pictures/one", "/pictures/two" };
				configuration.SaveConfiguration();
				Assert.NotNull(changed);
				// A fresh instance reads the saved list, proving the folders were stored and not
				// only held in memory.
				Assert.Equal(new[] { "/pictures/one", "/pictures/two" }, new Dranefen.General.GlobalConfiguration().PicturesFolders.ToArray());
			}
			finally
			{
				configuration.PicturesFolders = before;
				configuration.SaveConfiguration();
			}
		}

		[Fact]
		public void FileAssociationsAreAppliedAndReloadedFromTheRegistry()
		{
			// Only extensions with no key under HKLM before the test are recorded, so the cleanup
			// deletes just the keys this test created.
			var settings = new Dranefen.GlobalConfiguration.FileAssociationsSettings();
			var extensions = new List<string>();
			foreach (ListViewItem each in Find<ListView>(settings).Items)
				if (Registry.LocalMachine.OpenSubKey("Software\\Classes\\." + each.Text) == null)
					extensions.Add(each.Text);
			try
			{
				Find<ListView>(settings).Items[0].Checked = true;
				settings.SaveSettings();
				var reloaded = new Dranefen.GlobalConfiguration.FileAssociationsSettings();
				Assert.True(Find<ListView>(reloaded).Items[0].Checked);
				Assert.False(Find<ListView>(reloaded).Items[1].Checked);

				Find<ListView>(reloaded).Items[0].Checked = false;
				reloaded.SaveSettings();
				// The original instance reloads and sees the change saved through the other
				// instance.
				settings.LoadSettings();
				Assert.False(Find<ListView>(settings).Items[0].Checked);
			}
			finally
			{
				foreach (string extension in extensions)
				{
					// The false argument stops DeleteSubKeyTree from throwing when a key is
					// absent.
					Registry.LocalMachine.DeleteSubKeyTree("Software\\Classes\\." + extension, false);
					Registry.ClassesRoot.DeleteSubKeyTree("." + extension, false);
				}
			}
		}

		/// <summary>
		/// Depth-first search in Controls order: each child is tested before its own children, and
		/// the first match wins; null means no control of type T exists below parent.
		/// </summary>
		private static T Find<T>(Control parent) where T : Control
		{
			foreach (Control control in parent.Controls)
			{
				T found = control as T ?? Find<T>(control);
				if (found != null)
					return found;
			}
			return null;
		}

		private static string SavePicture(string folder, string name)
		{
			string path = Path.Combine(folder, name);
			// The format follows the extension: Jpeg for ".jpg", Png for any other name.
			using (var bitmap = new Bitmap(8, 8))
				bitmap.Save(path, name.EndsWith(".jpg") ? ImageFormat.Jpeg : ImageFormat.Png);
			return path;
		}
	}
}
