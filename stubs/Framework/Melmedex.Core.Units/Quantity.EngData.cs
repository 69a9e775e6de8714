// Stand-in of the host framework (see README): plain working replacement, written from the EngineeringData callers.
using System;

namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        /// <summary>Compares the two values in the same unit (the other converted to this one's).</summary>
        public int CompareTo(Quantity other)
        {
            double otherValue = string.Equals(Unit ?? "", other.Unit ?? "", StringComparison.Ordinal)
                ? other.Value : UnitsManager.ConvertUnit(other.Value, other.Unit, Unit, System.Linq.Enumerable.FirstOrDefault(UnitsManager.GetQuantityNamesForUnit(other.Unit)));
            return Value.CompareTo(otherValue);
        }
    }
}
