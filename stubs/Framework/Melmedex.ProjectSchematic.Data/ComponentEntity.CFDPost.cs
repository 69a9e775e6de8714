// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Data
{
    /// <summary>A component selected in the schematic is its entity.</summary>
    public partial class ComponentEntity : IComponentSelection
    {
        DataReference IComponentSelection.Entity { get { return GetDataReference(); } }

        public bool IsSharingSlave() { return DataSharing == ComponentShare.Shared; }
    }
}
