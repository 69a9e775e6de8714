// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    public static partial class Palette
    {
        public static Color Beige { get { return new Color(245, 245, 220, 255); } }
        public static Color Blue { get { return new Color(0, 0, 255, 255); } }
        public static Color DarkBlue { get { return new Color(0, 0, 139, 255); } }
        public static Color DarkGray { get { return new Color(169, 169, 169, 255); } }
        public static Color Gray { get { return new Color(128, 128, 128, 255); } }
        public static Color Green { get { return new Color(0, 128, 0, 255); } }
        public static Color OrangeRed { get { return new Color(255, 69, 0, 255); } }
        public static Color PaleVioletRed { get { return new Color(219, 112, 147, 255); } }
        public static Color PowderBlue { get { return new Color(176, 224, 230, 255); } }
        public static Color Tomato { get { return new Color(255, 99, 71, 255); } }
        public static Color Turquoise { get { return new Color(64, 224, 208, 255); } }
    }
}
