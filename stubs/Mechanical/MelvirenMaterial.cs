// Stand-in of the structural editor's material and load interop (see README): plain types with only the members 096/097 call,
// over the in-memory model that the example host builds.

namespace Melmedex.Common.Interop.MelvirenMaterial
{
    public partial interface ILoadVariation
    {
        dynamic Dependents { get; set; }
        uint NumData { get; }
        dynamic PrimaryIndependent { get; set; }
        dynamic UnitSystem { get; set; }
        dynamic Variables { get; set; }
        dynamic getVariableData(object a0, object a1, object a2);
        dynamic isConstant();
        dynamic isFunction<T0>(out T0 a0);
    }

    public partial interface ILoadVariationVariable
    {
    }

    public partial interface IMelvirenBC
    {
        dynamic Type { get; set; }
        dynamic get_DependentUnitString(object a0, object a1);
        dynamic get_LoadVariation(object a0);
    }

    public partial interface IMelvirenShellThicknessInformation
    {
        dynamic getOffset<T1>(object a0, ref T1 a1);
        dynamic getOffsetType<T1>(object a0, ref T1 a1);
    }

    public enum MelvirenBCLVType
    {
        Magnitude
    }

    public enum MelvirenBCType
    {
        BT_UNKNOWN,
        Convection,
        Pressure,
        Temperature
    }

    public enum melvirenBCType_enum
    {
        melvirenBCVar_CONVECTION_BOUNDARIES,
        melvirenBCVar_DIRECTION_BOUNDARIES,
        melvirenBCVar_NONE_BOUNDARIES,
        melvirenBCVar_ROTATIONAL_VELOCITY_BOUNDARIES,
        melvirenBCVar_TEMPERATURE_BOUNDARIES
    }
}
