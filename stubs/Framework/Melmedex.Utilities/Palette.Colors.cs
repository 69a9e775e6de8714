// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    public static partial class Palette
    {
        public static Color WhiteSmoke { get { return new Color(245, 245, 245, 255); } }
        public static Color Yellow { get { return new Color(255, 255, 0, 255); } }
    }
}
