// Stand-in of the host framework (see README): a value with its unit, written from its callers.
namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        public Quantity(double value, string unit)
        {
            Value = value;
            Unit = unit;
        }

        public double Value { get; }
        public string Unit { get; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Unit) ? Value.ToString(System.Globalization.CultureInfo.InvariantCulture)
                : Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " [" + Unit + "]";
        }
    }
}
