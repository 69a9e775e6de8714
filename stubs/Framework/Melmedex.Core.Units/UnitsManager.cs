// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Units
{
    /// <summary>
    /// The units the stand-in knows: each with its quantity name and its factor to the SI unit of
    /// that quantity. A unit it does not know throws UnitsManagerException.
    /// </summary>
    public static partial class UnitsManager
    {
        private static readonly Dictionary<string, KeyValuePair<string, double>> units = new Dictionary<string, KeyValuePair<string, double>>
        {
            { "m", Unit("Length", 1) }, { "cm", Unit("Length", 0.01) }, { "mm", Unit("Length", 0.001) }, { "in", Unit("Length", 0.0254) }, { "ft", Unit("Length", 0.3048) },
            { "m^2", Unit("Area", 1) }, { "mm^2", Unit("Area", 1e-6) }, { "m^3", Unit("Volume", 1) },
            { "kg", Unit("Mass", 1) }, { "g", Unit("Mass", 0.001) }, { "lbm", Unit("Mass", 0.45359237) },
            { "s", Unit("Time", 1) }, { "min", Unit("Time", 60) }, { "h", Unit("Time", 3600) },
            { "N", Unit("Force", 1) }, { "kN", Unit("Force", 1000) }, { "lbf", Unit("Force", 4.4482216152605) },
            { "Pa", Unit("Pressure", 1) }, { "kPa", Unit("Pressure", 1000) }, { "MPa", Unit("Pressure", 1e6) }, { "psi", Unit("Pressure", 6894.757293168) },
            { "kg m^-3", Unit("Density", 1) }, { "J", Unit("Energy", 1) }, { "W", Unit("Power", 1) },
        };

        private static KeyValuePair<string, double> Unit(string quantity, double factor) { return new KeyValuePair<string, double>(quantity, factor); }

        /// <summary>The quantity names a unit can be of; empty for no unit (a dimensionless value).</summary>
        public static List<string> GetQuantityNamesForUnit(string unit)
        {
            if (string.IsNullOrWhiteSpace(unit)) return new List<string>();
            return new List<string> { Find(unit).Key };
        }

        /// <summary>The unit to show for the quantity in the unit system; the unit itself once it is known.</summary>
        public static string ReduceUnitStringForUnitSystem(string unit, string quantityName, string unitSystem)
        {
            Find(unit);
            return unit;
        }

        /// <summary>A value in one unit given in another unit of the same quantity.</summary>
        public static double Convert(double value, string fromUnit, string toUnit)
        {
            if (string.IsNullOrWhiteSpace(fromUnit) || string.IsNullOrWhiteSpace(toUnit) || fromUnit == toUnit) return value;
            var from = Find(fromUnit);
            var to = Find(toUnit);
            if (from.Key != to.Key) throw new UnitsManagerException("The units " + fromUnit + " and " + toUnit + " are not of the same quantity.");
            return value * from.Value / to.Value;
        }

        private static KeyValuePair<string, double> Find(string unit)
        {
            KeyValuePair<string, double> found;
            if (!units.TryGetValue(unit.Trim(), out found)) throw new UnitsManagerException("The unit " + unit + " is unknown.");
            return found;
        }
    }
}
