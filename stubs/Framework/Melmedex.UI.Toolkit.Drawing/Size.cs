// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit.Drawing
{
    /// <summary>A width and a height in pixels.</summary>
    public partial struct Size
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
