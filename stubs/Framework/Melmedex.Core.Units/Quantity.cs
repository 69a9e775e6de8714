// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Globalization;

namespace Melmedex.Core.Units
{
    /// <summary>A value with its unit, written "5 [m]" (a value without brackets has no unit).</summary>
    public partial class Quantity
    {
        public Quantity(double value, string unit)
        {
            Value = value;
            Unit = unit ?? "";
        }

        public Quantity(string text)
        {
            Quantity parsed = Parse(text);
            Value = parsed.Value;
            Unit = parsed.Unit;
        }

        public double Value { get; private set; }
        public string Unit { get; private set; }

        public static Quantity Parse(string text)
        {
            string trimmed = text.Trim();
            int open = trimmed.IndexOf('[');
            string unit = "";
            if (open >= 0)
            {
                int close = trimmed.IndexOf(']', open);
                if (close < 0) throw new FormatException("No ']' closes the unit of '" + text + "'.");
                unit = trimmed.Substring(open + 1, close - open - 1).Trim();
                trimmed = trimmed.Substring(0, open).Trim();
            }
            return new Quantity(double.Parse(trimmed, NumberStyles.Float, CultureInfo.InvariantCulture), unit);
        }

        public override string ToString()
        {
            string number = Value.ToString("R", CultureInfo.InvariantCulture);
            return Unit.Length == 0 ? number : number + " [" + Unit + "]";
        }
    }
}
