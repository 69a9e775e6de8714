// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Linq;

namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        /// <summary>The difference in the first one's unit (the second converted to it).</summary>
        public static Quantity operator -(Quantity left, Quantity right)
        {
            double rightValue = string.Equals(left.Unit ?? "", right.Unit ?? "", StringComparison.Ordinal)
                ? right.Value : UnitsManager.ConvertUnit(right.Value, right.Unit, left.Unit, UnitsManager.GetQuantityNamesForUnit(right.Unit).FirstOrDefault());
            return new Quantity(left.Value - rightValue, left.Unit);
        }
    }
}
