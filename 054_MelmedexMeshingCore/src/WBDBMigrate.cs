/*
 * Migrates the Simulation items of a deserialized WBDB by importing each item's legacy .cmdb file.
 * It then stamps migration information on the item and on its related children, files, external
 * data and upstream geometry items. doWBDBMigrate stores the command context and the import
 * results in fields, and the private Mark helpers read those fields, so they only work after
 * doWBDBMigrate has set them for the current file. Most entries it marks take the master-system
 * list from the latest import by reference. When any Simulation item still has an unmigrated FE
 * Modeler parent, the whole pass stops before marking anything.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Meshing.Core.Commands;
using Melmedex.WBDBMigrate;
using Melmedex.WBDBMigrate.DataModel;
using static Melmedex.WBDBMigrate.Addin;

namespace Melmedex.Meshing.Core
{
    internal class WBDBMigrate
    {
        /// <summary>
        /// These lists keep the result of the current file's cmdb import, empty when it fails or is
        /// skipped, and every later mark step copies them onto the items and files it touches.
        /// </summary>
        private List<DataContainerReference> legacyResumeCreatedContainers;
        /// <summary>
        /// Master systems from the latest import; they are filtered by ModelId for the item itself
        /// but handed unfiltered to children, files and external data.
        /// </summary>
        private List<DataReference> legacyResumeCreatedMasterSystems;
        /// <summary>
        /// Set at the start of doWBDBMigrate and used by MarkUpstreamAsMigrated for container type
        /// lookups and the geometry file query.
        /// </summary>
        private IProtectedContext context;

        /// <summary>
        /// Executes a migration on a wbdb item. Nothing is migrated while an upstream FE Modeler item
        /// has not been processed yet. Child items are marked as migrated along with their parent.
        /// </summary>
        /// <param name="wbdb">Deserialized WBDB sent from the catalog.</param>
        public void doWBDBMigrate(Melmedex.WBDBMigrate.DataModel.WBDB wbdb, IProtectedContext commandContext)
        {
            // A null WBDB returns before the fields are assigned, so they keep whatever they held.
            if (wbdb == null)
            {
                return;
            }
            context = commandContext;
            // Reset on every run, so a run with no .cmdb file hands empty lists to
            // MarkEDDBFilesAsMigrated instead of results from an earlier run.
            legacyResumeCreatedContainers = new List<DataContainerReference>();
            legacyResumeCreatedMasterSystems = new List<DataReference>();
            #region Migrate Meshing projectItems
            WBProjectItems simItems = Manager.GetItems(ref wbdb, "Simulation", true);
            // Returning here leaves every item, file and external data entry in the WBDB
            // unchanged.
            if (UnProcessedFemSystemUpstream(wbdb, simItems))
            {
                return;
            }
            DataReference result = null;
            // Only files ending in .cmdb drive the marking below; an item without one is not
            // marked, though MarkEDDBFilesAsMigrated still runs after it.
            foreach (WBProjectItem item in simItems)
            {
                WBFileList wbFiles = Manager.GetFiles(ref wbdb, item);
                foreach (WBFile file in wbFiles)
                {
                    // The extension test ignores case, so a file ending in ".CMDB" is handled too.
                    if (file.Path.EndsWith(".cmdb", StringComparison.OrdinalIgnoreCase))
                    {
                        // Fresh lists for each .cmdb file. A file that is skipped as already
                        // migrated, or that fails to import, passes empty lists to every mark step
                        // below.
                        legacyResumeCreatedMasterSystems = new List<DataReference>();
                        legacyResumeCreatedContainers = new List<DataContainerReference>();
                        // A file that was already migrated is not imported again, and its
                        // migration information is left as it is.
                        if (!file.MigrationInformation.IsMigrated)
                        {
                            if (File.Exists(file.Path))
                            {
                                try
                                {
                                    // The import blocks until it finishes; if it throws, the item
                                    // is flagged as Error and the result lists are emptied.
                                    result = ImportLegacyDatabase.InvokeAndWait(context, file.Path);
                                    // The import result exposes the created master systems and the
                                    // processed containers as properties; processedContainers is
                                    // what MarkUpstreamAsMigrated compares against upstream
                                    // geometry files.
                                    legacyResumeCreatedMasterSystems = DataModelHelper.GetProperty<List<DataReference>>(context, result, "createdMasterSystems");
                                    legacyResumeCreatedContainers = DataModelHelper.GetProperty<List<DataContainerReference>>(context, result, "processedContainers");
                                }
                                catch (System.Exception)
                                {
                                    item.MigrationInformation.Status = MigrationStatus.Error;
                                    legacyResumeCreatedMasterSystems = new List<DataReference>();
                                    legacyResumeCreatedContainers = new List<DataContainerReference>();
                                }
                            }
                            else
                            {
                                // A missing file is not imported, but the file and the item are
                                // still marked as migrated below and carry this status.
                                item.MigrationInformation.Status = MigrationStatus.CannotMigrateFile;
                            }

                            // Set even after an error or a missing file, so a later pass over the
                            // same WBDB skips the import for this file.
                            file.MigrationInformation.IsMigrated = true;
                            file.MigrationInformation.AddinWhoMigrated = "Meshing";
                            // The file takes the item status as it stands after the import
                            // attempt: Error or CannotMigrateFile when the import failed or the
                            // file was missing, otherwise whatever status the item already held.
                            file.MigrationInformation.Status = item.MigrationInformation.Status;
                            // The list is shared by reference with the children and external data
                            // marked below.
                            file.MigrationInformation.SystemsCreatedByAddin = legacyResumeCreatedMasterSystems;
                        }
                        // Children and external data are marked before the item's own flags are
                        // set, and they take the item's status at this point.
                        MarkChildrenAsMigrated(wbdb, item);
                        MarkExternalDataAsMigrated(wbdb, item);
                        item.MigrationInformation.IsMigrated = true;
                        item.MigrationInformation.AddinWhoMigrated = "Meshing";
                        // Replaced by a new list rather than the shared import list, so the
                        // filtering below does not change what files, children and external data
                        // hold.
                        item.MigrationInformation.SystemsCreatedByAddin = new List<DataReference>();

                        // save only the mechanical model representing the mesh.
                        foreach (var simModel in legacyResumeCreatedMasterSystems)
                        {
                            // Simulation models without a MechanicalModel entity are skipped.
                            DataReference mechModel = ProjectHierarchyHelpers.GetSimulationDataReference("MechanicalModel", commandContext, simModel);
                            if (mechModel != null)
                            {
                                int compareValue = DataModelHelper.GetProperty<int>(commandContext, mechModel, "ModelId");
                                // Only a model whose ModelId equals the item's numeric tag is
                                // kept. For example, with TagString "2", a system whose mechanical
                                // model has ModelId 2 is added and one with ModelId 5 is not. An
                                // empty tag keeps none.
                                if (item.TagString != "" && compareValue == int.Parse(item.TagString))
                                {
                                    item.MigrationInformation.SystemsCreatedByAddin.Add(simModel);
                                }
                            }
                        }
                        // Upstream geometry items are marked only for an item whose status is
                        // Success; items with Error or CannotMigrateFile leave their upstream
                        // cells unmarked.
                        if (item.MigrationInformation.Status == MigrationStatus.Success)
                        {
                            MarkUpstreamAsMigrated(wbdb, item);
                        }
                        
                    }
                }
                // Runs after each Simulation item, so each .eddb file ends up with the
                // master-system list current when the last item finishes, or an empty list when no
                // .cmdb file was seen.
                MarkEDDBFilesAsMigrated(wbdb);
            }
            #endregion
        }

        /// <summary>
        /// Marks the external data of the item as migrated.
        /// </summary>
        private void MarkExternalDataAsMigrated(WBDB wbdb, WBProjectItem item)
        {
            // Each entry copies the item status and shares the current master-system list by
            // reference; later reassigning the field does not change lists already stored.
            WBExternalDataSet externalDataItems = Manager.GetExternalData(ref wbdb, item, true);
            foreach (WBExternalData data in externalDataItems)
            {
                data.MigrationInformation.IsMigrated = true;
                data.MigrationInformation.AddinWhoMigrated = "Meshing";
                data.MigrationInformation.Status = item.MigrationInformation.Status;
                data.MigrationInformation.SystemsCreatedByAddin = legacyResumeCreatedMasterSystems;
            }
        }

        /// <summary>
        /// Returns true if any of the items has an FE Modeler parent that has not been migrated yet.
        /// </summary>
        private bool UnProcessedFemSystemUpstream(WBDB wbdb, WBProjectItems items)
        {
            foreach (WBProjectItem item in items)
            {
                // Only the direct parent returned by Manager.GetParent is checked; one unmigrated
                // FE Modeler parent for any item is enough to return true.
                WBProjectItem upstreamItem = Manager.GetParent(ref wbdb, item);
                if (upstreamItem != null && upstreamItem.AssociatedApplet == "FEModeler" && !upstreamItem.MigrationInformation.IsMigrated)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Marks the DesignSpace children of the item, with their files and external data, as migrated.
        /// </summary>
        private void MarkChildrenAsMigrated(WBDB wbdb, WBProjectItem item)
        {
            WBProjectItems items = Manager.GetChildren(ref wbdb, item, true);
            foreach (WBProjectItem childItem in items)
            {
                // Children of other applets are left unmarked, along with their files and external
                // data.
                if (childItem.AssociatedApplet == "DSApplet")
                {
                    childItem.MigrationInformation.IsMigrated = true;
                    childItem.MigrationInformation.AddinWhoMigrated = "Meshing";
                    childItem.MigrationInformation.Status = item.MigrationInformation.Status;
                    childItem.MigrationInformation.SystemsCreatedByAddin = legacyResumeCreatedMasterSystems;
                    // The child's files and external data receive the child's status, which was
                    // just copied from the parent item.
                    MarkFilesAsMigrated(wbdb, childItem);
                    MarkExternalDataAsMigrated(wbdb, childItem);
                }
            }
        }

        /// <summary>
        /// Meshing can owe its migration to more than one upstream geometry cell (AG, CADFILELINK).
        /// </summary>
        private void MarkUpstreamAsMigrated(WBDB wbdb, WBProjectItem item)
        {
            WBProjectItems items = Manager.GetUpstreamItems(ref wbdb, item);
           
            foreach (WBProjectItem upstreamItem in items)
            {
                // The upstream item is marked only if every file compared matched one of the
                // geometry containers.
                bool createNewStatus = true;
                // Only CADFILELINK and AGApplet upstream items are considered; other upstream
                // items are left as they are.
                if (upstreamItem.AssociatedApplet == "CADFILELINK" || upstreamItem.AssociatedApplet=="AGApplet")
                {
                    WBFileList wbFiles = Manager.GetFiles(ref wbdb, upstreamItem, true);
                    foreach (WBFile file in wbFiles)
                    {
                        // Both flags are reset per file. A file blocks the upstream item only when
                        // at least one geometry container was compared and none matched. With no
                        // geometry containers in the import, neither flag is set and the file does
                        // not block.
                        bool fileMatched = false;
                        bool fileMismatched = false;
                        foreach (var container in legacyResumeCreatedContainers)
                        {
                            if (context.Project.GetContainerType(container) == "Melmedex.DesignModeler.Core.Addin:Geometry")
                            {
                                Output<String> geometryPath = new Output<String>();
                                ArgumentDictionary args = new ArgumentDictionary();
                                args.Add("Container", container);
                                args.Add("GeometryFilePath", geometryPath);
                                ((IQueryContext)context).InvokeAsync("DesignModeler.GetGeometryFile", args).Wait();

                                // The DesignModeler.GetGeometryFile query above is waited on, so
                                // geometryPath is filled before this compare. The compare ignores
                                // case, so paths differing only in letter case match, and the
                                // first match marks the file and stops scanning containers.
                                if (string.Compare(geometryPath.Get(), file.Path, true) == 0)
                                {
                                    file.MigrationInformation.IsMigrated = true;
                                    file.MigrationInformation.AddinWhoMigrated = "Meshing";
                                    file.MigrationInformation.Status = item.MigrationInformation.Status;
                                    file.MigrationInformation.SystemsCreatedByAddin = legacyResumeCreatedMasterSystems;
                                    fileMatched = true;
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
                            createNewStatus = false;
                            // The message is published once for each unmatched file, and the
                            // upstream item stays unmarked, though files that matched earlier stay
                            // marked.
                            ErrorHelper.PublishInfoMessage(Message.Format("The geometry source in the WBDB did not match the geometry source in the legacy database.\n An additional geometry cell was created to hold the additional source."));
                        }
                    }
                    if (createNewStatus)
                    {
                        // Unlike files and children, the upstream item's Status is not changed
                        // here.
                        upstreamItem.MigrationInformation.IsMigrated = true;
                        upstreamItem.MigrationInformation.AddinWhoMigrated = "Meshing";
                        upstreamItem.MigrationInformation.SystemsCreatedByAddin = legacyResumeCreatedMasterSystems;
                        if (upstreamItem.AssociatedApplet == "CADFILELINK" || upstreamItem.AssociatedApplet == "AGApplet")
                        {
                            MarkExternalDataAsMigrated(wbdb, upstreamItem);
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Marks every file of the item with the item's status and the current master-system list.
        /// </summary>
        private void MarkFilesAsMigrated(WBDB wbdb, WBProjectItem item)
        {
            WBFileList wbFiles = Manager.GetFiles(ref wbdb, item, true);
            foreach (WBFile file in wbFiles)
            {
                file.MigrationInformation.IsMigrated = true;
                file.MigrationInformation.AddinWhoMigrated = "Meshing";
                file.MigrationInformation.Status = item.MigrationInformation.Status;
                file.MigrationInformation.SystemsCreatedByAddin = legacyResumeCreatedMasterSystems;
            }
        }

        private void MarkEDDBFilesAsMigrated(WBDB wbdb)
        {
            // Only SystemsCreatedByAddin is written for .eddb files; IsMigrated, AddinWhoMigrated
            // and Status are left as they are.
            WBFileList wbFiles = Manager.GetFilesByExtension(ref wbdb, ".eddb", true);
            foreach (WBFile file in wbFiles)
            {
                file.MigrationInformation.SystemsCreatedByAddin = legacyResumeCreatedMasterSystems;
            }
        }
    }
}
