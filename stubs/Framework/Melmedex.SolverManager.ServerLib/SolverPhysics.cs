// Stand-in of the host's solver manager library (see README): the physics a solver handles, as flags.
using System;

namespace Melmedex.SolverManager.ServerLib
{
    [Flags]
    public enum SolverPhysics
    {
        None = 0,
        Structural = 1,
        Thermal = 2,
        Electric = 4,
        Magnetic = 8,
        Fluid = 16,
        Acoustic = 32,
        Any = Structural | Thermal | Electric | Magnetic | Fluid | Acoustic
    }
}
