// Stand-in of the host's legacy project migrator (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.WBDBMigrate.DataModel;

namespace Melmedex.WBDBMigrate
{
    /// <summary>An add-in's handler that takes over the items of a legacy project it knows.</summary>
    public delegate void MigrationCallback(WBDB wbdb, IProtectedContext commandContext);
}
