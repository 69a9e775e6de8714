// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic
{
    public partial interface IComponentSelection
    {
        /// <summary>The selected cell's entity in the schematic.</summary>
        DataReference Entity { get; }
    }
}
