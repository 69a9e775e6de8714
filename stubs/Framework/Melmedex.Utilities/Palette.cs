// Stand-in of the host framework (see README): plain working replacement, written from its callers.

namespace Melmedex.Utilities
{
    /// <summary>Named colours.</summary>
    public static partial class Palette
    {
        public static readonly Color White = new Color(255, 255, 255);
        public static readonly Color WhiteSmoke = new Color(245, 245, 245);
        public static readonly Color Yellow = new Color(255, 255, 0);
        public static readonly Color Gray = new Color(128, 128, 128);
        public static readonly Color Black = new Color(0, 0, 0);
    }
}
