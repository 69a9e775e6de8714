// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Persistence;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>
    /// Brings a loaded container's coupling participant objects to the current form. The stand-in reads only
    /// projects it wrote itself, in the current form (see SystemCouplingObjectMigrationHandlers): nothing to change.
    /// </summary>
    public static partial class SystemCouplingOnContainerLoadMigrator
    {
        public static void Migrate(PersistenceContext context, DataObjectContainer container) { }
    }
}
