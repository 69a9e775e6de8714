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

        /// <summary>Parses "value unit", for example "273.15 K"; a bare number has no unit.</summary>
        public Quantity(string text)
        {
            string[] parts = (text ?? string.Empty).Trim().Split(new[] { ' ' }, 2);
            Value = double.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture);
            Unit = parts.Length > 1 ? parts[1].Trim() : string.Empty;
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
