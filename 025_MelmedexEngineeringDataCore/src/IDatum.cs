// Missing from the first commit: written from its callers.
// A value with its unit, with unit conversion.
using Melviren.ComponentSystem;

namespace Melmedex.EngineeringData.Core
{
    public partial interface IDatum
    {
        double Value { get; }
        string Unit { get; }
        void SetValue(double value, string unit);
        IDatum GetConvertedDatum(string requestedUnitOrSystem, string quantityType);
        IDatum GetConvertedOffsetDatum(string requestedUnitOrSystem, string quantityType);
        IDatum Clone();
        bool EqualsTo(IDatum DatumObj);
        bool GetLastState(out EnumEDChangedType Status, out string StatusText);
    }
}
