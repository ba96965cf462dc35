using System;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using Org.Mentalis.Utilities;
using System.Drawing;

namespace Dranefen.PendingProcessor
{
	public class ProcessingWindow : Form
	{
		#region Class Variables

		/// <summary>
		/// Holds destinations whose action was put off until next boot. Later actions on the same
		/// path are also put off, so they run after the earlier queued command and not before it.
		/// </summary>
		private static List<string> s_FailedTargets = new List<string>();
		private static NextBootGenerator s_NextBoot = new NextBootGenerator();
		private static Process[] m_RunningProcesses;
		private bool m_AbortAll;

		internal static readonly string PendingActionsFolder = Path.Combine(
			Path.GetTempPath(), "$pending$");

		#endregion

		#region Construction

		public ProcessingWindow()
		{
			InitializeComponent();
		}

		#endregion

		#region Overrides

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// All processing runs here, on the UI thread, and ends by exiting the application.
			ProcessPendingOperations();
		}

		#endregion

		#region Execution Processing

		private void ProcessPendingOperations()
		{
			bool executeWhenDone = false;
			string executionFile = null;

			string[] mainModules = new string[0];

			try
			{
				// A single snapshot used for every path-based kill. Processes started later are
				// not seen. If the snapshot fails, the empty array makes path kills do nothing.
				m_RunningProcesses = Process.GetProcesses();
			}
			catch
			{
				m_RunningProcesses = new Process[0];
			}

			try
			{
				// Break out the pending actions file
				try
				{
					XmlDocument pendingActions = new XmlDocument();
					pendingActions.Load(Path.Combine(PendingActionsFolder, "PendingActions.xml"));

					// Get the various pieces of info
					XmlNode cmdToExecute = pendingActions.SelectSingleNode("PendingActions/CommandToExecute");
					// A missing CommandToExecute or ExecuteWhenDone node throws here and fails the
					// whole update before anything is killed or copied.
					executionFile = cmdToExecute.InnerText;

					// Get the list of pieces to be updated
					XmlNode mainMods = pendingActions.SelectSingleNode("PendingActions/MainModules");
					int count = 0;

					if (mainMods != null)
						count = int.Parse(mainMods.Attributes["Count"].Value);

					if (count > 0)
					{
						mainModules = new string[count];

						XmlNodeList modItems =
							pendingActions.SelectNodes("PendingActions/MainModules/Module");

						for (int index = 0; index < modItems.Count; index++)
						{
							mainModules[index] = modItems[index].InnerText;
						}
					}

					// And whether to execute it at the end
					XmlNode execDoneNode = pendingActions.SelectSingleNode("PendingActions/ExecuteWhenDone");
					executeWhenDone = bool.Parse(execDoneNode.InnerText);

					// Search out any process IDs
					XmlNodeList procIDs = pendingActions.SelectNodes(
						"PendingActions/MainModuleProcessIDs/ProcessID");

					// SelectNodes gives an empty list rather than null when nothing matches, so
					// the kill step just does nothing.
					if (procIDs != null)
					{
						// Make a list of pids, then kill the ones that are up
						List<int> processIDs = new List<int>();

						foreach (XmlNode nextProc in procIDs)
						{
							processIDs.Add(int.Parse(nextProc.InnerText));
						}

						CloseMainModuleProcesses(processIDs);
					}

					// Close the visions modules that need to be updated
					if (mainModules != null)
					{
						foreach (string nextProcess in mainModules)
						{
							KillProcess(m_RunningProcesses, nextProcess);
						}
					}

					// Give anything a chance to wind down
					Thread.Sleep(1000);

					// Each piece of the update is an entry - files and then
					// commands to execute (only run if we don't require a reboot)
					ExecuteFileActions(pendingActions);
					// Must come after the file actions, because a failed copy or delete sets
					// RestartRequired, and that decides whether commands run now or at next boot.
					ExecuteCommandActions(pendingActions);
				}
				catch (Exception x)
				{
					// Something bad happened - if the files were not copied
					// OR if the update is corrupt we can't really do anything.
					// So, just try to delete what we can and ignore if we can't
					UpdateFailed(x);
				}
			}
			finally
			{
				try
				{
					// This runs in the finally block, so a restart prompt or cleanup still happens
					// after a failure. A failed file action is what turns a restart on.
					if (s_NextBoot.RestartRequired)
					{
						// Added after every other queued command, so the folder is removed only
						// once they have run.
						s_NextBoot.AddCommand(
							String.Format(
							"rmdir /q /s \"{0}\"",
							PendingActionsFolder));

						s_NextBoot.ScheduleForNextBoot();

						DialogResult result = MessageBox.Show(
							"In order to finish the update process you have to restart Windows. " +
							"Restart now?", "Restart Required",
							MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

						bool restartFailed = false;

						if (result == DialogResult.Yes)
						{
							try
							{
								WindowsController.ExitWindows(RestartOptions.Reboot, false);
							}
							catch
							{
								restartFailed = true;
							}
						}

						if (result == DialogResult.No || restartFailed)
						{
							MessageBox.Show(string.Format(
								"You have selected to restart Windows later or restart failed.\n\n" +
								"Please remember to restart the system before trying to load Visions."),
								"Restart Required",
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
					else
					{

						// Remove the folder, then process the invocation
						DeletePendingActionsFolder();

						// m_AbortAll is set by UpdateFailed, so nothing is launched after a failed
						// update.
						if (!m_AbortAll && executeWhenDone)
						{
							if (!string.IsNullOrEmpty(executionFile))
								Process.Start(executionFile);
						}
					}
				}
				catch (Exception x)
				{
					UpdateFailed(x);
				}
				finally
				{
					// Always exits, whatever happened. The window has no other job once processing
					// ends.
					Application.Exit();
				}
			}
		}


		private void ExecuteCommandActions(XmlDocument pendingActionsDoc)
		{
			// Allows for arbitrary command invocations
			XmlNodeList allActions =
				pendingActionsDoc.SelectNodes("PendingActions/ExternalCommand");

			if (allActions != null)
			{
				foreach (XmlNode nextAction in allActions)
				{
					XmlNode titleData = nextAction.SelectSingleNode("Title");
					string title = titleData == null ? null : titleData.InnerText;

					XmlNode filenameData = nextAction.SelectSingleNode("Filename");
					string filename = filenameData == null ? null : filenameData.InnerText;

					XmlNode argumentData = nextAction.SelectSingleNode("Arguments");
					string arguments = argumentData == null ? null : argumentData.InnerText;

					XmlNode waitData = nextAction.SelectSingleNode("Wait");
					bool wait = waitData != null && bool.Parse(waitData.InnerText);

					XmlNode timeoutData = nextAction.SelectSingleNode("Timeout");
					// With no Timeout, wait passes 0 to WaitForExit, which returns at once.
					int timeout = timeoutData == null ? 0 : int.Parse(timeoutData.InnerText);

					// We need to avoid invoking any commands when we require a reboot
					// to complete the installation.  Rather, we need to stuff the command
					// into the next boot command queue so it is accomplished *after* the
					// reboot
					if (s_NextBoot.RestartRequired)
					{
						// Deferred form, e.g. "setup.exe" /quiet. Only the filename is quoted.
						s_NextBoot.AddCommand(String.Format("\"{0}\" {1}", filename, arguments));
					}
					else
					{
						// Run the specified process
						ProcessCommandExecution(title, filename, arguments, wait, timeout);
					}
					
					if (m_AbortAll)
						break;
				}
			}
		}


		private void ExecuteFileActions(XmlDocument pendingActionsDoc)
		{
			// Copies or deletes the listed files
			XmlNodeList allActions =
				pendingActionsDoc.SelectNodes("PendingActions/PendingFileAction");

			if (allActions != null)
			{
				foreach (XmlNode nextAction in allActions)
				{
					XmlNode actionData = nextAction.SelectSingleNode("Action");
					PendingActionType actionType = (PendingActionType)Enum.Parse(
						typeof(PendingActionType), actionData.InnerText);

					XmlNode tempName = nextAction.SelectSingleNode("TemporaryName");
					string temporaryName = tempName.InnerText;

					XmlNode realName = nextAction.SelectSingleNode("RealName");
					string fileName = realName.InnerText;

					XmlNode tPath = nextAction.SelectSingleNode("TargetPath");
					string targetPath = tPath.InnerText;

					// An executable that is running can't be overwritten or deleted, so any
					// process running from the target path is stopped first.
					if (Path.GetExtension(fileName).ToLower() == ".exe")
						KillProcess(m_RunningProcesses, Path.Combine(targetPath, fileName));

					switch (actionType)
					{
						case PendingActionType.Copy:
							ProcessPendingCopy(temporaryName, fileName, targetPath);
							break;
						case PendingActionType.Delete:
							ProcessPendingDelete(fileName, targetPath);
							break;
					}

					if (m_AbortAll)
						break;
				}
			}
		}


		private void KillProcess(Process[] processes, string processPath)
		{
			Process ourself = Process.GetCurrentProcess();

			// Need to do a string comparison on the process paths
			// because the modules cannot be stored as static
			// references - if we do there appears to be a delay
			// on acquiring the actual module/process information
			// that defeats the purpose of the kill attempt.
			foreach (Process nextProc in processes)
			{
				try
				{
					// Skips this process so updating its own executable doesn't kill it. Reading
					// MainModule throws for some processes; those are skipped by the empty catch.
					if (nextProc.MainModule.FileName != ourself.MainModule.FileName &&
						nextProc.MainModule.FileName == processPath)
					{
						nextProc.Kill();
						// Waits at most 30 s for the exit, then pauses 1 s more before the next
						// process.
						nextProc.WaitForExit(30000);
						Thread.Sleep(1000);
					}
				}
				catch
				{
				}
			}
		}


		private void ProcessCommandExecution(string title, string filename,
			string arguments, bool wait, int timeout)
		{
			try
			{
				Process startedProc = Process.Start(new ProcessStartInfo(filename, arguments));

				if (wait && startedProc != null)
					startedProc.WaitForExit(timeout);
			}
			catch (Exception x)
			{
				DialogResult result = MessageBox.Show(
					String.Format("Cannot execute command '{0}'.\n\nError: {1}", title, x.Message),
					"Cannot Execute Command",
					MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2);

				switch (result)
				{
					case DialogResult.Abort:
						// Abort propagates to ProcessPendingOperations, which calls UpdateFailed
						// and stops all later actions. Ignore moves on to the next action.
						throw x;
					case DialogResult.Retry:
						// Each Retry is a nested call; a later Abort unwinds through all of them.
						ProcessCommandExecution(title, filename, arguments, wait, timeout);
						break;
				}
			}
		}


		private void CloseMainModuleProcesses(List<int> processIDs)
		{
			if ((processIDs != null) && (processIDs.Count > 0))
			{
				foreach (int processID in processIDs)
				{
					try
					{
						Process proc = Process.GetProcessById(processID);
						proc.Kill();
						proc.WaitForExit(30000);

						Thread.Sleep(1000);
					}
					catch
					{
					}
				}
			}
		}


		private void ProcessPendingDelete(string realName, string targetPath)
		{
			// Remove the target file
			string dest = Path.Combine(targetPath, realName);

			try
			{
				// Sends this delete to the catch so it is queued after the earlier failed action
				// on this path.
				if (s_FailedTargets.Contains(dest))
					throw new Exception("Requires previous command");

				File.Delete(dest);
			}
			catch (Exception)
			{
				// If the delete failed, queue it for the next boot
				s_FailedTargets.Add(dest);
				s_NextBoot.AddCommand(String.Format("del /f /q \"{0}\"", dest));
			}
		}


		private void ProcessPendingCopy(string tempName, string realName, string targetPath)
		{
			// Update the actual file contents  
			string dest = Path.Combine(targetPath, realName);

			try
			{
				// The throw only sends this copy to the catch, which queues it behind the earlier
				// failed action on the same destination.
				if (s_FailedTargets.Contains(dest))
					throw new Exception("Requires previous command");

				// Overwrites any existing file at the destination.
				File.Copy(tempName, dest, true);
			}
			catch (Exception)
			{
				// If the copy failed, queue it for the next boot
				s_FailedTargets.Add(dest);
				s_NextBoot.AddCommand(String.Format("copy /y \"{0}\" \"{1}\"",
					tempName, dest));
			}
		}

		private void UpdateFailed(Exception e)
		{
			m_AbortAll = true;

			// Tell the user about it
			MessageBox.Show(String.Format("Update failed. " +
				"It is highly recommended that you reinstall application.\n\n" +
				"Error: {0}", e.Message), "Update Failed", MessageBoxButtons.OK,
				MessageBoxIcon.Error);
		}


		private static void DeletePendingActionsFolder()
		{
			try
			{
				// Errors are ignored; a folder that can't be removed stays behind.
				Directory.Delete(PendingActionsFolder, true);
			}
			catch
			{
			}
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label processingLabel;
		private System.Windows.Forms.ProgressBar processingProgressBar;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dranefen.PendingProcessor.ProcessingWindow));
			this.processingLabel = new System.Windows.Forms.Label();
			this.processingProgressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// processingLabel
			// 
			this.processingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.processingLabel.Location = new System.Drawing.Point(12, 11);
			this.processingLabel.Name = "processingLabel";
			this.processingLabel.Size = new System.Drawing.Size(268, 19);
			this.processingLabel.TabIndex = 0;
			this.processingLabel.Text = "Processing post intallation actions...";
			// 
			// processingProgressBar
			// 
			this.processingProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.processingProgressBar.Location = new System.Drawing.Point(12, 33);
			this.processingProgressBar.Name = "processingProgressBar";
			this.processingProgressBar.Size = new System.Drawing.Size(268, 23);
			this.processingProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			this.processingProgressBar.TabIndex = 1;
			// 
			// ProcessingWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 66);
			this.Controls.Add(this.processingProgressBar);
			this.Controls.Add(this.processingLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ProcessingWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Pending File Actions Processor";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
