// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Addins.Infrastructure.Units.ConsistentUnits
{
    public static partial class UnitFunctionHelpers
    {
        /// <summary>The unit systems of the list that are not built in.</summary>
        public static IEnumerable<string> GetListOfUserDefinedUnitSystems(List<string> unitSystems)
        {
            return unitSystems.Except(ConsistentUnitSystems.ConsistentUnitSystemNames).Where(u => u != "NMM_STANDARD").ToList();
        }

        /// <summary>The stand-in has no beta unit systems: the list stays as it is.</summary>
        public static IEnumerable<string> AddOrRemoveUnitSystemsBasedOnBetaFunctionality(List<string> unitSystems, List<string> allUnitSystems)
        {
            return unitSystems;
        }
    }
}
