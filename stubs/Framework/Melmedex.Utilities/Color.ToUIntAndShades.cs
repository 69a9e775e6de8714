// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Utilities
{
    public partial class Color
    {
        /// <summary>The colour as packed RGBA (alpha in the low byte).</summary>
        public uint ToUInt() { return Rgba; }

        /// <summary>The colour with its red, green and blue darkened by the fraction given (0: the same, 1: black); alpha kept.</summary>
        public static Color darker(Color color, float fraction)
        {
            float keep = 1f - fraction;
            return new Color(((uint)(color.Red * keep) << 24) | ((uint)(color.Green * keep) << 16) | ((uint)(color.Blue * keep) << 8) | (color.Rgba & 0xFF));
        }

        /// <summary>The colour with the opacity given (0: transparent, 1: opaque).</summary>
        public static Color translucent(Color color, float opacity)
        {
            return new Color((color.Rgba & 0xFFFFFF00u) | (uint)(opacity * 255f));
        }
    }
}
