// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Solving.Utilities
{
    /// <summary>Whether a component is updated with the design points sent to the remote solve manager.</summary>
    [DataEntity("ComponentSettingsForRsmDpUpdate")]
    public partial class ComponentSettingsForRsmDpUpdate : DataObject
    {
        public ComponentSettingsForRsmDpUpdate(string name, DataObjectContainer container) : base(name, container) { }

        [Spec] public bool UpdateViaRsm;
    }
}
