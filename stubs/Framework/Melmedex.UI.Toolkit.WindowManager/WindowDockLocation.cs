// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Toolkit.WindowManager
{
    public enum WindowDockLocation
    {
        Left,
        Right,
        Top,
        Bottom
    }
}
