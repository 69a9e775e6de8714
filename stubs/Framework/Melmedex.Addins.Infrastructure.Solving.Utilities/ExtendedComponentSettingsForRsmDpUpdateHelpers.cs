// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Solving.Utilities
{
    /// <summary>Creates the entity holding a component's settings for design point updates through the remote solve manager.</summary>
    public static partial class ExtendedComponentSettingsForRsmDpUpdateHelpers
    {
        public static ComponentSettingsForRsmDpUpdate CreateNewInstance(DataObjectContainer container)
        {
            return new ComponentSettingsForRsmDpUpdate("ComponentSettingsForRsmDpUpdate", container);
        }
    }

    [DataEntity("ComponentSettingsForRsmDpUpdate")]
    public partial class ComponentSettingsForRsmDpUpdate : DataObject
    {
        public ComponentSettingsForRsmDpUpdate(string name, DataObjectContainer container) : base(name, container) { }
    }
}
