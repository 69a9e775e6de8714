// Stand-in of the host framework (see README): plain working replacement, written from its callers.
// Compound units are written as the host writes them, factors separated by spaces, each a unit name with
// an optional power ("J kg^-1 K^-1", "rev min^-1"). A lone temperature unit converts with its offset;
// inside a compound unit it is a difference.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        // name -> (factor to SI, offset to SI, dimension vector: m, kg, s, K, rad, A)
        private static readonly Dictionary<string, Tuple<double, double, int[]>> Factors = new Dictionary<string, Tuple<double, double, int[]>>
        {
            { "m", U(1, 1, 0, 0, 0, 0) }, { "cm", U(0.01, 1, 0, 0, 0, 0) }, { "mm", U(0.001, 1, 0, 0, 0, 0) },
            { "in", U(0.0254, 1, 0, 0, 0, 0) }, { "ft", U(0.3048, 1, 0, 0, 0, 0) }, { "µm", U(1e-6, 1, 0, 0, 0, 0) },
            { "kg", U(1, 0, 1, 0, 0, 0) }, { "t", U(1000, 0, 1, 0, 0, 0) }, { "tonne", U(1000, 0, 1, 0, 0, 0) }, { "slug", U(14.593902937, 0, 1, 0, 0, 0) }, { "g", U(0.001, 0, 1, 0, 0, 0) }, { "lb", U(0.45359237, 0, 1, 0, 0, 0) }, { "lbm", U(0.45359237, 0, 1, 0, 0, 0) },
            { "s", U(1, 0, 0, 1, 0, 0) }, { "min", U(60, 0, 0, 1, 0, 0) }, { "hr", U(3600, 0, 0, 1, 0, 0) },
            { "K", U(1, 0, 0, 0, 1, 0) }, { "C", U(1, 0, 0, 0, 1, 0, 273.15) }, { "F", U(5.0 / 9.0, 0, 0, 0, 1, 0, 459.67 * 5.0 / 9.0) }, { "R", U(5.0 / 9.0, 0, 0, 0, 1, 0) },
            { "radian", U(1, 0, 0, 0, 0, 1) }, { "rad", U(1, 0, 0, 0, 0, 1) }, { "degree", U(System.Math.PI / 180, 0, 0, 0, 0, 1) }, { "rev", U(2 * System.Math.PI, 0, 0, 0, 0, 1) },
            { "Pa", U(1, -1, 1, -2, 0, 0) }, { "kPa", U(1000, -1, 1, -2, 0, 0) }, { "bar", U(1e5, -1, 1, -2, 0, 0) }, { "psi", U(6894.757293168, -1, 1, -2, 0, 0) },
            { "J", U(1, 2, 1, -2, 0, 0) }, { "kJ", U(1000, 2, 1, -2, 0, 0) }, { "BTU", U(1055.05585262, 2, 1, -2, 0, 0) },
            { "W", U(1, 2, 1, -3, 0, 0) }, { "kW", U(1000, 2, 1, -3, 0, 0) }, { "HP", U(745.69987158, 2, 1, -3, 0, 0) },
            { "N", U(1, 1, 1, -2, 0, 0) }, { "µN", U(1e-6, 1, 1, -2, 0, 0) }, { "dyne", U(1e-5, 1, 1, -2, 0, 0) }, { "lbf", U(4.4482216152605, 1, 1, -2, 0, 0) },
            { "MPa", U(1e6, -1, 1, -2, 0, 0) }, { "erg", U(1e-7, 2, 1, -2, 0, 0) }, { "mJ", U(1e-3, 2, 1, -2, 0, 0) }, { "mW", U(1e-3, 2, 1, -3, 0, 0) }, { "pJ", U(1e-12, 2, 1, -2, 0, 0) }, { "pW", U(1e-12, 2, 1, -3, 0, 0) }, { "%", U(0.01, 0, 0, 0, 0, 0) },
            { "A", U(1, 0, 0, 0, 0, 0, 0, 1) }, { "T", U(1, 0, 1, -2, 0, 0, 0, -1) },
            { "V", U(1, 2, 1, -3, 0, 0, 0, -1) }, { "ohm", U(1, 2, 1, -3, 0, 0, 0, -2) },
        };

        private static Tuple<double, double, int[]> U(double factor, int m, int kg, int s, int k, int rad, double offset = 0, int a = 0)
        {
            return Tuple.Create(factor, offset, new[] { m, kg, s, k, rad, a });
        }

        /// <summary>The value in another unit of the same dimensions, either unit a product of powers of units.</summary>
        internal double GetCompoundConvertedValue(string unit)
        {
            double fromFactor, fromOffset, toFactor, toOffset;
            int[] fromDim = Parse(Unit, out fromFactor, out fromOffset);
            int[] toDim = Parse(unit, out toFactor, out toOffset);
            for (int i = 0; i < fromDim.Length; i++)
                if (fromDim[i] != toDim[i])
                    throw new ArgumentException("Cannot convert [" + Unit + "] to [" + unit + "].");
            return (Value * fromFactor + fromOffset - toOffset) / toFactor;
        }

        /// <summary>Whether the two units, each a product of powers of units, are of the same dimensions.</summary>
        internal static bool SameDimensions(string unit, string other)
        {
            double factor, offset;
            try { return Parse(unit, out factor, out offset).SequenceEqual(Parse(other, out factor, out offset)); }
            catch (ArgumentException) { return false; }
        }

        private static int[] Parse(string unit, out double factor, out double offset)
        {
            int[] dim = new int[6];
            factor = 1;
            offset = 0;
            string[] parts = (unit ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string part in parts)
            {
                int hat = part.IndexOf('^');
                string name = hat < 0 ? part : part.Substring(0, hat);
                int power = hat < 0 ? 1 : int.Parse(part.Substring(hat + 1), CultureInfo.InvariantCulture);
                Tuple<double, double, int[]> u;
                if (!Factors.TryGetValue(name, out u))
                    throw new ArgumentException("Unknown unit '" + name + "' in '" + unit + "'");
                factor *= System.Math.Pow(u.Item1, power);
                for (int i = 0; i < dim.Length; i++)
                    dim[i] += u.Item3[i] * power;
                if (parts.Length == 1 && power == 1)
                    offset = u.Item2;
            }
            return dim;
        }
    }
}
