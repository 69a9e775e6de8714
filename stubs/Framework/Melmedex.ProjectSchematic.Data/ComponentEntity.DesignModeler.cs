// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class ComponentEntity
    {
        /// <summary>The icon the schematic shows on the cell; null for its template's.</summary>
        [Spec]
        public string IconName;
    }
}
