// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class Window
    {
        /// <summary>The host's main window (a form) as a toolkit window, to own dialogs (explicit, so that calls that take
        /// the form as an object or window handle keep their overloads).</summary>
        public static explicit operator Window(System.Windows.Forms.Form form)
        {
            return form == null ? null : new Window();
        }
    }
}
