// Stand-in of the host's legacy project migrator (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.WBDBMigrate.DataModel;

namespace Melmedex.WBDBMigrate
{
    /// <summary>Runs every registered handler over a legacy project, and answers their questions about it.</summary>
    public partial class MigrationCallbackManager
    {
        private readonly List<MigrationCallback> callbacks = new List<MigrationCallback>();

        public void RegisterCallback(MigrationCallback callback) { callbacks.Add(callback); }

        public void Migrate(WBDB wbdb, IProtectedContext context)
        {
            foreach (MigrationCallback callback in callbacks.ToList()) callback(wbdb, context);
        }

        /// <summary>The items named with the extension; migrated ones only when asked.</summary>
        public WBProjectItems GetItemsByExtension(ref WBDB wbdb, string extension, bool includeMigrated)
        {
            WBProjectItems items = new WBProjectItems();
            items.AddRange(wbdb.Items.Where(i => string.Equals(Path.GetExtension(i.Name), extension, StringComparison.OrdinalIgnoreCase)
                && (includeMigrated || !i.MigrationInformation.IsMigrated)));
            return items;
        }

        /// <summary>The item's files; migrated ones only when asked.</summary>
        public WBFileList GetFiles(ref WBDB wbdb, WBProjectItem item, bool includeMigrated)
        {
            WBFileList files = new WBFileList();
            files.AddRange(item.Files.Where(f => includeMigrated || !f.MigrationInformation.IsMigrated));
            return files;
        }
    }
}
