// Stand-in of the host's legacy project migrator (see README): plain working replacement, written from its callers.
namespace Melmedex.WBDBMigrate.DataModel
{
    /// <summary>An item of a legacy project, named by its file, with the files that belong to it.</summary>
    public partial class WBProjectItem
    {
        public WBProjectItem(string name)
        {
            Name = name;
            Files = new WBFileList();
            MigrationInformation = new MigrationInformation();
        }

        public string Name { get; private set; }
        public WBFileList Files { get; private set; }
        public MigrationInformation MigrationInformation { get; private set; }
    }
}
