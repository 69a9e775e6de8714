// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.ProjectSchematic;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>A selected cell, known by its container: the selection of the container's own (master) cell.</summary>
    public partial class DataContainerReference : IComponentSelection
    {
        public DataContainerReference Container { get { return this; } }

        public bool IsSharingSlave() { return false; }
    }
}
