// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    public static partial class Palette
    {
        public static Color Red { get { return new Color(255, 0, 0, 255); } }
    }
}
