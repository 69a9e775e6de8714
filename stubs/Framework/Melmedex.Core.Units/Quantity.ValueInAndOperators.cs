// Stand-in of the host framework (see README): quantity arithmetic, written from its callers (096).
using System;
using System.Linq;

namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        /// <summary>The sum in the first one's unit (the second converted to it).</summary>
        public static Quantity operator +(Quantity left, Quantity right)
        {
            double rightValue = string.Equals(left.Unit ?? "", right.Unit ?? "", StringComparison.Ordinal)
                ? right.Value : UnitsManager.ConvertUnit(right.Value, right.Unit, left.Unit, UnitsManager.GetQuantityNamesForUnit(right.Unit).FirstOrDefault());
            return new Quantity(left.Value + rightValue, left.Unit);
        }

        /// <summary>The product, its unit the two units written side by side ("mm^2" for a unit times itself).</summary>
        public static Quantity operator *(Quantity left, Quantity right)
        {
            string l = left.Unit ?? "", r = right.Unit ?? "";
            string unit = l == r && l != "" ? l + "^2" : (l + " " + r).Trim();
            return new Quantity(left.Value * right.Value, unit);
        }

        private double ValueIn(string unit)
        {
            return string.Equals(Unit ?? "", unit ?? "", StringComparison.Ordinal)
                ? Value : UnitsManager.ConvertUnit(Value, Unit, unit, UnitsManager.GetQuantityNamesForUnit(Unit).FirstOrDefault());
        }

        public static bool operator <(Quantity left, Quantity right) { return left.Value < right.ValueIn(left.Unit); }

        public static bool operator >(Quantity left, Quantity right) { return left.Value > right.ValueIn(left.Unit); }

        public static bool operator <=(Quantity left, Quantity right) { return left.Value <= right.ValueIn(left.Unit); }

        public static bool operator >=(Quantity left, Quantity right) { return left.Value >= right.ValueIn(left.Unit); }

        public static Quantity operator -(Quantity quantity)
        {
            return new Quantity(-quantity.Value, quantity.Unit);
        }

        public static Quantity operator /(Quantity quantity, double divisor)
        {
            return new Quantity(quantity.Value / divisor, quantity.Unit);
        }
    }
}
