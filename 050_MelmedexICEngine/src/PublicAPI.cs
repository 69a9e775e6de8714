/*
 * Declares two public enums, InitializationMethods with three choices and CasePrecision with
 * Single or Double.
 */
using Melmedex.Core.Commands;

namespace Melmedex.ICEngine
{
    public enum InitializationMethods
    {
        ProgramControlled,
        SolverControlled,
        ProvideInitialSolution
    }

    public enum CasePrecision
    {
        Single,
        Double
    }
}
