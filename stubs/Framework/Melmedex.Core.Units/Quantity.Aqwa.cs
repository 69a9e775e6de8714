// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        /// <summary>Simple units by their factor to the base unit of their dimension.</summary>
        private static readonly Dictionary<string, KeyValuePair<string, double>> Units = new Dictionary<string, KeyValuePair<string, double>>
        {
            { "m", Dim("L", 1) }, { "mm", Dim("L", 1e-3) }, { "cm", Dim("L", 1e-2) }, { "km", Dim("L", 1e3) },
            { "in", Dim("L", 0.0254) }, { "ft", Dim("L", 0.3048) },
            { "kg", Dim("M", 1) }, { "g", Dim("M", 1e-3) }, { "t", Dim("M", 1e3) }, { "lbm", Dim("M", 0.45359237) },
            { "s", Dim("T", 1) }, { "ms", Dim("T", 1e-3) }, { "min", Dim("T", 60) }, { "hr", Dim("T", 3600) },
            { "N", Dim("F", 1) }, { "kN", Dim("F", 1e3) }, { "MN", Dim("F", 1e6) },
            { "Pa", Dim("P", 1) }, { "kPa", Dim("P", 1e3) }, { "MPa", Dim("P", 1e6) },
            { "rad", Dim("A", 1) }, { "deg", Dim("A", System.Math.PI / 180) }
        };

        private static KeyValuePair<string, double> Dim(string dimension, double factor)
        {
            return new KeyValuePair<string, double>(dimension, factor);
        }

        /// <summary>The value in another unit of the same dimension.</summary>
        public double GetConvertedValue(string unit)
        {
            if (string.IsNullOrEmpty(unit) || unit == Unit)
                return Value;
            KeyValuePair<string, double> from, to;
            if (!Units.TryGetValue(Unit, out from) || !Units.TryGetValue(unit, out to) || from.Key != to.Key)
                throw new ArgumentException("Cannot convert [" + Unit + "] to [" + unit + "].");
            return Value * from.Value / to.Value;
        }

        public Quantity ConvertUnit(string unit)
        {
            return new Quantity(GetConvertedValue(unit), string.IsNullOrEmpty(unit) ? Unit : unit);
        }
    }
}
