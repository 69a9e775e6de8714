using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.Commands;
using static Melmedex.WBDBMigrate.Addin;
using Melmedex.WBDBMigrate.DataModel;
using System.IO;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// This is an internal class that migrates legacy Simulation data held in a WBDB.
    /// </summary>
    class WBDBMigrate
    {
        private IProtectedContext context;
        private List<DataContainerReference> legacyResumeCreatedContainers;
        private List<DataReference> legacyResumeCreatedMasterSystems;

        /// <summary>
        /// A null wbdb returns before the context or the result lists are set, so those fields keep
        /// whatever an earlier call left in them.
        /// </summary>
        public void doWBDBMigrate(WBDB wbdb, IProtectedContext commandContext)
        {
            // Check if the wbdb is valid
            if (wbdb == null)
            {
                return;
            }
            // Sets the context to that passed into this method
            context = commandContext;

            //Setup a few lists that will be populated with values that will be transferred to in the migration info classes when we migrate the migatrion information.
            //This will allow us to transfer the tree nodes that existed in the old database into the new tree.
            legacyResumeCreatedContainers = new List<DataContainerReference>();
            // Both lists are also reset for each file; they are filled only by a successful import,
            // so a file that fails or is skipped has empty lists.
            legacyResumeCreatedMasterSystems = new List<DataReference>();

            //Get a list of the objectsthis addin owns. If there are multiple items of the same type, then multiple nodes in the tree will need to be updated.
            WBProjectItems items = Manager.GetItems(ref wbdb, "Simulation", true);

            //If there are un-migrated Fem Systems upstream and you are not the Fem Modeler addin, then don't migrate.
            if (UnProcessedFemSystemUpstream(wbdb, items))
            {
                // Nothing at all is migrated while any parent FEModeler item is still unmigrated.
                return;
            }
            //For each object in items, call the Legacy Database import command
            foreach (WBProjectItem itemData in items)
            {
                //Get a list of the file object for this Simulation Data Source
                WBFileList files = Manager.GetFiles(ref wbdb, itemData);
                foreach (WBFile file in files)
                {
                    // The extension match ignores case, so a file ending in ".DSDB" is imported too.
                    if (file.Path.EndsWith(".dsdb", StringComparison.OrdinalIgnoreCase))
                    {
                        //If the file status has not already been identified as Migrated, perform the actual migration. This is necessary because multiple systems persist XML data, and only one addin will own that data
                        DataReference output = null;
                        legacyResumeCreatedMasterSystems = new List<DataReference>();
                        legacyResumeCreatedContainers = new List<DataContainerReference>();
                        // A file already marked as migrated is not imported again, and its
                        // migration information is left as it is.
                        if (!file.MigrationInformation.IsMigrated)
                        {
                            //If the file does not exist, mark it as a file not found migration case.
                            if (File.Exists(file.Path))
                            {
                                //Call the legacy import meta file command. Catch the exceptions and processed containers to get transfer to the migration file info class later.
                                try
                                {
                                    // On an exception the two lists are emptied.
                                    output = ImportLegacyDatabaseInvoker.InvokeAndWait(context , file.Path, false, null /* custom filter */);
                                    legacyResumeCreatedMasterSystems = DataModelHelper.GetProperty<List<DataReference>>(context, output, "createdMasterSystems");
                                    legacyResumeCreatedContainers = DataModelHelper.GetProperty<List<DataContainerReference>>(context, output, "processedContainers");
                                }
                                catch (Exception)
                                {
                                    itemData.MigrationInformation.Status = MigrationStatus.ItemException;
                                    legacyResumeCreatedMasterSystems = new List<DataReference>();
                                    legacyResumeCreatedContainers = new List<DataContainerReference>();
                                }
                            }
                            else
                            {
                                // A missing file still gets marked as migrated below, with status
                                // FileNotFound.
                                itemData.MigrationInformation.Status = MigrationStatus.FileNotFound;
                            }

                            //Assign the migration information. This requires a little bit of logic to find and specific systems that this command created.
                            file.MigrationInformation.IsMigrated = true;
                            file.MigrationInformation.AddinWhoMigrated = "Simulation";
                            file.MigrationInformation.Status = itemData.MigrationInformation.Status;
                            // The same list instance is shared with the children and external data
                            // marked during this import, so adding to one adds to all of them.
                            file.MigrationInformation.SystemsCreatedByAddin = legacyResumeCreatedMasterSystems;
                        }

                        //Some addins find it helpful to mark all the children of the top level data source object as migrated, if they were migrated.
                        MarkChildrenAsMigrated(wbdb, itemData);
                        MarkExternalDataAsMigrated(wbdb, itemData);

                        // The item is marked as migrated whatever the import result was; the
                        // status records whether it succeeded.
                        itemData.MigrationInformation.IsMigrated = true;
                        itemData.MigrationInformation.AddinWhoMigrated = "Simulation";
                        itemData.MigrationInformation.SystemsCreatedByAddin = new List<DataReference>();

                        foreach (DataReference processedSys in legacyResumeCreatedMasterSystems)
                        {
                            DataReference sys = ProjectHierarchyHelpers.GetSimulationDataReference("MechanicalModel", commandContext, processedSys);
                            if (sys != null)
                            {
                                int modelId = DataModelHelper.GetProperty<int>(commandContext, sys, "ModelId");
                                // TagString holds this item's model id. int.Parse throws if it is
                                // non-empty but not an integer.
                                if ((itemData.TagString != "") && modelId==int.Parse(itemData.TagString))
                                {
                                    // This adds to the item's own list, separate from the list
                                    // that the loop iterates.
                                    itemData.MigrationInformation.SystemsCreatedByAddin.Add(processedSys);
                                }
                            }
                        }

                        if (itemData.MigrationInformation.Status == MigrationStatus.Migrated)
                        {
                            // Upstream geometry is claimed only after a successful migration.
                            MarkUpstreamAsMigrated(wbdb, itemData);
                        }
                    }
                }
                //When migrating addin file types, there is a chance that there may have been other file types in the Entity Data Storage Assistant that should be migrated during migration.
                //This method will mark all EDDB files accordingly.
                MarkEDDBFilesAsMigrated(wbdb);
            }
        }

        private void MarkExternalDataAsMigrated(WBDB wbdb, WBProjectItem item)
        {
            WBExternalDataSet externalDataSet = Manager.GetExternalData(ref wbdb, item, true);
            foreach (WBExternalData externalData in externalDataSet)
            {
                externalData.MigrationInformation.IsMigrated = true;
                externalData.MigrationInformation.AddinWhoMigrated = "Simulation";
                externalData.MigrationInformation.Status = item.MigrationInformation.Status;
                externalData.MigrationInformation.SystemsCreatedByAddin = legacyResumeCreatedMasterSystems;
            }
        }

        /// <summary>
        /// Returns true if any item's parent is an FEModeler item that is not yet migrated.
        /// </summary>
        private bool UnProcessedFemSystemUpstream(WBDB wbdb, WBProjectItems items)
        {
            foreach (WBProjectItem itemData in items)
            {
                WBProjectItem parentItemData = Manager.GetParent(ref wbdb, itemData);
                if (parentItemData != null && parentItemData.AssociatedApplet == "FEModeler" && !parentItemData.MigrationInformation.IsMigrated)
                {
                    return true;
                }
            }
            return false;
        }

        private void MarkChildrenAsMigrated(WBDB wbdb, WBProjectItem item)
        {
            WBProjectItems children = Manager.GetChildren(ref wbdb, item, true);
            foreach (WBProjectItem childItem in children)
            {
                // Only DSApplet children are claimed; children of other applets are left for their
                // own addins.
                if (childItem.AssociatedApplet == "DSApplet")
                {
                    childItem.MigrationInformation.IsMigrated = true;
                    childItem.MigrationInformation.AddinWhoMigrated = "Simulation";
                    childItem.MigrationInformation.Status = item.MigrationInformation.Status;
                    childItem.MigrationInformation.SystemsCreatedByAddin = legacyResumeCreatedMasterSystems;

                    //Now mark all the files in the Simulation container as migrated.
                    MarkFilesAsMigrated(wbdb, childItem);
                    MarkExternalDataAsMigrated(wbdb, childItem);
                }
            }
        }

        /// <summary>
        /// Marks upstream CAD or DesignModeler items only when their files match the geometry the
        /// legacy import produced.
        /// </summary>
        private void MarkUpstreamAsMigrated(WBDB wbdb, WBProjectItem item)
        {
            WBProjectItems upstreamItems = Manager.GetUpstreamItems(ref wbdb, item);
            foreach (WBProjectItem itemData in upstreamItems)
            {
                // Starts as true, so an item with no files, or no geometry containers, counts as
                // matched. It turns false when a file matches none of the geometry containers.
                bool matchedGeometrySource = true;
                if (itemData.AssociatedApplet == "CADFILELINK" || itemData.AssociatedApplet == "AGApplet")
                {
                    //Check if the geometry involved matches what Mechanical has.
                    WBFileList files = Manager.GetFiles(ref wbdb, itemData, true);
                    foreach (WBFile file in files)
                    {
                        bool fileMatched = false;
                        bool fileMismatched = false;
                        foreach (DataContainerReference Container in legacyResumeCreatedContainers)
                        {
                            if (context.Project.GetContainerType(Container) == "Melmedex.DesignModeler.Core.Addin:Geometry")
                            {
                                Output<string> geoFilePath = new Output<string>();
                                ArgumentDictionary args = new ArgumentDictionary();
                                args.Add("Container", Container);
                                args.Add("GeometryFilePath", geoFilePath);
                                // Blocks until the DesignModeler command has filled geoFilePath.
                                context.InvokeAsync("DesignModeler.GetGeometryFile", args).Wait();

                                // Both paths get forward slashes, then the doubled slashes are
                                // collapsed, e.g. "C:\\a\\b.agdb" becomes "C:/a/b.agdb". The raw
                                // path is used when Path is empty.
                                string wbFilePath = !string.IsNullOrEmpty(file.Path) ? file.Path.Replace("\\", "/").Replace("//", "/") : file.RawPath.Replace("\\", "/").Replace("//", "/");
                                string geometryFilePath = geoFilePath.Get().Replace("\\", "/").Replace("//", "/");

                                // The comparison ignores case.
                                if (string.Compare(geometryFilePath, wbFilePath, true) == 0)
                                {
                                    file.MigrationInformation.IsMigrated = true;
                                    file.MigrationInformation.AddinWhoMigrated = "Simulation";
                                    file.MigrationInformation.Status = item.MigrationInformation.Status;
                                    file.MigrationInformation.SystemsCreatedByAddin = legacyResumeCreatedMasterSystems;

                                    fileMatched = true;
                                    // Leaves only the container loop; the remaining files are
                                    // still compared.
                                    break;
                                }
                                else
                                {
                                    fileMismatched = true;
                                }
                            }
                        }
                        if (fileMismatched && !fileMatched)
                        {
                            matchedGeometrySource = false;
                        }
                    }

                    if (matchedGeometrySource)
                    {
                        itemData.MigrationInformation.IsMigrated = true;
                        itemData.MigrationInformation.AddinWhoMigrated = "Simulation";
                        itemData.MigrationInformation.SystemsCreatedByAddin = legacyResumeCreatedMasterSystems;
                        if (itemData.AssociatedApplet == "CADFILELINK" || itemData.AssociatedApplet == "AGApplet")
                        {
                            MarkExternalDataAsMigrated(wbdb, itemData);
                        }
                    }
                    else
                    {
                        ErrorHelper.PublishInfoMessage(Message.Format("The geometry source in the WBDB did not match the geometry source in the legacy database.\n An additional geometry cell was created to hold the additional source."));
                    }
                }
            }
        }

        private void MarkFilesAsMigrated(WBDB wbdb, WBProjectItem item)
        {
            WBFileList files = Manager.GetFiles(ref wbdb, item, true);
            foreach (WBFile file in files)
            {
                file.MigrationInformation.IsMigrated = true;
                file.MigrationInformation.AddinWhoMigrated = "Simulation";
                file.MigrationInformation.Status = item.MigrationInformation.Status;
                file.MigrationInformation.SystemsCreatedByAddin = legacyResumeCreatedMasterSystems;
            }
        }
        /// <summary>
        /// Attaches the created systems to every .eddb file in the database, without setting the
        /// IsMigrated flag.
        /// </summary>
        private void MarkEDDBFilesAsMigrated(WBDB wbdb)
        {
            WBFileList files = Manager.GetFilesByExtension(ref wbdb, ".eddb", true);
            foreach (WBFile file in files)
            {
                file.MigrationInformation.SystemsCreatedByAddin = legacyResumeCreatedMasterSystems;
            }
        }
    }
}
