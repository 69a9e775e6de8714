// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.Units.ConsistentUnits
{
    /// <summary>The unit systems whose units are consistent for solvers.</summary>
    public static partial class ConsistentUnitSystems
    {
        public static readonly IEnumerable<string> ConsistentUnitSystemNames = new[] { "SI", "NMM" };

        public enum Group { Consistent, UserDefined }
    }
}
