// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic
{
    /// <summary>A schematic cell the user selected.</summary>
    public partial interface IComponentSelection
    {
        DataContainerReference Container { get; }

        /// <summary>Whether the cell shows a container that another system's cell owns.</summary>
        bool IsSharingSlave();
    }
}
