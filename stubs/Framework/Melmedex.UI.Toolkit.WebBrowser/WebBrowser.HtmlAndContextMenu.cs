// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit.WebBrowser
{
    public delegate void ContextMenuEventDelegate(object sender, ContextMenuEventArgs args);

    public partial class WebBrowser
    {
        /// <summary>The page shown, as HTML text (null shows an empty page).</summary>
        public string Html { get; set; }

        /// <summary>Raised before the page's context menu shows; a handler cancels it to keep it away.</summary>
        public event ContextMenuEventDelegate ContextMenu;

        /// <summary>Raises ContextMenu as a right click on the page would; true where the menu shows.</summary>
        public bool ShowContextMenu()
        {
            ContextMenuEventArgs args = new ContextMenuEventArgs();
            if (ContextMenu != null) ContextMenu(this, args);
            return !args.Cancel;
        }

        /// <summary>Runs the delegate for the browser's thread: the stand-in has no window thread, so it runs on the caller's, at once.</summary>
        public object BeginInvoke(System.Delegate method, object[] arguments)
        {
            return method.DynamicInvoke(arguments);
        }
    }
}
