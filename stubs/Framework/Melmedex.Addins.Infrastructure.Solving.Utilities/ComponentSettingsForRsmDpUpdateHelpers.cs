// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.Solving.Utilities
{
    /// <summary>Makes the settings a component keeps for design point updates through the remote solve manager.</summary>
    public static partial class ComponentSettingsForRsmDpUpdateHelpers
    {
        public static ComponentSettingsForRsmDpUpdate CreateNewInstance(DataObjectContainer container)
        {
            return new ComponentSettingsForRsmDpUpdate("ComponentSettingsForRsmDpUpdate", container);
        }
    }
}
