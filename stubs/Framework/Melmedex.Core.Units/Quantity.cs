// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Globalization;

namespace Melmedex.Core.Units
{
    /// <summary>A value with its unit.</summary>
    [System.Serializable]
    public partial class Quantity
    {
        public Quantity(double value, string unit)
        {
            Value = value;
            Unit = unit ?? "";
        }

        public double Value { get; private set; }
        public string Unit { get; private set; }

        public override string ToString()
        {
            return Unit.Length == 0 ? Value.ToString(CultureInfo.InvariantCulture) : Value.ToString(CultureInfo.InvariantCulture) + " [" + Unit + "]";
        }
    }
}
