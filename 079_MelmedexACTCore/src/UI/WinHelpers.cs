/*
 * Declares user32 imports for reparenting a window, reading its client area into the shared RECT
 * struct, and updating it.
 */
using System;
using System.Runtime.InteropServices;

namespace Melmedex.ACT.Core.UI
{
	public static class WinHelpers
	{
		[DllImport("user32.dll", SetLastError = true)]
		public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

		[DllImport("user32.dll")]
		public static extern bool GetClientRect(IntPtr hWnd, out RECT lpRect);

		[DllImport("user32.dll")]
		public static extern void UpdateWindow(IntPtr hWnd);
	}
}
