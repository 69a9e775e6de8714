// Stand-in of the host's legacy project migrator (see README): plain working replacement, written from its callers.
using Melmedex.WBDBMigrate.DataModel;

namespace Melmedex.WBDBMigrate
{
    public partial class Addin
    {
        public static partial class Manager
        {
            public static WBProjectItems GetChildren(ref WBDB wbdb, WBProjectItem item, bool includeMigrated) { return manager.GetChildren(ref wbdb, item, includeMigrated); }
            public static WBFileList GetFilesByExtension(ref WBDB wbdb, string extension, bool includeMigrated) { return manager.GetFilesByExtension(ref wbdb, extension, includeMigrated); }
        }
    }
}
