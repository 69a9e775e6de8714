namespace Melmedex.MultiphysicsCoupling.Core.Chart
{

    /// <summary>
    /// This class contains the chart utilities.
    /// </summary>
    public static class ChartUtilities
    {
        /// <summary>
        /// Palette entries, in the order they are used when a chart assigns line colours;
        /// ColorPallette indexes depend on this order.
        /// </summary>
        internal static class Colors
        {
            internal static readonly Melmedex.Utilities.Color RED = new Melmedex.Utilities.Color(255, 0, 0);
            internal static readonly Melmedex.Utilities.Color GREEN = new Melmedex.Utilities.Color(0, 255, 0);
            internal static readonly Melmedex.Utilities.Color BLUE = new Melmedex.Utilities.Color(0, 0, 255);
            internal static readonly Melmedex.Utilities.Color PURPLE = new Melmedex.Utilities.Color(255, 0, 255);
            internal static readonly Melmedex.Utilities.Color BLACK = new Melmedex.Utilities.Color(0, 0, 0);
            internal static readonly Melmedex.Utilities.Color ORANAGE4 = new Melmedex.Utilities.Color(139, 90, 0);
            internal static readonly Melmedex.Utilities.Color CYAN = new Melmedex.Utilities.Color(0, 255, 255);
            internal static readonly Melmedex.Utilities.Color DARKGREEN = new Melmedex.Utilities.Color(0, 100, 0);
            internal static readonly Melmedex.Utilities.Color ORANGE = new Melmedex.Utilities.Color(255, 165, 0);
            internal static readonly Melmedex.Utilities.Color YELLOW = new Melmedex.Utilities.Color(255, 255, 0);
        }

        /// <summary>
        /// A list of the colors to use
        /// </summary>
        internal static System.Collections.Generic.List<Melmedex.Utilities.Color> ColorPallette = new System.Collections.Generic.List<Melmedex.Utilities.Color> { Colors.RED, Colors.GREEN, Colors.BLUE, Colors.PURPLE,
Colors.BLACK, Colors.ORANAGE4, Colors.CYAN, Colors.DARKGREEN, Colors.ORANGE, Colors.YELLOW
        };
        /// <summary>
        /// Looks up the unique color at the given index.
        /// </summary>
        /// <param name="lineIndex">The index in the list of lines</param>
        /// <returns>Color at index</returns>
        public static int UniqueColor(int lineIndex)
        {
            int result;
            // Wraps around so any non-negative line index maps onto the palette; with ten colours,
            // line 12 gets index 2. A negative lineIndex gives a negative result.
            result = lineIndex % ColorPallette.Count;

            return result;
        }

        /// <summary>
        /// Gets color at index.
        /// </summary>
        /// <param name="colorIndex">Color index</param>
        /// <returns>Color object</returns>
        public static System.Collections.Generic.IEnumerable<Melmedex.Utilities.Color> GetColor(int colorIndex)
        {
            // Throws when colorIndex is negative or not below the palette size, so callers pass a
            // value from UniqueColor or FirstValueNotInList.
            return new System.Collections.Generic.List<Melmedex.Utilities.Color>() { ColorPallette[colorIndex] };
        }

        /// <summary>
        /// Method will give the first index of the value not present in the given list passed
        /// </summary>
        /// <param name="currList"> Current color index list</param>
        /// <param name="maxValue">max Value</param>
        /// <returns>First value not in the list</returns>
        public static int FirstValueNotInList(System.Collections.Generic.List<int> currList, int maxValue)
        {
            // Checks 0 through maxValue inclusive and returns the smallest index not already used,
            // so a gap left by a removed line is filled before new indexes.
            for (int iIndex = 0; iIndex <= maxValue; iIndex++)
            {
                int currvalue = currList.IndexOf(iIndex);
                if (currvalue == -1)
                {
                    return iIndex;
                }
            }

            // Reached only when every value up to maxValue is taken; then it falls back to cycling
            // by list size, which may repeat an index already in use.
            return currList.Count % ColorPallette.Count;
        }

        /// <summary>
        /// Gets the color index matching color
        /// </summary>
        /// <param name="currColor"> Current color</param>
        /// <returns>Color index</returns>
        public static int GetMatchingColorIndex(Melmedex.Utilities.Color currColor)
        {
            // Matching relies on the Color type's equality; a colour not in the palette yields -1,
            // which callers must handle before indexing.
            if (ColorPallette.Contains(currColor))
            {
                return ColorPallette.IndexOf(currColor);
            }

            return -1;
        }

        /// <summary>
        /// Calculates axis range.
        /// </summary>
        /// <param name="scale">Scale</param>
        /// <param name="min">Minimum</param>
        /// <param name="max">Maximum</param>
        /// <param name="applyPadding">Apply padding</param>
        /// <param name="rangeMin">Range minimum</param>
        /// <param name="rangeMax">Range maximum</param>
        public static void CalculateAxisRange(DataObjects.Scale scale, double min, double max,
            bool applyPadding, out double rangeMin, out double rangeMax)
        {
            rangeMin = 0.0;
            rangeMax = 1.0;

            // Log scales map each bound to sign(v)*log(|v|) so negative values still plot; zero
            // stays zero. Example: CommonLog with min -100, max 1000 gives -2 and 3.
            switch (scale)
            {
                case DataObjects.Scale.Linear:
                    rangeMin = min;
                    rangeMax = max;
                    break;

                case DataObjects.Scale.CommonLog:
                    // Values with magnitude below 1 give a log of the opposite sign, so rangeMin
                    // can end up above rangeMax, for example min 0.01 gives 2 while max 1 gives 0.
                    rangeMin = (min == 0.0) ? min : System.Math.Sign(min) * System.Math.Log10(System.Math.Abs(min));
                    rangeMax = (max == 0.0) ? max : System.Math.Sign(max) * System.Math.Log10(System.Math.Abs(max));
                    break;

                case DataObjects.Scale.NaturalLog:
                    rangeMin = (min == 0.0) ? min : System.Math.Sign(min) * System.Math.Log(System.Math.Abs(min));
                    rangeMax = (max == 0.0) ? max : System.Math.Sign(max) * System.Math.Log(System.Math.Abs(max));
                    break;

                default:
                    // Any scale added to DataObjects.Scale needs its own case here, or axis range
                    // calculation throws.
                    throw new System.NotImplementedException();
            }

            double padding = 0.0;
            // Equal raw bounds would give a zero-width axis, so a fixed padding of 1 is applied
            // even when applyPadding is false; e.g. min = max = 5 on Linear gives 4 to 6.
            if (max == min)
            {
                padding = 1.0;
            }
            else if (applyPadding)
            {
                // Five percent of the transformed span on each side; a Linear range of 0 to 200
                // becomes -10 to 210.
                padding = 0.05 * (rangeMax - rangeMin);
            }

            rangeMin = rangeMin - padding;
            rangeMax = rangeMax + padding;
        }
    }
}
