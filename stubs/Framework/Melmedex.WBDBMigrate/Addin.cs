// Stand-in of the host's legacy project migrator (see README): plain working replacement, written from its callers.
using Melmedex.WBDBMigrate.DataModel;

namespace Melmedex.WBDBMigrate
{
    /// <summary>The legacy migrator add-in; its Manager holds the add-ins' handlers.</summary>
    public partial class Addin
    {
        private static readonly MigrationCallbackManager manager = new MigrationCallbackManager();

        /// <summary>The handlers' manager; its members are called on the type, as a static class's.</summary>
        public static partial class Manager
        {
            public static MigrationCallbackManager Instance { get { return manager; } }
            public static void RegisterPostCallback(MigrationCallback callback) { manager.RegisterPostCallback(callback); }
            public static WBProjectItems GetItemsByExtension(ref WBDB wbdb, string extension) { return manager.GetItemsByExtension(ref wbdb, extension); }
            public static WBProjectItems GetItemsByExtension(ref WBDB wbdb, string extension, bool includeMigrated) { return manager.GetItemsByExtension(ref wbdb, extension, includeMigrated); }
            public static WBFileList GetFiles(ref WBDB wbdb, WBProjectItem item) { return manager.GetFiles(ref wbdb, item); }
            public static WBFileList GetFiles(ref WBDB wbdb, WBProjectItem item, bool includeMigrated) { return manager.GetFiles(ref wbdb, item, includeMigrated); }
            public static WBProjectItems GetItems(ref WBDB wbdb, string type) { return manager.GetItems(ref wbdb, type); }
            public static WBProjectItem GetParent(ref WBDB wbdb, WBProjectItem item) { return manager.GetParent(ref wbdb, item); }
            public static WBProjectItems GetChildren(ref WBDB wbdb, WBProjectItem item) { return manager.GetChildren(ref wbdb, item); }
            public static WBExternalDataSet GetExternalData(ref WBDB wbdb, WBProjectItem item, bool includeMigrated) { return manager.GetExternalData(ref wbdb, item, includeMigrated); }
        }
    }
}
