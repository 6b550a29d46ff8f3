using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Dorverix.Windows.WM;

namespace Dorverix.Windows
{
	/// <summary>
	/// Windows API declarations (user32, kernel32, shell32) and the small helpers built on them.
	/// </summary>
	public static class Win32
	{
		#region Constants

		public const int WM_PAINT = 0x000F;
		public const int WM_NCLBUTTONDOWN = 0x00A1;
		public const int WM_KEYDOWN = 0x0100;
		public const int WM_KEYUP = 0x0101;
		public const int WM_HSCROLL = 0x0114;
		public const int WM_VSCROLL = 0x0115;
		public const int WM_MOUSEWHEEL = 0x020A;

		public const int HTCAPTION = 2;

		public const int SB_HORZ = (int)SBOrientation.SB_HORZ;
		public const int SB_VERT = (int)SBOrientation.SB_VERT;

		#endregion

		#region Structures

		/// <summary>
		/// FLASHWINFO. cbSize must be set to the structure size before the call.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct FlashWindowInfo
		{
			public uint cbSize;
			public IntPtr hWnd;
			public int dwFlags;
			public uint uCount;
			public int dwTimeout;
		}

		/// <summary>
		/// LASTINPUTINFO. A class, so GetLastInputInfo fills the instance it is given; cbSize is set here.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class LastInputInfo
		{
			public uint cbSize = (uint)Marshal.SizeOf(typeof(LastInputInfo));
			public uint dwTime;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct POINT
		{
			public int x;
			public int y;
		}

		/// <summary>
		/// CURSORINFO. cbSize must be set to the structure size before GetCursorInfo; flags is 1
		/// (CURSOR_SHOWING) while the cursor is shown.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct CURSORINFO
		{
			public int cbSize;
			public int flags;
			public IntPtr hCursor;
			public POINT ptScreenPos;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
		}

		#endregion

		#region user32

		[DllImport("user32.dll")]
		public static extern bool AnimateWindow(IntPtr hWnd, int dwTime, int dwFlags);

		[DllImport("user32.dll")]
		public static extern bool FlashWindowEx(IntPtr pwfi);

		[DllImport("user32.dll")]
		public static extern bool GetLastInputInfo(LastInputInfo plii);

		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool GetCursorInfo(out CURSORINFO pci);

		[DllImport("user32.dll")]
		public static extern bool DrawIcon(IntPtr hDC, int x, int y, IntPtr hIcon);

		[DllImport("user32.dll")]
		public static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		public static extern bool SetWindowPos(HandleRef hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, SizeFlag uFlags);

		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, uint wParam, uint lParam);

		[DllImport("user32.dll")]
		public static extern bool GetScrollRange(IntPtr hWnd, int nBar, out int lpMinPos, out int lpMaxPos);

		[DllImport("user32.dll")]
		public static extern int GetScrollPos(IntPtr hWnd, int nBar);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		[DllImport("user32.dll")]
		private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

		[DllImport("user32.dll")]
		private static extern bool DestroyIcon(IntPtr hIcon);

		#endregion

		#region kernel32 / shell32

		[DllImport("kernel32.dll")]
		public static extern bool SetProcessWorkingSetSize(IntPtr hProcess, int dwMinimumWorkingSetSize, int dwMaximumWorkingSetSize);

		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		public static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);

		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		private static extern int ExtractIconEx(string lpszFile, int nIconIndex, out IntPtr phiconLarge, out IntPtr phiconSmall, int nIcons);

		#endregion

		#region Helpers

		/// <summary>
		/// Finds a top-level window by its caption, or by its window class when byClassName is set.
		/// Returns IntPtr.Zero when there is none.
		/// </summary>
		public static IntPtr GetWindowHandle(string name, bool byClassName)
		{
			return byClassName ? FindWindow(name, null) : FindWindow(null, name);
		}

		/// <summary>
		/// The clipboard's "HTML Format" text, or an empty string when it holds none.
		/// </summary>
		public static string GetHTMLClipboard(IntPtr handle)
		{
			return Clipboard.GetText(TextDataFormat.Html);
		}

		/// <summary>
		/// Maps each registered file extension (".txt") to its DefaultIcon entry ("file,index").
		/// </summary>
		public static Hashtable GetFileTypeAndIcon()
		{
			Hashtable iconsInfo = new Hashtable();
			RegistryKey root = Registry.ClassesRoot;

			foreach (string keyName in root.GetSubKeyNames())
			{
				if (!keyName.StartsWith("."))
					continue;

				using (RegistryKey extKey = root.OpenSubKey(keyName))
				{
					object fileType = extKey == null ? null : extKey.GetValue(string.Empty);
					if (fileType == null)
						continue;

					using (RegistryKey iconKey = root.OpenSubKey(fileType + "\\DefaultIcon"))
					{
						object icon = iconKey == null ? null : iconKey.GetValue(string.Empty);
						if (icon != null)
							iconsInfo[keyName] = icon.ToString();
					}
				}
			}
			return iconsInfo;
		}

		/// <summary>
		/// Extracts the icon that a DefaultIcon entry ("file,index") names: the large icon or the
		/// small one. Returns null when the file holds no such icon.
		/// </summary>
		public static Icon ExtractIconFromFile(string fileAndIndex, bool isLarge)
		{
			string file = fileAndIndex;
			int index = 0;
			int comma = fileAndIndex.LastIndexOf(',');
			if (comma > 0 && int.TryParse(fileAndIndex.Substring(comma + 1), out index))
				file = fileAndIndex.Substring(0, comma);
			file = Environment.ExpandEnvironmentVariables(file.Trim().Trim('"'));

			IntPtr large, small;
			if (ExtractIconEx(file, index, out large, out small, 1) <= 0)
				return null;

			IntPtr handle = isLarge ? large : small;
			Icon icon = handle == IntPtr.Zero ? null : (Icon)Icon.FromHandle(handle).Clone();
			DestroyIcon(large);
			DestroyIcon(small);
			return icon;
		}

		#endregion

		/// <summary>
		/// A top-level window of another program, moved and sized through its handle.
		/// </summary>
		public class Window
		{
			private readonly IntPtr _handle;

			public Window(IntPtr handle)
			{
				_handle = handle;
			}

			public Window(int handle)
				: this(new IntPtr(handle))
			{
			}

			public Size Size
			{
				get
				{
					RECT r;
					GetWindowRect(_handle, out r);
					return new Size(r.Right - r.Left, r.Bottom - r.Top);
				}
				set { SetWindowPos(new HandleRef(this, _handle), IntPtr.Zero, 0, 0, value.Width, value.Height, SizeFlag.SWP_NOMOVE | SizeFlag.SWP_NOZORDER | SizeFlag.SWP_NOACTIVATE); }
			}

			public Point Location
			{
				get
				{
					RECT r;
					GetWindowRect(_handle, out r);
					return new Point(r.Left, r.Top);
				}
				set { SetWindowPos(new HandleRef(this, _handle), IntPtr.Zero, value.X, value.Y, 0, 0, SizeFlag.SWP_NOSIZE | SizeFlag.SWP_NOZORDER | SizeFlag.SWP_NOACTIVATE); }
			}
		}
	}
}
