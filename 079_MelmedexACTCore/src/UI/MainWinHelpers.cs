/*
 * Declares native imports from the gdiuser32 library. They associate windows with X windows, find
 * an X parent window, fetch the X display and read client rectangles into RECT.
 */
using System;
using System.Runtime.InteropServices;

namespace Melmedex.ACT.Core.UI
{
	public struct RECT
	{
		public int left, top, right, bottom;
	}

	public static class MainWinHelpers
	{
		[DllImport("gdiuser32", SetLastError = true)]
		public static extern long MwGetParentXWindow(long hwnd);

		[DllImport("gdiuser32", SetLastError = true)]
		public static extern bool MwAssociateXWindow(IntPtr hWnd, IntPtr window);

		[DllImport("gdiuser32")]
		public static extern IntPtr MwGetXDisplay();

		[DllImport("gdiuser32")]
		public static extern bool GetClientRect(IntPtr hWnd, out RECT lpRect);
	}
}
