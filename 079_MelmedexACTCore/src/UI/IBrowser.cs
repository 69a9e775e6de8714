/*
 * Declares navigation to a named page with a string of arguments.
 */
namespace Melmedex.ACT.Core.UI
{
	public interface IBrowser
	{
		void NavigateToPage(string page, string args);
	}
}
