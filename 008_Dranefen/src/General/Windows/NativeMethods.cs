/*
 * Declares the shell32 and user32 calls and their marshaled layouts: running a shell verb on a
 * file, reading a file's icon and type name, freeing icon handles, and creating, messaging,
 * placing and destroying windows. An icon handle that SHGetFileInfo puts in hIcon is freed through
 * DestroyIcon.
 */
using System;
using System.Runtime.InteropServices;

namespace Dranefen.General.Windows
{
	/// <summary>
	/// Windows API declarations the parts call. On other systems the Windows DLLs are served by the stand-ins in stubs/.
	/// </summary>
	public static class NativeMethods
	{
		/// <summary>
		/// Set in fMask so ShellExecuteEx can run verbs from the item's shortcut menu.
		/// </summary>
		public const int SEE_MASK_INVOKEIDLIST = 0x0C;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public class SHELLEXECUTEINFO
		{
			/// <summary>
			/// Set cbSize to Marshal.SizeOf of this class before the call; as a class it goes by
			/// reference, and [In, Out] copies hInstApp and hProcess back.
			/// </summary>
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

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct SHFILEINFO
		{
			public IntPtr hIcon;
			public int iIcon;
			public uint dwAttributes;
			/// <summary>
			/// ByValTStr keeps the strings inline as fixed buffers, so cbFileInfo should be
			/// Marshal.SizeOf(typeof(SHFILEINFO)).
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string szTypeName;
		}

		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

		[DllImport("user32.dll", SetLastError = true)]
		public static extern bool DestroyIcon(IntPtr hIcon);

		/// <summary>
		/// Window placement handles for SetWindowPos.
		/// </summary>
		public static class ToolTipOptions
		{
			/// <summary>
			/// Passed as hWndInsertAfter to SetWindowPos, it keeps the window above every
			/// non-topmost window.
			/// </summary>
			public static readonly IntPtr TOPMOST = new IntPtr(-1);
		}

		/// <summary>
		/// With SetLastError, a zero handle's cause can be read through Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern IntPtr CreateWindowEx(int dwExStyle, string lpClassName, string lpWindowName, int dwStyle,
			int x, int y, int nWidth, int nHeight, IntPtr hWndParent, int hMenu, int hInstance, int lpParam);

		[DllImport("user32.dll", SetLastError = true)]
		public static extern bool DestroyWindow(IntPtr hWnd);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", SetLastError = true)]
		public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int uFlags);
	}
}
