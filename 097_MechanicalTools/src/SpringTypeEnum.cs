/*
 * Spring types; Unknown is -1, so default(SpringTypeEnum) is LongitudinalSpring. Axial and
 * Torsional are aliases.
 */
namespace MechanicalTools
{
    public enum SpringTypeEnum
    {
        Unknown = -1,
        LongitudinalSpring,
        TorsionalSpring,
        Bushing,
        TensionOnly,
        Axial = LongitudinalSpring,
        Torsional = TorsionalSpring,
    }
}
