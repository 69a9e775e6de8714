// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class Window
    {
        /// <summary>The window is about to close: a derived window may keep it open.</summary>
        protected virtual void OnBeforeClose(WindowCloseEventArgs args) { }

        /// <summary>The window closed.</summary>
        protected virtual void OnClosed() { }
    }
}
