// Stand-in of the host's solver manager library (see README): the analysis domains of a solver, as flags.
using System;

namespace Melmedex.SolverManager.ServerLib
{
    [Flags]
    public enum SolverDomain
    {
        Static = 1,
        Transient = 2,
        Harmonic = 4,
        Modal = 8,
        Buckling = 16,
        ResponseSpectrum = 32,
        RandomVibration = 64,
        ShapeOptimization = 128,
        Explicit = 256,
        All = Static | Transient | Harmonic | Modal | Buckling | ResponseSpectrum | RandomVibration | ShapeOptimization | Explicit
    }
}
