// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.ObjectModel;
using Melmedex.Core.Units;

namespace Melmedex.UI
{
    public static partial class OptionsHelper
    {
        /// <summary>The units of a quantity (an error for a quantity the units table lacks).</summary>
        public static ReadOnlyCollection<string> GetQuantityUnits(string quantityName)
        {
            ReadOnlyCollection<string> units = UnitsManager.GetQuantityUnits(quantityName);
            if (units.Count == 0) throw new UnitsManagerException("No quantity " + quantityName);
            return units;
        }

        /// <summary>The unit of a quantity in the user's unit system; empty when the system has none for it.</summary>
        public static string GetProjectUnit(string quantityName)
        {
            try
            {
                return UnitsManager.GetQuantityUnitForUnitSystem(UnitsManager.GetUserUnitSystem(), quantityName);
            }
            catch (System.ArgumentException)
            {
                return string.Empty;
            }
        }
    }
}
