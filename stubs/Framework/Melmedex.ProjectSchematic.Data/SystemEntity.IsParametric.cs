// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class SystemEntity
    {
        /// <summary>Whether the system is a parametric one (its template's IsParametric: the design-exploration systems).</summary>
        [Spec]
        public bool IsParametric;
    }
}
