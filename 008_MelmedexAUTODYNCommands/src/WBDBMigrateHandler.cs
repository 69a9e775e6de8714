/*
 * Imports legacy AUTODYN files from a WBDB during migration. Each ".ad" item with exactly one
 * unmigrated file is passed to the legacy import command. Both the file and the item are then
 * marked as migrated by "AUTODYN", so later passes skip them.
 */
using Melmedex.Core.Commands;
using Melmedex.WBDBMigrate.DataModel;

namespace Melmedex.AUTODYN.Commands
{
    class WBDBMigrateHandler
    {
        public void doWBDBMigrate(WBDB wbdb, IProtectedContext commandContext)
        {
            WBProjectItems ADitems = Melmedex.WBDBMigrate.Addin.Manager.GetItemsByExtension(ref wbdb, ".ad", false);
            if (ADitems.Count <= 0)
                return;

            foreach(WBProjectItem item in ADitems)
            {
                WBFileList files = Melmedex.WBDBMigrate.Addin.Manager.GetFiles(ref wbdb, item, true);
                // Items with zero files, several files, or an already migrated file are left
                // unchanged.
                if(files.Count == 1 && files[0].MigrationInformation.IsMigrated == false)
                {
                    string path = files[0].Path;
                    ImportLegacyDatabaseInvoker.InvokeAndWait(commandContext, path);
                    files[0].MigrationInformation.IsMigrated = true;
                    files[0].MigrationInformation.AddinWhoMigrated = "AUTODYN";
                    
                    item.MigrationInformation.IsMigrated = true;
                    item.MigrationInformation.AddinWhoMigrated = "AUTODYN";
                }
            }

            return;
        }
    }
}
