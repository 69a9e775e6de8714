// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public enum MouseButton
    {
        None,
        Left,
        Right,
        Middle
    }

    public partial class MouseEventArgs
    {
        public MouseEventArgs() : this(MouseButton.Left) { }

        public MouseEventArgs(MouseButton button) { Button = button; }

        public MouseButton Button { get; private set; }
    }
}
