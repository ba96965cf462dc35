/*
 * Runs the PendingProcessor program through its real entry point against a PendingActions.xml
 * written in the fixed $pending$ folder under the temp path, then checks the files it copies,
 * deletes and runs. The first test covers a run where every action succeeds. The second covers a
 * failed copy, where that action and the ones after it are written to the next-boot command file
 * instead. Static failure state in ProcessingWindow is reset through reflection before each test,
 * and Dispose removes the pending folder, the command file and the RunOnce registry value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dranefen.PendingProcessor;
using Microsoft.Win32;
using Xunit;

namespace Dranefen.Tests
{
	public class PendingProcessorTests : IDisposable
	{
		/// <summary>
		/// Both paths are fixed names under the temp path, not per-test folders, because the
		/// program under test reads and writes exactly these locations.
		/// </summary>
		private static readonly string PendingFolder = Path.Combine(Path.GetTempPath(), "$pending$");
		private static readonly string NextBootFile = Path.Combine(Path.GetTempPath(), "PendingActions.cmd");
		private readonly string m_Work = Path.Combine(Path.GetTempPath(), "PendingProcessorTests-" + Guid.NewGuid().ToString("N"));

		public PendingProcessorTests()
		{
			Directory.CreateDirectory(Path.Combine(m_Work, "target"));
			Directory.CreateDirectory(PendingFolder);
			// File.Delete does not throw when the file is absent, so a clean start is ensured
			// without a check.
			File.Delete(NextBootFile);
			// The window keeps what failed in static fields: start each run afresh.
			typeof(ProcessingWindow).GetField("s_FailedTargets", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new List<string>());
			typeof(ProcessingWindow).GetField("s_NextBoot", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new NextBootGenerator());
		}

		public void Dispose()
		{
			Directory.Delete(m_Work, true);
			if (Directory.Exists(PendingFolder))
				Directory.Delete(PendingFolder, true);
			File.Delete(NextBootFile);
			// runOnce is null if the key cannot be opened, and DeleteValue with false does not
			// throw if the value is absent.
			using (RegistryKey runOnce = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\RunOnce", true))
				runOnce?.DeleteValue("PendingProcessor", false);
		}

		private string Work(string name) => Path.Combine(m_Work, name);

		private string MarkScript(string mark)
		{
			string script = Work(mark + ".sh");
			// The script writes a file named after the mark, so that file's existence proves the
			// script ran; chmod makes it executable.
			File.WriteAllText(script, "#!/bin/sh\necho ran > \"" + Work(mark) + "\"\n");
			System.Diagnostics.Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
			return script;
		}

		// Starts the program as its Main does, on a thread of its own, answering every message box with "No".
		private static void RunProgram(string pendingActionsXml)
		{
			File.WriteAllText(Path.Combine(PendingFolder, "PendingActions.xml"), pendingActionsXml);
			Exception failure = null;
			// WinForms needs an STA thread, and exceptions are caught here and asserted on the
			// test thread, because a throw on this thread would not fail the test.
			var thread = new Thread(() =>
			{
				try
				{
					using (var answer = new System.Windows.Forms.Timer { Interval = 200 })
					{
						answer.Tick += (s, e) =>
						{
							// Every 200 ms each open form other than ProcessingWindow gets
							// DialogResult.No, which closes it as if the user had answered it.
							foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
								if (!(form is ProcessingWindow))
									form.DialogResult = DialogResult.No;
						};
						answer.Start();
						typeof(ProcessingWindow).Assembly.EntryPoint.Invoke(null, null);
					}
				}
				catch (Exception x) { failure = x; }
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			Assert.True(thread.Join(60000), "PendingProcessor did not finish");
			Assert.Null(failure);
		}

		private static bool WaitFor(string file)
		{
			// Polls at most 100 times, 100 ms apart, so it gives up after about ten seconds.
			for (int i = 0; i < 100 && !File.Exists(file); i++)
				Thread.Sleep(100);
			return File.Exists(file);
		}

		[Fact]
		public void CopiesDeletesRunsCommandsAndStartsCommandToExecute()
		{
			File.WriteAllText(Work("new.txt"), "new contents");
			File.WriteAllText(Work("target/old.txt"), "old");
			RunProgram($@"<PendingActions>
	<CommandToExecute>{MarkScript("done")}</CommandToExecute>
	<ExecuteWhenDone>true</ExecuteWhenDone>
	<PendingFileAction><Action>Copy</Action><TemporaryName>{Work("new.txt")}</TemporaryName><RealName>copied.txt</RealName><TargetPath>{Work("target")}</TargetPath></PendingFileAction>
	<PendingFileAction><Action>Delete</Action><TemporaryName /><RealName>old.txt</RealName><TargetPath>{Work("target")}</TargetPath></PendingFileAction>
	<ExternalCommand><Title>mark</Title><Filename>{MarkScript("command")}</Filename><Arguments /><Wait>true</Wait><Timeout>10000</Timeout></ExternalCommand>
</PendingActions>");

			Assert.Equal("new contents", File.ReadAllText(Work("target/copied.txt")));
			Assert.False(File.Exists(Work("target/old.txt")));
			Assert.True(File.Exists(Work("command")));
			Assert.False(Directory.Exists(PendingFolder));
			Assert.True(WaitFor(Work("done")));
			Assert.False(File.Exists(NextBootFile));
		}

		[Fact]
		public void MissingSourceQueuesItAndWhatFollowsForTheNextBoot()
		{
			string target = Work("target/copied.txt");
			File.WriteAllText(target, "old");
			RunProgram($@"<PendingActions>
	<CommandToExecute>{MarkScript("done")}</CommandToExecute>
	<ExecuteWhenDone>true</ExecuteWhenDone>
	<PendingFileAction><Action>Copy</Action><TemporaryName>{Work("missing.txt")}</TemporaryName><RealName>copied.txt</RealName><TargetPath>{Work("target")}</TargetPath></PendingFileAction>
	<PendingFileAction><Action>Delete</Action><TemporaryName /><RealName>copied.txt</RealName><TargetPath>{Work("target")}</TargetPath></PendingFileAction>
	<ExternalCommand><Title>mark</Title><Filename>{MarkScript("command")}</Filename><Arguments>now</Arguments></ExternalCommand>
</PendingActions>");

			// The delete waits behind the failed copy of the same target; the command waits for the restart.
			Assert.True(File.Exists(target));
			// The failed copy, the delete behind it and the external command with its argument
			// become batch lines in their original order; rmdir comes last and removes the pending
			// folder.
			Assert.Equal(new[] {
				"@echo off",
				$"copy /y \"{Work("missing.txt")}\" \"{target}\"",
				$"del /f /q \"{target}\"",
				$"\"{Work("command.sh")}\" now",
				$"rmdir /q /s \"{PendingFolder}\"" }, File.ReadAllLines(NextBootFile));
			Assert.True(Directory.Exists(PendingFolder));
			// The one-second pause gives the command and CommandToExecute time to run, so their
			// missing mark files show that neither ran.
			Thread.Sleep(1000);
			Assert.False(File.Exists(Work("command")));
			Assert.False(File.Exists(Work("done")));
		}
	}
}
