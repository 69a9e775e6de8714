/*
 * Symmetry kinds; Unknown is 0 and so the default, while Symmetry and Antisymmetry alias Symmetric
 * and AntiSymmetric.
 */
namespace MechanicalTools
{
    public enum SymmetryTypeEnum
    {
        Unknown,
        Symmetric,
        AntiSymmetric,
        EvenPeriodic,
        OddPeriodic,
        Cyclic,
        LinearPeriodic,
        Symmetry = Symmetric,
        Antisymmetry = AntiSymmetric,
    }
}
