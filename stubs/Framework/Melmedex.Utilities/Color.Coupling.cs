// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    public partial class Color
    {
        /// <summary>Components from 0 to 255, alpha last.</summary>
        public Color(float red, float green, float blue, float alpha)
            : this(((uint)red << 24) | ((uint)green << 16) | ((uint)blue << 8) | (uint)alpha)
        {
        }
    }
}
