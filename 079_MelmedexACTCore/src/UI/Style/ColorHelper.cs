using System;
using System.Globalization;

namespace Melmedex.ACT.Core.UI.Style
{
    /// <summary>
    /// Lighter and darker shades of a CSS color given as #RRGGBB; other colors (named ones) are
    /// returned as they are.
    /// </summary>
    public static partial class ColorHelper
    {
        /// <summary>
        /// Moves each channel the fraction <paramref name="pc"/> (0 to 1) of the way to white.
        /// </summary>
        public static string GetLighterColor(string css, float pc)
        {
            return Shade(css, channel => channel + (255 - channel) * pc);
        }

        /// <summary>
        /// Moves each channel the fraction <paramref name="pc"/> (0 to 1) of the way to black.
        /// </summary>
        public static string GetDarkerColor(string css, float pc)
        {
            return Shade(css, channel => channel * (1 - pc));
        }

        private static string Shade(string css, Func<int, float> shade)
        {
            int rgb;
            if (css == null || css.Length != 7 || css[0] != '#' || !int.TryParse(css.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgb))
                return css;
            Func<int, int> channel = shift => System.Math.Max(0, System.Math.Min(255, (int)System.Math.Round(shade((rgb >> shift) & 0xFF))));
            return "#" + channel(16).ToString("X2") + channel(8).ToString("X2") + channel(0).ToString("X2");
        }
    }
}
