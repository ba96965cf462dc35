using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Dranefen.PendingProcessor
{
	/// <summary>
	/// Queues the commands that cannot be carried out now and schedules them to run
	/// once at the next start of Windows.
	/// </summary>
	public class NextBootGenerator
	{
		#region Class Variables

		private static readonly string NextBootFile = Path.Combine(
			Path.GetTempPath(), "PendingActions.cmd");

		private const string RunOnceKey = @"Software\Microsoft\Windows\CurrentVersion\RunOnce";
		private const string RunOnceValue = "PendingProcessor";

		private List<string> m_Commands = new List<string>();

		#endregion

		#region Properties

		/// <summary>
		/// Something was left for the next boot, so Windows has to restart.
		/// </summary>
		public bool RestartRequired
		{
			get { return m_Commands.Count > 0; }
		}

		#endregion

		#region Methods

		public void AddCommand(string cmdLine)
		{
			m_Commands.Add(cmdLine);
		}

		public void ScheduleForNextBoot()
		{
			// Write the queued commands into a batch file (kept outside of the
			// pending actions folder, which it removes) and have it run once
			List<string> lines = new List<string>();
			lines.Add("@echo off");
			lines.AddRange(m_Commands);
			File.WriteAllLines(NextBootFile, lines.ToArray());

			using (RegistryKey runOnce = Registry.CurrentUser.CreateSubKey(RunOnceKey))
			{
				runOnce.SetValue(RunOnceValue, String.Format("\"{0}\"", NextBootFile));
			}
		}

		#endregion
	}
}
