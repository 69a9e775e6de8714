/*
 * Converts between the host's colour type and CSS strings in both directions, with alpha as 0 to
 * 255 on the host side and 0 to 1 in CSS.
 */
using System;
using System.Globalization;

namespace Melmedex.ACT.Core.UI.Style
{
    public static partial class ColorHelper
    {
        /// <summary>
        /// A host colour as CSS: "#RRGGBB", or "rgba(r,g,b,a)" when it is not opaque.
        /// </summary>
        public static string ColorToString(Melmedex.Utilities.Color color)
        {
            if (color == null)
                return null;
            // The cast keeps only the low 8 bits of Rgba, which are read as the alpha.
            byte alpha = (byte)color.Rgba;
            if (alpha == 255)
                return string.Format("#{0:X2}{1:X2}{2:X2}", color.Red, color.Green, color.Blue);
            // The invariant culture keeps the decimal point a dot; alpha 128 gives about 0.502.
            return string.Format(CultureInfo.InvariantCulture, "rgba({0},{1},{2},{3})", color.Red, color.Green, color.Blue, alpha / 255.0);
        }

        /// <summary>
        /// A host colour from CSS "#RRGGBB", "#RGB" or "rgba(r,g,b,a)".
        /// </summary>
        public static Melmedex.Utilities.Color StringToColor(string css)
        {
            css = css.Trim();
            if (css.StartsWith("rgba(", StringComparison.OrdinalIgnoreCase))
            {
                // Drops "rgba(" and the last character, taken to be ")", which leaves the four
                // comma-separated numbers.
                string[] parts = css.Substring(5, css.Length - 6).Split(',');
                // CSS alpha is scaled back to 0 to 255 and rounded: 0.5 gives 127.5, which
                // Math.Round takes to the even value 128.
                return new Melmedex.Utilities.Color(
                    float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture),
                    float.Parse(parts[2], CultureInfo.InvariantCulture), (float)System.Math.Round(double.Parse(parts[3], CultureInfo.InvariantCulture) * 255));
            }
            string hex = css.TrimStart('#');
            // The short form doubles each digit: "#abc" becomes "aabbcc", which is read as 170,
            // 187, 204, fully opaque.
            if (hex.Length == 3)
                hex = new string(new[] { hex[0], hex[0], hex[1], hex[1], hex[2], hex[2] });
            int rgb = int.Parse(hex, NumberStyles.HexNumber);
            return new Melmedex.Utilities.Color((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF, 255);
        }
    }
}
