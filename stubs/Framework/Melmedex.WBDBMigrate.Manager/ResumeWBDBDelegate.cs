// Stand-in of the host's legacy project migrator (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.WBDBMigrate.DataModel;

namespace Melmedex.WBDBMigrate.Manager
{
    /// <summary>The name some add-ins give the migration handler (MigrationCallback).</summary>
    public delegate void ResumeWBDBDelegate(WBDB wbdb, IProtectedContext commandContext);
}
