// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Preference
{
    /// <summary>A colour preference: its red, green and blue channels (0 to 255).</summary>
    public partial class Color
    {
        public Color(int red, int green, int blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        public int Red { get; private set; }
        public int Green { get; private set; }
        public int Blue { get; private set; }
    }
}
