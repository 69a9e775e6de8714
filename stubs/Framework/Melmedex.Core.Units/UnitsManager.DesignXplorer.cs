// Stand-in of the host framework (see README): written from part 017's calls.
using System;
using System.Linq;

namespace Melmedex.Core.Units
{
    public static partial class UnitsManager
    {
        /// <summary>The unit of the user's unit system for the quantity the unit measures (the unit itself when it measures none known).</summary>
        /// <summary>The factor and offset that turn a value of one unit of the quantity into the other (to = from * factor + offset).</summary>
        public static void GetConversionFactors(string fromUnit, string toUnit, string quantity, out double factor, out double offset)
        {
            offset = ConvertUnit(0, fromUnit, toUnit, quantity);
            factor = ConvertUnit(1, fromUnit, toUnit, quantity) - offset;
        }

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
