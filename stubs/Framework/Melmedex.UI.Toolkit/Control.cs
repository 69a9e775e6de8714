// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A control of the host's GUI. The stand-in draws nothing: a control only remembers whether it was raised.</summary>
    public partial class Control
    {
        public bool IsInFront { get; private set; }

        public void BringToFront() { IsInFront = true; }

        /// <summary>Runs the delegate for the control's thread; the stand-in has no GUI thread and runs it on the caller's.</summary>
        public object Invoke(System.Delegate method, params object[] arguments) { return method.DynamicInvoke(arguments); }
    }
}
