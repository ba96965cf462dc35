using System;
using System.Threading;
using System.Windows.Forms;
using Dranefen.General;

namespace Dranefen.Visions
{
	internal static class Program
	{
		private static MainForm mainForm;

		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.ThreadException += OnThreadException;
			mainForm = new MainForm();
			Application.Run(mainForm);
		}

		/// <summary>
		/// An exception the UI thread did not handle: the user sees it and chooses to go on or to abort (quit).
		/// </summary>
		private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
		{
			bool requestedAbort = false;
			MainApplication.ShowExceptionDialog(e.Exception, mainForm, ref requestedAbort);
			if (requestedAbort)
				Application.Exit();
		}
	}
}
