// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    /// <summary>Named colours.</summary>
    public static partial class Palette
    {
        public static Color White { get { return new Color(255, 255, 255, 255); } }
        public static Color Transparent { get { return new Color(0, 0, 0, 0); } }
    }
}
