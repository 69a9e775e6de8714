/*
 * Declares a filter that renders itself as a CSS string.
 */
namespace Melmedex.ACT.Core.UI.Style
{
	public interface IFilter
	{
		string CSS();
	}
}
