// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer
{
    /// <summary>The base units of one unit system.</summary>
    public partial class UnitSystemBaseUnitsType
    {
        public UnitSystemBaseUnitsType(UnitSystemType unitSystem) { UnitSystem = unitSystem; }

        public UnitSystemType UnitSystem { get; private set; }
        public string Length { get; set; }
        public string Time { get; set; }
        public string Mass { get; set; }
        public string Luminance { get; set; }
        public string Angle { get; set; }
        public string SolidAngle { get; set; }
        public string Temperature { get; set; }
        public string ChemicalAmount { get; set; }
        public string Current { get; set; }
    }
}
