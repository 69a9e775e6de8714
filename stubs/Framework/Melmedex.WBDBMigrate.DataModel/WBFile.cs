// Stand-in of the host's legacy project migrator (see README): plain working replacement, written from its callers.
namespace Melmedex.WBDBMigrate.DataModel
{
    /// <summary>A file of a legacy project.</summary>
    public partial class WBFile
    {
        public WBFile(string path)
        {
            Path = path;
            MigrationInformation = new MigrationInformation();
        }

        public string Path { get; private set; }
        public MigrationInformation MigrationInformation { get; private set; }
    }
}
