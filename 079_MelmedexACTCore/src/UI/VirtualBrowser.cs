/*
 * Implements IBrowser with no effect: navigation does nothing, Html reads as empty, and writes are
 * discarded.
 */
namespace Melmedex.ACT.Core.UI
{
    public class VirtualBrowser : IBrowser
    {
        public void NavigateToPage(string page, string args)
        {
        }

        public string Html
        {
            get { return ""; }
            set { }
        }
    }
}
