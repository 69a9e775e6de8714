using Melmedex.ACT.Core.Utilities;

namespace Melmedex.ACT.Core.UI.Style
{
    /// <summary>
    /// Represents a color.
    /// </summary>
    public class ColorStyle
    {
        /// <summary>
        /// Transparent color.
        /// </summary>
        public static readonly ColorStyle Transparent = new ColorStyle("transparent");

        /// <summary>
        /// Black color.
        /// </summary>
        public static readonly ColorStyle Black = new ColorStyle(0, 0, 0);

        /// <summary>
        /// White color.
        /// </summary>
        public static readonly ColorStyle White = new ColorStyle(255, 255, 255);

        /// <summary>
        /// Red color.
        /// </summary>
        public static readonly ColorStyle Red = new ColorStyle(255, 0, 0);

        /// <summary>
        /// Green color.
        /// </summary>
        public static readonly ColorStyle Green = new ColorStyle(0, 255, 0);

        /// <summary>
        /// Blue color.
        /// </summary>
        public static readonly ColorStyle Blue = new ColorStyle(0, 0, 255);

        /// <summary>
        /// Yellow color.
        /// </summary>
        public static readonly ColorStyle Yellow = new ColorStyle(255, 255, 0);

        /// <summary>
        /// Cyan color.
        /// </summary>
        public static readonly ColorStyle Cyan = new ColorStyle(0, 255, 255);

        /// <summary>
        /// Purple color.
        /// </summary>
        public static readonly ColorStyle Purple = new ColorStyle(255, 0, 255);

        /// <summary>
        /// The color represented by a CSS string.
        /// </summary>
        public string CSS = "";

        /// <summary>
        /// Build a color from the Red, Green and Blue components.
        /// </summary>
        /// <param name="r">The red component.</param>
        /// <param name="g">The green component.</param>
        /// <param name="b">The blue component.</param>
        public ColorStyle(int r, int g, int b)
        {
            // "X2" gives two upper-case hex digits per channel, e.g. (255, 128, 0) gives
            // "#FF8000". Values above 255 give more digits and negative values give eight, so
            // callers must keep each component within 0 to 255.
            CSS = "#" + r.ToString("X2") + g.ToString("X2") + b.ToString("X2");
        }

        /// <summary>
        /// Basic constructor using a CSS string.
        /// </summary>
        /// <param name="color">A CSS string.</param>
        public ColorStyle(string color)
        {
            // The string is stored as given with no validation, so named colors such as
            // "transparent" are allowed.
            CSS = color;
        }

        /// <summary>
        /// Produces a slightly lighter version of this color.
        /// </summary>
        /// <param name="pc">Percentage of lightness.</param>
        /// <returns>A lighter color.</returns>
        public ColorStyle Lighter(float pc)
        {
            // The result is a new instance, so shared static colors such as White are never
            // changed.
            return new ColorStyle(ColorHelper.GetLighterColor(CSS, pc));
        }

        /// <summary>
        /// Produces a slightly darker version of this color.
        /// </summary>
        /// <param name="pc">Percentage of darkeness.</param>
        /// <returns>A darker color.</returns>
        public ColorStyle Darker(float pc)
        {
            return new ColorStyle(ColorHelper.GetDarkerColor(CSS, pc));
        }
    }
}
