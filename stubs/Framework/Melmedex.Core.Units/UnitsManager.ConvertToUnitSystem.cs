// Stand-in of the host's unit manager (Melmedex.Core.Units); the member part 022 calls.
namespace Melmedex.Core.Units
{
    public static partial class UnitsManager
    {
        /// <summary>The value, given in the unit, in the unit that the unit system uses for the quantity.</summary>
        public static double ConvertToUnitSystem(double value, string unit, string unitSystem, string quantityName)
        {
            return ConvertUnit(value, unit, GetQuantityUnitForUnitSystem(unitSystem, quantityName), quantityName);
        }
    }
}
