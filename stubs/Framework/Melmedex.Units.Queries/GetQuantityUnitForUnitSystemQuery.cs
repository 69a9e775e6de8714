// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.Units;

namespace Melmedex.Units.Queries
{
    /// <summary>The unit a unit system gives a quantity.</summary>
    public static partial class GetQuantityUnitForUnitSystemQuery
    {
        public static string InvokeAndWait(IQueryContext context, string UnitSystem, string Quantity)
        {
            return InvokeAndWait(UnitSystem, Quantity);
        }

        public static string InvokeAndWait(string UnitSystem, string Quantity)
        {
            return UnitsManager.GetQuantityUnitForUnitSystem(UnitSystem, Quantity);
        }
    }
}
