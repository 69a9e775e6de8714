// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.WBDBMigrate.DataModel
{
    /// <summary>Data of a legacy item kept outside its files.</summary>
    public partial class WBExternalData
    {
        public WBExternalData(string name)
        {
            Name = name;
            MigrationInformation = new MigrationInformation();
        }

        public string Name { get; private set; }
        public MigrationInformation MigrationInformation { get; private set; }
    }
}
