// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>
    /// Migrations of the coupling participant objects saved by older releases of the host. The
    /// stand-in reads only projects it wrote itself, in the current form, so none is registered.
    /// </summary>
    public static partial class SystemCouplingObjectMigrationHandlers
    {
        public static void RegisterObjectRemovalMigrationHandlers(MigrationManager manager, string owner, string migrationScope, Version migrationVersion) { }

        public static void RegisterEntityTypeMigrationsHandlers(MigrationManager manager, string owner, string migrationScope, Version migrationVersion) { }

        public static void RegisterTopologyTypeAndNumberOfComponentsMigrationHandlers(MigrationManager manager, string owner, string migrationScope, Version migrationVersion) { }
    }
}
