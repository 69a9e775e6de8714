// Missing from the first commit: the one-argument conversion its callers use, written from them.
namespace Melmedex.EngineeringData.Core
{
    public static class DatumExtensions
    {
        /// <summary>Converts to a unit, or to a unit system where the datum's unit names the quantity.</summary>
        public static IDatum GetConvertedDatum(this IDatum datum, string requestedUnitOrSystem)
        {
            return datum.GetConvertedDatum(requestedUnitOrSystem, null);
        }

        /// <summary>Sets a value in the unit the datum at index already has (the variable's unit for a new one).</summary>
        public static void SetDatum(this IDataVariable variable, uint index, double value)
        {
            variable.SetDatum(index, value, null, false);
        }
    }
}
