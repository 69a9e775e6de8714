// Stand-in of the host framework (see README): written from part 017's calls.
using System.Collections.Generic;

namespace Melmedex.Utilities
{
    public partial class ColorWheel
    {
        /// <summary>A range of hues (degrees), saturations and values (0 to 1) the wheel's colours are taken from.</summary>
        public struct ColorRange
        {
            public float MinH, MaxH, IncH, MinS, MaxS, MinV, MaxV;
        }

        /// <summary>Every hue at full saturation and value, eight apart.</summary>
        public static ColorRange Bright
        {
            get { return new ColorRange { MinH = 0f, MaxH = 360f, IncH = 45f, MinS = 1f, MaxS = 1f, MinV = 1f, MaxV = 1f }; }
        }

        /// <summary>The colours from the range's first hue up to (not including) its last, a hue step apart.</summary>
        public ColorWheel(ColorRange range) : this(Colors(range)) { }

        private static Color[] Colors(ColorRange range)
        {
            var colors = new List<Color>();
            for (float hue = range.MinH; hue < range.MaxH || colors.Count == 0; hue += range.IncH)
            {
                colors.Add(new HSVColor { Hue = hue, Sat = range.MaxS, Val = range.MaxV, Alpha = 1f }.ToRGBA());
                if (range.IncH <= 0f) break;
            }
            return colors.ToArray();
        }
    }

    /// <summary>A colour as hue (degrees), saturation, value and alpha (0 to 1).</summary>
    public class HSVColor
    {
        public float Hue { get; set; }
        public float Sat { get; set; }
        public float Val { get; set; }
        public float Alpha { get; set; }

        public Color ToRGBA()
        {
            float h = ((Hue % 360f) + 360f) % 360f / 60f, c = Val * Sat, x = c * (1f - System.Math.Abs(h % 2f - 1f)), m = Val - c;
            float r = 0f, g = 0f, b = 0f;
            if (h < 1f) { r = c; g = x; } else if (h < 2f) { r = x; g = c; } else if (h < 3f) { g = c; b = x; }
            else if (h < 4f) { g = x; b = c; } else if (h < 5f) { r = x; b = c; } else { r = c; b = x; }
            return new Color(((uint)((r + m) * 255f + 0.5f) << 24) | ((uint)((g + m) * 255f + 0.5f) << 16) | ((uint)((b + m) * 255f + 0.5f) << 8) | (uint)(Alpha * 255f + 0.5f));
        }
    }

    public partial class Color
    {
        public HSVColor ToHSVA()
        {
            float r = Red / 255f, g = Green / 255f, b = Blue / 255f;
            float max = System.Math.Max(r, System.Math.Max(g, b)), min = System.Math.Min(r, System.Math.Min(g, b)), d = max - min;
            float hue = d == 0f ? 0f : max == r ? 60f * (((g - b) / d) % 6f) : max == g ? 60f * ((b - r) / d + 2f) : 60f * ((r - g) / d + 4f);
            return new HSVColor { Hue = (hue + 360f) % 360f, Sat = max == 0f ? 0f : d / max, Val = max, Alpha = Alpha / 255f };
        }
    }
}
