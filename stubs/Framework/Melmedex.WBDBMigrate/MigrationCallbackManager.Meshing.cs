// Stand-in of the host's legacy project migrator (see README): plain working replacement, written from its callers.
using System;
using System.IO;
using System.Linq;
using Melmedex.WBDBMigrate.DataModel;

namespace Melmedex.WBDBMigrate
{
    public partial class MigrationCallbackManager
    {
        /// <summary>Registers a handler given under another delegate type of the same signature.</summary>
        public void RegisterCallback(Delegate callback)
        {
            RegisterCallback((MigrationCallback)Delegate.CreateDelegate(typeof(MigrationCallback), callback.Target, callback.Method));
        }

        /// <summary>The items of that type; migrated ones only when asked.</summary>
        public WBProjectItems GetItems(ref WBDB wbdb, string type, bool includeMigrated)
        {
            WBProjectItems items = new WBProjectItems();
            items.AddRange(GetItems(ref wbdb, type).Where(i => includeMigrated || !i.MigrationInformation.IsMigrated));
            return items;
        }

        public WBProjectItems GetChildren(ref WBDB wbdb, WBProjectItem item, bool includeMigrated)
        {
            WBProjectItems items = new WBProjectItems();
            items.AddRange(GetChildren(ref wbdb, item).Where(i => includeMigrated || !i.MigrationInformation.IsMigrated));
            return items;
        }

        /// <summary>The items the item depends on: its parent, the parent's parent, and so on.</summary>
        public WBProjectItems GetUpstreamItems(ref WBDB wbdb, WBProjectItem item)
        {
            WBProjectItems items = new WBProjectItems();
            for (WBProjectItem parent = item.Parent; parent != null && !items.Contains(parent); parent = parent.Parent)
                items.Add(parent);
            return items;
        }

        /// <summary>The files of all items named with the extension; migrated ones only when asked.</summary>
        public WBFileList GetFilesByExtension(ref WBDB wbdb, string extension, bool includeMigrated)
        {
            WBFileList files = new WBFileList();
            files.AddRange(wbdb.Items.SelectMany(i => i.Files).Where(f =>
                string.Equals(Path.GetExtension(f.Path), extension, StringComparison.OrdinalIgnoreCase)
                && (includeMigrated || !f.MigrationInformation.IsMigrated)));
            return files;
        }
    }
}
