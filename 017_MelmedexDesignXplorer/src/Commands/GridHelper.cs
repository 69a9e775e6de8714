namespace Melmedex.DesignXplorer.Commands
{
    using System;

    /// <summary>
    /// GridHelper is used to align and snap a set of double values so they match (as perfectly as
    /// possible) a user-defined grid.
    /// </summary>
    internal class GridHelper
    {
        private readonly double _gridinterval;
        private readonly double _range;
        private readonly double _zero;

        /// <summary>
        /// Creates a new instance of GridHelper. The zero target, grid interval, and other properties
        /// are defined by passing in the low, high, zero, and interval values. For example, specifying
        /// 0, 10, 5, and 2 would result in a grid with interval points at -3, -1, 1, 3, 5, 7, 9, 11,
        /// 13 and 15.
        /// </summary>
        /// <param name="lowerbound">Lower bound of your range</param>
        /// <param name="upperbound">Upper bound of your range</param>
        /// <param name="zero">Zero point for your range (e.g. snap to zero)</param>
        /// <param name="gridinterval">Interval between grid points</param>
        public GridHelper(double lowerbound, double upperbound, double zero, double gridinterval)
        {
            // The range only scales the tolerance in IsNotOnGrid; it does not limit where grid
            // points fall.
            _gridinterval = gridinterval;
            _range = upperbound - lowerbound;
            _zero = zero;
        }

        /// <summary>
        /// Reports whether snapping moves the value by more than 1e-10 of the range; a zero range
        /// divides by zero here.
        /// </summary>
        public bool IsNotOnGrid(double value)
        {
            double v = value;
            SnapToGrid(ref v);
            double v2 = Math.Abs(v - value);
            // Example: range 10 gives a tolerance of 1e-9, so 5.0000000001 counts as on the grid.
            if (v2 / _range > 1e-10)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Forces the given double to align to a grid point.
        /// </summary>
        /// <param name="value">Double you want to "snap" to a grid point.</param>
        public void SnapToGrid(ref double value)
        {
            double val = value;

            // Get number of intervals from zero to value, which might not round out to be a whole number.
            double numberOfIntervalsFromZeroToValue = (val - _zero) / _gridinterval;

            // Snap so the numberOfIntervals is a whole number (rounded to the nearest one)
            value = _zero + Math.Round(numberOfIntervalsFromZeroToValue) * _gridinterval;
        }
    }
}
