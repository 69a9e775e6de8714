/*
 * Holds the chart palette: fixed colours are built from red, green, blue and alpha components on a
 * 0–255 scale, gradient colours are interpolated from two end colours, and NextColorFiltered draws
 * from a ColorWheel while skipping reserved colours.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// The colours of the DesignXplorer charts: the default curve colours, the grays of filled and
    /// outlined areas, the red-to-blue gradient of sweeps and samples, and the colours of each kind of
    /// point.
    /// </summary>
    public static class ChartColors
    {
        public static readonly Color[] DefaultColorArray = ColorWheel.BrightPastel;

        /// <summary>
        /// Built once, when the class is first initialised; ToArray runs the lazy sequence, giving
        /// eight colours with red at index 0 and blue at index 7.
        /// </summary>
        public static readonly Color[] GradientColorsArray = GradientRedBlue.Generate(8).ToArray();

        public static readonly Color[] LightGrayArray = { new Color(211f, 211f, 211f, 255f) };

        public static readonly Color[] DarkGrayArray = { new Color(105f, 105f, 105f, 255f) };

        /// <summary>
        /// Each getter builds a new Color on every read rather than caching one.
        /// </summary>
        public static Color CandidatePointsTypeColor { get { return new Color(255f, 165f, 0f, 255f); } }

        public static Color CustomCandidatePointsTypeColor { get { return new Color(255f, 0f, 255f, 255f); } }

        public static Color StartingPointTypeColor { get { return new Color(0f, 128f, 0f, 255f); } }

        public static Color FeasibleSamplesColor { get { return new Color(0f, 0f, 255f, 255f); } }

        public static Color UnfeasibleSamplesColor { get { return new Color(255f, 0f, 0f, 255f); } }

        public static Color DarkGray { get { return DarkGrayArray[0]; } }

        /// <summary>
        /// FeasibleColor and UnfeasibleColor return the same values as the sample colours.
        /// </summary>
        public static Color FeasibleColor { get { return FeasibleSamplesColor; } }

        public static Color UnfeasibleColor { get { return UnfeasibleSamplesColor; } }

        public static Color ConstraintColor { get { return new Color(255f, 99f, 71f, 255f); } }

        public static Color TargetColor { get { return new Color(0f, 100f, 0f, 255f); } }

        public static Color HistoryColor { get { return new Color(65f, 105f, 225f, 255f); } }

        public static Color LeftExpressionColor { get { return new Color(0f, 0f, 255f, 255f); } }

        public static Color RightExpressionColor { get { return new Color(255f, 0f, 0f, 255f); } }

        /// <summary>From red to blue.</summary>
        public static Gradient GradientRedBlue { get { return new Gradient(new Color(255f, 0f, 0f, 255f), new Color(0f, 0f, 255f, 255f)); } }

        /// <summary>The wheel's next colour that is not reserved for something else.</summary>
        public static Color NextColorFiltered(ColorWheel wheel, Color[] reservedColors)
        {
            Color color = wheel.Next();
            // Colours are compared by their packed Rgba value. The retry count is capped at the
            // BrightPastel length, so if every wheel colour is reserved, the loop ends and returns
            // the last colour drawn.
            for (int i = 0; i < ColorWheel.BrightPastel.Length && reservedColors.Any(c => c.Rgba == color.Rgba); i++)
            {
                color = wheel.Next();
            }
            return color;
        }

        /// <summary>Colours evenly spaced from one colour to another.</summary>
        public class Gradient
        {
            private readonly Color _from;
            private readonly Color _to;

            public Gradient(Color from, Color to)
            {
                _from = from;
                _to = to;
            }

            public IEnumerable<Color> Generate(uint count)
            {
                for (uint i = 0; i < count; i++)
                {
                    // Spreads t evenly from 0 to 1; with count 8 and i 3, t is 3/7, about 0.43. A
                    // count of 1 gives t 0 (only the from colour), and a count of 0 yields
                    // nothing.
                    float t = count > 1 ? (float)i / (count - 1) : 0f;
                    // The top three bytes of Rgba are blended into the first three components,
                    // while alpha stays fixed at 255.
                    yield return new Color(Mix(_from.Rgba >> 24, _to.Rgba >> 24, t), Mix(_from.Rgba >> 16, _to.Rgba >> 16, t),
                        Mix(_from.Rgba >> 8, _to.Rgba >> 8, t), 255f);
                }
            }

            private static float Mix(uint a, uint b, float t)
            {
                // The cast to float comes before the subtraction so that b below a gives a
                // negative step instead of a wrapped uint. For example, a 255, b 0 and t 3/7 give
                // 255 − 255·3/7 ≈ 145.7.
                return (a & 0xFF) + ((float)(b & 0xFF) - (a & 0xFF)) * t;
            }
        }
    }
}
