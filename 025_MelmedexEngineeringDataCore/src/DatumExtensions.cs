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
    }
}
