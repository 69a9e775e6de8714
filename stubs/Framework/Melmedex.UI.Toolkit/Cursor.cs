// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.UI.Toolkit
{
    /// <summary>The mouse pointer: its look and place on the screen.</summary>
    public static partial class Cursor
    {
        public static Cursors Current { get; set; }
        public static Point Position { get; set; }
    }

    public enum Cursors
    {
        Default,
        Busy,
        Wait = Busy
    }
}
