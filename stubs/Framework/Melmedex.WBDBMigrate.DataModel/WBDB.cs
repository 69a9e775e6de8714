// Stand-in of the host's legacy project migrator (see README): plain working replacement, written from its callers.
namespace Melmedex.WBDBMigrate.DataModel
{
    /// <summary>A legacy project database: its items.</summary>
    public partial class WBDB
    {
        public WBDB() { Items = new WBProjectItems(); }

        public WBProjectItems Items { get; private set; }
    }
}
