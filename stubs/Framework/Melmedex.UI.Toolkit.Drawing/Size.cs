// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit.Drawing
{
    /// <summary>A size on the screen, in pixels.</summary>
    public struct Size
    {
        public Size(int width, int height) : this() { Width = width; Height = height; }

        public int Width { get; set; }
        public int Height { get; set; }
    }
}
