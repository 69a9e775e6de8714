// Stand-in of the host charting library (see README): written from part 017's calls.
using Melmedex.Utilities;

namespace Melmedex.Graphics.Data
{
    /// <summary>Colours along a scale from 0 to 1: linear between the colours given, spread evenly over it.</summary>
    public class ColorMap
    {
        private readonly Color[] colors;

        public ColorMap(Color[] colors) { this.colors = colors; }

        public Color Calculate(double fraction)
        {
            if (colors.Length == 1) return colors[0];
            double position = System.Math.Max(0.0, System.Math.Min(1.0, fraction)) * (colors.Length - 1);
            int i = System.Math.Min((int)position, colors.Length - 2);
            double t = position - i;
            Color a = colors[i], b = colors[i + 1];
            return new Color(((uint)Mix(a.Red, b.Red, t) << 24) | ((uint)Mix(a.Green, b.Green, t) << 16) | ((uint)Mix(a.Blue, b.Blue, t) << 8) | Mix(a.Alpha, b.Alpha, t));
        }

        private static uint Mix(byte a, byte b, double t) { return (uint)System.Math.Round(a + (b - a) * t); }
    }
}
