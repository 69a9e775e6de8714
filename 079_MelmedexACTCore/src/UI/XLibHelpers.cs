/*
 * Declares the libX11 import that unmaps a window on a display.
 */
using System.Runtime.InteropServices;

namespace Melmedex.ACT.Core.UI
{
	public static class XLibHelpers
	{
		[DllImport("libX11")]
		public static extern void XUnmapWindow(System.IntPtr display, System.IntPtr w);
	}
}
