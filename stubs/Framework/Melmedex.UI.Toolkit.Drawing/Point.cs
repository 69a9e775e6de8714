// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit.Drawing
{
    /// <summary>A point on the screen, in pixels.</summary>
    public struct Point
    {
        public Point(int x, int y) : this() { X = x; Y = y; }

        public int X { get; set; }
        public int Y { get; set; }
    }
}
