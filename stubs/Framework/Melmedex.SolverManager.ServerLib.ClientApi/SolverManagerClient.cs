// Stand-in of the host's solver manager client (see README): the solver manager is a server of the host that
// is not here, so no solver is registered and no property is reported as supported.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.SolverManager.ServerLib.ClientApi
{
    public partial class SolverManagerClient : ISolverManager
    {
        public static ISolverManager Instance { get; } = new SolverManagerClient();

        public IEnumerable<MetaProperty> GetSupportedProperties(string category, string solver, SolverPhysics physics, SolverDomain domain)
        {
            return Enumerable.Empty<MetaProperty>();
        }
    }
}
