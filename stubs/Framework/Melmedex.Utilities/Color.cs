// Stand-in of the host framework (see README): a colour as packed RGBA, written from its callers.
namespace Melmedex.Utilities
{
    public partial struct Color
    {
        public Color(uint rgba)
        {
            Rgba = rgba;
        }

        public uint Rgba { get; }
    }
}
