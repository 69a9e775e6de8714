// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Globalization;

namespace Melmedex.Core.Units
{
    /// <summary>A value with its unit.</summary>
    [System.Serializable]
    public partial class Quantity
    {
        public Quantity(double value) : this(value, (string)null) { }

        public Quantity(double value, string unit)
        {
            Value = value;
            Unit = unit;
        }

        /// <summary>Parses "value unit", for example "273.15 K"; a bare number has no unit.</summary>
        public Quantity(string text)
        {
            string[] parts = (text ?? string.Empty).Trim().Split(new[] { ' ' }, 2);
            Value = double.Parse(parts[0], CultureInfo.InvariantCulture);
            Unit = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        }

        public double Value { get; private set; }
        public string Unit { get; private set; }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture) + (string.IsNullOrEmpty(Unit) ? string.Empty : " [" + Unit + "]");
        }
    }
}
