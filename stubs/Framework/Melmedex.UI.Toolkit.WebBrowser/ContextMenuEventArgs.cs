// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit.WebBrowser
{
    /// <summary>The arguments of the web view's context menu: a handler cancels it to keep the page's menu away.</summary>
    public class ContextMenuEventArgs : System.EventArgs
    {
        public bool Cancel { get; set; }
    }
}
