// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.WBDBMigrate.DataModel;

namespace Melmedex.WBDBMigrate
{
    public partial class Addin
    {
        public static partial class Manager
        {
            public static void RegisterCallback(global::Melmedex.WBDBMigrate.Manager.ResumeWBDBDelegate callback) { manager.RegisterCallback(new MigrationCallback(callback)); }

            /// <summary>The items of that type; migrated ones only when asked.</summary>
            public static WBProjectItems GetItems(ref WBDB wbdb, string type, bool includeMigrated)
            {
                WBProjectItems items = new WBProjectItems();
                items.AddRange(wbdb.Items.Where(i => i.Type == type && (includeMigrated || !i.MigrationInformation.IsMigrated)));
                return items;
            }

            /// <summary>The items of that type, whatever their migration state; migrated ones only when asked.</summary>
            public static WBProjectItems GetAllItems(ref WBDB wbdb, string type, bool includeMigrated)
            {
                return GetItems(ref wbdb, type, includeMigrated);
            }

            /// <summary>The items the item takes its data from: its parent and theirs.</summary>
            public static WBProjectItems GetUpstreamItems(ref WBDB wbdb, WBProjectItem item)
            {
                WBProjectItems items = new WBProjectItems();
                for (WBProjectItem parent = item.Parent; parent != null; parent = parent.Parent) items.Add(parent);
                return items;
            }
        }
    }

}
