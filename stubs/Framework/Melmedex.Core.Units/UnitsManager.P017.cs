// Stand-in of the host framework (see README): written from part 017's calls.
using System;
using System.Linq;

namespace Melmedex.Core.Units
{
    public static partial class UnitsManager
    {
        /// <summary>The unit of the user's unit system for the quantity the unit measures (the unit itself when it measures none known).</summary>
        public static string ToUserUnit(string unit)
        {
            string quantity = GetQuantityNamesForUnit(unit).FirstOrDefault();
            return quantity == null ? unit : GetUserUnitForQuantity(quantity);
        }

        /// <summary>Whether two values differ only by rounding (relative difference under 1e-10).</summary>
        public static bool AreValuesVirtuallyEqual(double a, double b)
        {
            return a == b || Math.Abs(a - b) <= 1e-10 * Math.Max(Math.Abs(a), Math.Abs(b));
        }
    }
}
