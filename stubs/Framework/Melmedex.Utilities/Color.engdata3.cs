// Stand-in of the host framework (see README): written from the EngineeringData chart generators.
namespace Melmedex.Utilities
{
    public partial class Color
    {
        /// <summary>A colour from its alpha, red, green and blue components (0 to 255).</summary>
        public static Color FromARGB(byte alpha, byte red, byte green, byte blue)
        {
            return new Color(((uint)red << 24) | ((uint)green << 16) | ((uint)blue << 8) | alpha);
        }

        /// <summary>A colour from its packed value, as the constructor takes it.</summary>
        public static Color FromARGB(uint packed)
        {
            return new Color(packed);
        }
    }
}
