/*
 * Lists the four screen corners where a notification can appear.
 */
namespace Melmedex.ACT.Core.UI
{
	public enum NotificationPosition
	{
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}
}
