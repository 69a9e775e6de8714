// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.WBDBMigrate.DataModel;

namespace Melmedex.WBDBMigrate
{
    public partial class MigrationCallbackManager
    {
        private readonly List<MigrationCallback> postCallbacks = new List<MigrationCallback>();

        /// <summary>Runs once every add-in has taken over its items, to join what they made.</summary>
        public void RegisterPostCallback(MigrationCallback callback) { postCallbacks.Add(callback); }

        public void PostMigrate(WBDB wbdb, IProtectedContext context)
        {
            foreach (MigrationCallback callback in postCallbacks.ToList()) callback(wbdb, context);
        }

        public WBProjectItems GetItemsByExtension(ref WBDB wbdb, string extension)
        {
            return GetItemsByExtension(ref wbdb, extension, false);
        }

        public WBFileList GetFiles(ref WBDB wbdb, WBProjectItem item)
        {
            return GetFiles(ref wbdb, item, false);
        }

        /// <summary>The items of that type.</summary>
        public WBProjectItems GetItems(ref WBDB wbdb, string type)
        {
            WBProjectItems items = new WBProjectItems();
            items.AddRange(wbdb.Items.Where(i => i.Type == type));
            return items;
        }

        public WBProjectItem GetParent(ref WBDB wbdb, WBProjectItem item)
        {
            return item.Parent;
        }

        public WBProjectItems GetChildren(ref WBDB wbdb, WBProjectItem item)
        {
            WBProjectItems items = new WBProjectItems();
            items.AddRange(wbdb.Items.Where(i => i.Parent == item));
            return items;
        }

        public WBExternalDataSet GetExternalData(ref WBDB wbdb, WBProjectItem item, bool includeMigrated)
        {
            WBExternalDataSet set = new WBExternalDataSet();
            set.AddRange(item.ExternalData.Where(d => includeMigrated || !d.MigrationInformation.IsMigrated));
            return set;
        }
    }
}
