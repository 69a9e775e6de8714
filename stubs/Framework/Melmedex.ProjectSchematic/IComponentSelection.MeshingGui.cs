// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.ProjectSchematic
{
    public partial interface IComponentSelection
    {
        /// <summary>The properties of the system the selected cell belongs to (PhysicsType, SolverType, ...).</summary>
        Dictionary<string, List<string>> GetSystemProperties();
    }
}
