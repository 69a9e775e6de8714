// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer
{
    /// <summary>The base units of one unit system.</summary>
    public partial class UnitSystemBaseUnitsType
    {
        public UnitSystemBaseUnitsType(UnitSystemType unitSystem) { UnitSystem = unitSystem; }

        public UnitSystemType UnitSystem { get; private set; }
    }
}
