// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A control of the host's GUI. The stand-in draws nothing: a control only remembers whether it was raised.</summary>
    public partial class Control
    {
        private System.Windows.Forms.Form form;

        public bool IsInFront { get; private set; }

        /// <summary>The host's main window (a form) as a toolkit window.</summary>
        public static explicit operator Control(System.Windows.Forms.Form form)
        {
            if (form == null) return null;
            Window window = new Window();
            ((Control)window).form = form;
            return window;
        }

        public void BringToFront()
        {
            IsInFront = true;
            if (form != null) form.BringToFront();
        }

        /// <summary>Runs the delegate on the window's thread; a control without a window runs it on the caller's.</summary>
        public object Invoke(System.Delegate method, params object[] arguments)
        {
            return form != null ? form.Invoke(method, arguments) : method.DynamicInvoke(arguments);
        }
    }
}
