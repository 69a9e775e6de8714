// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Units
{
    public static partial class UnitsManager
    {
        private static readonly HashSet<string> _suppressed = new HashSet<string>(global::System.StringComparer.OrdinalIgnoreCase);

        /// <summary>A unit system that starts as a copy of the base one.</summary>
        public static void AddUnitSystem(string name, string baseUnitSystem)
        {
            Dictionary<string, string> source;
            _systems[name] = _systems.TryGetValue(baseUnitSystem ?? string.Empty, out source)
                ? new Dictionary<string, string>(source) : new Dictionary<string, string>();
        }

        public static void SetQuantityUnitForUnitSystem(string unitSystem, string quantityName, string unit)
        {
            if (!_systems.ContainsKey(unitSystem)) throw new UnitsManagerException("Unknown unit system '" + unitSystem + "'.");
            _systems[unitSystem][quantityName] = unit;
        }

        /// <summary>A suppressed unit system is not offered to the user; it still converts.</summary>
        public static void SuppressUnitSystem(string unitSystem) { _suppressed.Add(unitSystem); }

        public static bool IsUnitSystemSuppressed(string unitSystem) { return _suppressed.Contains(unitSystem); }

        /// <summary>The unit system's quantities and their units.</summary>
        public static IList<KeyValuePair<string, string>> GetQuantityUnitsForUnitSystem(string unitSystem)
        {
            Dictionary<string, string> system;
            return _systems.TryGetValue(unitSystem ?? string.Empty, out system) ? system.ToList() : new List<KeyValuePair<string, string>>();
        }
    }
}
