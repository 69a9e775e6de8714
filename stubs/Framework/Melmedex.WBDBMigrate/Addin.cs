// Stand-in of the host's legacy project migrator (see README): plain working replacement, written from its callers.
namespace Melmedex.WBDBMigrate
{
    /// <summary>The legacy migrator add-in; its Manager holds the add-ins' handlers.</summary>
    public partial class Addin
    {
        private static readonly MigrationCallbackManager manager = new MigrationCallbackManager();

        public static MigrationCallbackManager Manager { get { return manager; } }
    }
}
