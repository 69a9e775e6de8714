// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Solving.Utilities
{
    /// <summary>Creates the entity holding a component's settings for design point updates through the remote solve manager.</summary>
    public static partial class ExtendedComponentSettingsForRsmDpUpdateHelpers
    {
        public static ExtendedComponentSettingsForRsmDpUpdate CreateNewInstance(DataObjectContainer container)
        {
            return new ExtendedComponentSettingsForRsmDpUpdate("ExtendedComponentSettingsForRsmDpUpdate", container);
        }
    }

    [DataEntity("ExtendedComponentSettingsForRsmDpUpdate")]
    public partial class ExtendedComponentSettingsForRsmDpUpdate : Melmedex.Addins.Infrastructure.Solving.Data.ExtendedComponentSettingsForRsmDpUpdateEntity
    {
        public ExtendedComponentSettingsForRsmDpUpdate(string name, DataObjectContainer container) : base(name, container) { }
    }
}
