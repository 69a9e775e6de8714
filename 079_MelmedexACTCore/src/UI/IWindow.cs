/*
 * Declares a window state plus a size and location that are read through out parameters and set by
 * value.
 */
namespace Melmedex.ACT.Core.UI
{
	public enum WindowState
	{
		Minimized,
		Maximized,
		Normal
	}

	public interface IWindow
	{
		WindowState WindowState { get; set; }
		void GetSize(out int w, out int h);
		void SetSize(int w, int h);
		void GetLocation(out int x, out int y);
		void SetLocation(int x, int y);
	}
}
