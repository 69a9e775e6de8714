// Stand-in of the host's legacy project migrator (see README): plain working replacement, written from its callers.
namespace Melmedex.WBDBMigrate.DataModel
{
    public partial class MigrationInformation
    {
        public bool IsMigrated { get; set; }
        public string AddinWhoMigrated { get; set; }
    }
}
