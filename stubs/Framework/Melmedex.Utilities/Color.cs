// Stand-in of the host framework (see README): a colour as packed RGBA, written from its callers.
namespace Melmedex.Utilities
{
    public partial class Color
    {
        public Color(uint rgba)
        {
            Rgba = rgba;
        }

        /// <summary>Components from 0 to 255.</summary>
        public Color(float red, float green, float blue)
            : this(((uint)red << 24) | ((uint)green << 16) | ((uint)blue << 8))
        {
        }

        /// <summary>Opaque black, its components set one by one (031).</summary>
        public Color() : this(0xFFu) { }

        public uint Rgba { get; private set; }
        public byte Red { get { return (byte)(Rgba >> 24); } set { Rgba = (Rgba & 0x00FFFFFFu) | ((uint)value << 24); } }
        public byte Green { get { return (byte)(Rgba >> 16); } set { Rgba = (Rgba & 0xFF00FFFFu) | ((uint)value << 16); } }
        public byte Blue { get { return (byte)(Rgba >> 8); } set { Rgba = (Rgba & 0xFFFF00FFu) | ((uint)value << 8); } }
    }
}
