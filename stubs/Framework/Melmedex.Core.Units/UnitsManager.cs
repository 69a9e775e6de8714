// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Units
{
    /// <summary>The unit systems the project knows. The stand-in keeps units as written: it has no unit database to reduce them with.</summary>
    public static partial class UnitsManager
    {
        private static readonly List<string> unitSystems = new List<string> { "SI" };

        public static IEnumerable<string> GetUnitSystemNames()
        {
            return unitSystems.ToArray();
        }

        public static void AddUnitSystem(string name)
        {
            if (!unitSystems.Contains(name))
                unitSystems.Add(name);
        }

        /// <summary>The unit string as the unit system writes it.</summary>
        public static string ReduceUnitStringForUnitSystem(string units, string quantityName, string unitSystemName)
        {
            return units;
        }
    }
}
