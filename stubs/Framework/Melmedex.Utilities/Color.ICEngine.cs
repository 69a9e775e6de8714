// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    public partial class Color
    {
        private byte? alpha;

        /// <summary>Opacity from 0 to 255; setting it changes this colour only.</summary>
        public byte Alpha { get { return alpha ?? (byte)Rgba; } set { alpha = value; } }
    }

    /// <summary>Named colours; each call gives a new colour.</summary>
    public static partial class Palette
    {
        public static Color Black { get { return new Color(0, 0, 0, 255); } }
        public static Color Maroon { get { return new Color(128, 0, 0, 255); } }
        public static Color DarkRed { get { return new Color(139, 0, 0, 255); } }
        public static Color DarkMagenta { get { return new Color(139, 0, 139, 255); } }
        public static Color Aqua { get { return new Color(0, 255, 255, 255); } }
        public static Color Azure { get { return new Color(240, 255, 255, 255); } }
        public static Color DeepSkyBlue { get { return new Color(0, 191, 255, 255); } }
    }
}
