// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.WBDBMigrate.DataModel
{
    public enum MigrationStatus
    {
        NotMigrated,
        Succeeded,
        RequestedFileNotFound,
        UnknownFailure,
        Success,
        Error,
        CannotMigrateFile,
        Migrated,
        Failed,
        Completed,
        FileNotFound,
        ItemException
    }
}
