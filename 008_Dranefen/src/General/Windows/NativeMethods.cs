using System;
using System.Runtime.InteropServices;

namespace Dranefen.General.Windows
{
	/// <summary>
	/// Windows API declarations the parts call. On other systems the Windows DLLs are served by the stand-ins in stubs/.
	/// </summary>
	public static class NativeMethods
	{
		public const int SEE_MASK_INVOKEIDLIST = 0x0C;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public class SHELLEXECUTEINFO
		{
			public int cbSize;
			public int fMask;
			public IntPtr hwnd;
			public string lpVerb;
			public string lpFile;
			public string lpParameters;
			public string lpDirectory;
			public int nShow;
			public IntPtr hInstApp;
			public IntPtr lpIDList;
			public string lpClass;
			public IntPtr hkeyClass;
			public int dwHotKey;
			public IntPtr hIcon;
			public IntPtr hProcess;
		}

		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		public static extern bool ShellExecuteEx([In, Out] SHELLEXECUTEINFO lpExecInfo);
	}
}
