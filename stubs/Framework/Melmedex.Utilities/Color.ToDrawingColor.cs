// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    public partial class Color
    {
        /// <summary>The colour as the host's windows draw it.</summary>
        public static implicit operator System.Drawing.Color(Color color)
        {
            return System.Drawing.Color.FromArgb(color.Red, color.Green, color.Blue);
        }
    }
}
