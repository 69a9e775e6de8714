/*
 * Lists whether toggling happens on a single click or a double click.
 */
namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
	public enum ToggleMode
	{
		Click,
		DblClick
	}
}
