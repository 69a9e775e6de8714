// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class Window
    {
        /// <summary>The host's main window taken as a toolkit window (018's DXDialog: <c>Window window =
        /// MainWindow.Window</c>); a form in general stays explicit (048). Calls passing the host window to
        /// ShowDialog keep one overload through the <see cref="Melmedex.UI.HostWindow"/> ones.</summary>
        public static implicit operator Window(Melmedex.UI.HostWindow window)
        {
            return window == null ? null : new Window();
        }
    }

    public partial class Dialog
    {
        public DialogResult ShowDialog(Melmedex.UI.HostWindow owner) { return ShowDialog(); }
    }
}
