// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class Window
    {
        /// <summary>The host's main window (a form) as a toolkit window, to own dialogs.</summary>
        public static implicit operator Window(System.Windows.Forms.Form form)
        {
            return form == null ? null : new Window();
        }
    }
}
