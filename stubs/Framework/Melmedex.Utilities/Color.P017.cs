// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Utilities
{
    public partial class Color
    {
        /// <summary>The colour as packed RGBA (alpha in the low byte).</summary>
        public uint ToUInt() { return Rgba; }
    }
}
