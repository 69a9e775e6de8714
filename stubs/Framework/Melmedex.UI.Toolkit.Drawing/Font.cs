// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit.Drawing
{
    /// <summary>A font by family and size in points.</summary>
    public partial class Font
    {
        public Font(string family, float size)
        {
            Family = family;
            Size = size;
        }

        public string Family { get; private set; }
        public float Size { get; private set; }
    }
}
