// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Globalization;

namespace Melmedex.Core.Units
{
    /// <summary>A value with its unit.</summary>
    public partial class Quantity
    {
        public Quantity(double value) : this(value, (string)null) { }

        public Quantity(double value, string unit)
        {
            Value = value;
            Unit = unit;
        }

        public double Value { get; private set; }
        public string Unit { get; private set; }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture) + (string.IsNullOrEmpty(Unit) ? string.Empty : " [" + Unit + "]");
        }
    }
}
