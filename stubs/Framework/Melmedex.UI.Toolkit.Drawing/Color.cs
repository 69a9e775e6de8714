// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit.Drawing
{
    /// <summary>A colour by its red, green and blue parts.</summary>
    public partial struct Color
    {
        public Color(byte r, byte g, byte b) { R = r; G = g; B = b; }

        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }
    }
}
