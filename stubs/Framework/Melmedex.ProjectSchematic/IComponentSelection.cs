// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic
{
    /// <summary>A component (cell) selected in the project schematic.</summary>
    public partial interface IComponentSelection
    {
        /// <summary>The component's entity in the schematic.</summary>
        DataReference Entity { get; }

        /// <summary>Whether the component uses the data of another system's component.</summary>
        bool IsSharingSlave();
    }
}
