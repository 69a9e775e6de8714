// Stand-in of the host's solver manager library (see README).
using System.Collections.Generic;

namespace Melmedex.SolverManager.ServerLib
{
    public partial interface ISolverManager
    {
        IEnumerable<MetaProperty> GetSupportedProperties(string category, string solver, SolverPhysics physics, SolverDomain domain);
    }
}
