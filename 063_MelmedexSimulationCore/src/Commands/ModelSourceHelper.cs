using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

using Melviren.Simulation.RemoteItf;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Addins.Infrastructure.ModelAssembly;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Provides static helper functions
    /// </summary>
    public class ModelSourceHelper
    {
        /// <summary>
        /// Invoked when a model assembly source (such as meshing) is modified
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        internal static void ModelAssemblySourceModifiedHandler(object source, ModelAssemblySourceChangedArgs args)
        {
            // first try the base class GenericModelAssemblySourceChangedArgs
            if (args is GenericModelAssemblySourceChangedArgs)
            {
                // Checked before the simulation-specific type, so args that match both tests
                // always go to the generic handler, which records only the geometry, mesh and
                // database flags.
                GenericModelAssemblySourceModifiedHandler((DataContainerReference)source,
                    (GenericModelAssemblySourceChangedArgs)args);
            }
            else if (args is SimulationModelAssemblyChangedArgs)
            {
                SimulationObjectsModifiedHandler((DataContainerReference)source, (SimulationModelAssemblyChangedArgs)args);
            }
            else
            {
                // Unknown argument types are only traced, not thrown, so a new change-args type is
                // silently ignored until it gets a branch here.
                System.Diagnostics.Trace.Write(string.Format("Unsupported argument type : {0}", args.GetType()));
            }
        }

        /// <summary>
        /// Invoked when a model assembly source (such as meshing) is modified
        /// </summary>
        /// <param name="container"></param>
        /// <param name="changedArgs"></param>
        internal static void GenericModelAssemblySourceModifiedHandler(DataContainerReference container, GenericModelAssemblySourceChangedArgs changedArgs)
        {
            // The args carry their own context; the sender is used only as the upstream container
            // key.
            var context = changedArgs.Context;

            // get the data source helper
            DataSourceHelper helper = new DataSourceHelper(context);

            // get the downstream container to see if the downstream model(s) need to be updated
            List<DataContainerReference> simulationContainers = ProjectHierarchyHelpers.GetDownstreamContainerOfType(
                context, container,
                "Melmedex.Simulation.Core.Addin:SimulationModel");

            foreach (var simulationContainer in simulationContainers)
            {
                DataReference modelRef = helper.GetEntity(simulationContainer, "MechanicalModel");
                if (modelRef != null)
                {
                    // Get the unconsumed changes
                    Dictionary<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>> unconsumedChanges = GetAllUnconsumedUpstreamChanges(context, modelRef);

                    // Create the unconsumed changes if required
                    UnconsumedModelAssemblyChanges unConsumedChangesForFile;
                    // bCreate is false, so this never creates a change record. A model with no
                    // record for this transfer type and container is skipped. With a null path,
                    // exactly one file entry must exist: more than one throws
                    // InvalidDataException, and none returns with a null out value.
                    GetUnconsumedModelAssemblyChanges(context, changedArgs.TransferType, container, null, unconsumedChanges, modelRef, false, out unConsumedChangesForFile);
                    if (unConsumedChangesForFile != null)
                    {
                        // Flags are ORed in and never cleared here, so repeated notifications only
                        // accumulate until whatever consumes the changes resets them.
                        unConsumedChangesForFile.GeometryModified = unConsumedChangesForFile.GeometryModified ||
                                                                     changedArgs.GeometryModified;
                        unConsumedChangesForFile.MeshModified = unConsumedChangesForFile.MeshModified ||
                                                                 changedArgs.MeshModified;
                        unConsumedChangesForFile.DatabaseModified = unConsumedChangesForFile.DatabaseModified ||
                                                                     changedArgs.DatabaseModified;

                        // The property is written back even though only the bound record was
                        // changed. GetUnconsumedModelAssemblyChanges may also have added empty
                        // maps for this transfer type and container to the dictionary.
                        SetAllUnconsumedUpstreamChanges(context, modelRef, unconsumedChanges);
                    }
                }
            }
        }        
        
        /// <summary>
        /// Invoked when a model assembly source (such as meshing) is modified
        /// </summary>
        /// <param name="container"></param>
        /// <param name="changedArgs"></param>
        internal static void SimulationObjectsModifiedHandler(DataContainerReference container, SimulationModelAssemblyChangedArgs changedArgs)
        {
            var context = changedArgs.Context;

            // get the data source helper
            DataSourceHelper helper = new DataSourceHelper(context);

            // get the downstream container to see if the downstream model(s) need to be updated
            List<DataContainerReference> simulationContainers = ProjectHierarchyHelpers.GetDownstreamContainerOfType(
                context, container,
                "Melmedex.Simulation.Core.Addin:SimulationModel");

            foreach (var simulationContainer in simulationContainers)
            {
                DataReference modelRef = helper.GetEntity(simulationContainer, "MechanicalModel");
                if (modelRef != null)
                {
                    // Get the unconsumed changes
                    Dictionary<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>> unconsumedChanges = GetAllUnconsumedUpstreamChanges(context, modelRef);

                    // Create the unconsumed changes if required
                    UnconsumedModelAssemblyChanges unConsumedChangesForFile;
                    // Unlike the generic handler, a file key is given here. A path that is not a
                    // GUID is made relative to the model's active MECH directory before the
                    // lookup, so the stored key must have been made relative the same way.
                    GetUnconsumedModelAssemblyChanges(context, changedArgs.TransferType, container, changedArgs.File, unconsumedChanges, modelRef, false, out unConsumedChangesForFile);
                    if (unConsumedChangesForFile != null)
                    {
                        // Object class ids, object ids, property ids and suppression flags are
                        // passed as separate parallel sequences; how they are paired is up to
                        // AddModifiedObjects.
                        unConsumedChangesForFile.AddModifiedObjects(changedArgs.ObjectCLSIDs,
                            changedArgs.ObjectIDs,
                            changedArgs.PropertyDISPIDs,
                            changedArgs.ObjectSuppressed);

                        SetAllUnconsumedUpstreamChanges(context, modelRef, unconsumedChanges);
                    }
                }
            }
        }        

        /// <summary>
        /// Gets the "unconsumed changes" instance associated with a particular file
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="transferType">Provides the transfer type</param>
        /// <param name="upstreamContainer">The upstream container</param>
        /// <param name="persistentIdOrFilePath">The file path (which is also used as an ID)</param>
        /// <param name="unconsumedChanges">The dictionary of unconsumed changes</param>
        /// <param name="modelRef"> The model associated with the unconsumed changes</param>
        /// <param name="bCreate">Set to true if the unconsumed changes should be created if it doesn't exist</param>
        /// <param name="unconsumedChangesForFile">The set of unconsumed changes for a given file</param>
        /// <returns>True if a valid changes set exists for the file</returns>
        internal static bool GetUnconsumedModelAssemblyChanges(IFullContext context, string transferType,
            DataContainerReference upstreamContainer, string persistentIdOrFilePath,
            Dictionary<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>> unconsumedChanges,
            DataReference modelRef,
            bool bCreate,
            out UnconsumedModelAssemblyChanges unconsumedChangesForFile)
        {
            // The map is nested as transfer type, then upstream container, then file key (a GUID
            // string or a relative path), then the change record reference. Missing levels are
            // added to the caller's dictionary even when the method returns false, so a later Set
            // call stores the empty maps too.
            unconsumedChangesForFile = null;

            // Generate the map per container for the transfer files
            Dictionary<DataContainerReference, Dictionary<string, DataReference>> unconsumedChangesForTransferContainer;
            if (!unconsumedChanges.TryGetValue(transferType, out unconsumedChangesForTransferContainer))
            {
                unconsumedChangesForTransferContainer = new Dictionary<DataContainerReference, Dictionary<string, DataReference>>();
                unconsumedChanges.Add(transferType, unconsumedChangesForTransferContainer);
            }

            // Generate the map per file path for the files associated with a given container
            Dictionary<string, DataReference> unconsumedChangesForFiles;
            if (!unconsumedChangesForTransferContainer.TryGetValue(upstreamContainer, out unconsumedChangesForFiles))
            {
                unconsumedChangesForFiles = new Dictionary<string, DataReference>();
                unconsumedChangesForTransferContainer.Add(upstreamContainer, unconsumedChangesForFiles);
            }

            // Find the unconsumed changes reference for the given file
            DataReference changesRef;
            // A null or empty key means the caller does not know the file and relies on the
            // container having exactly one.
            if (string.IsNullOrEmpty(persistentIdOrFilePath))
            {
                // The file is not set, see if any exits
                if (unconsumedChangesForFiles.Count != 1)
                {
                    if (unconsumedChangesForFiles.Count > 1)
                    {
                        // More than one file is ambiguous, so this throws rather than picking one.
                        throw new InvalidDataException(string.Format("Cannot uniquely determine the file for the container : {0}", upstreamContainer.Name));
                    }
                    else
                    {
                        if (bCreate)
                        {
                            // Creating needs a key to store the record under, so an empty key
                            // together with bCreate throws.
                            throw new InvalidDataException("Cannot create unconsumed changes reference without a valid file name");
                        }

                        return false;
                    }
                }
                // Exactly one entry exists at this point, so First is unambiguous.
                changesRef = unconsumedChangesForFiles.Values.First();
                
            }
            else
            {
                Guid persistentId;
                // GUID keys are stored as they are; only file paths are converted. Both the stored
                // key and the lookup key must go through this same conversion, or the same file
                // misses its entry.
                if (! Guid.TryParse(persistentIdOrFilePath, out persistentId))
                {
                    // Not an ID, so we also want to store paths in workbench-directory-relative format, to facilitate transfers between desktop and cloud app.
                    string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, modelRef.Container);
                    // The relative base is the active MECH directory of the system that owns the
                    // model, not of the upstream system.
                    string activeMechanicalPath = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
                    persistentIdOrFilePath = DirectoryHelper.GetRelativePath(persistentIdOrFilePath,activeMechanicalPath);                    
                }

                // Get the unconsumed changes reference for specific file
                if (!unconsumedChangesForFiles.TryGetValue(persistentIdOrFilePath, out changesRef))
                {
                    if (bCreate)
                    {
                        // The new record lives in the model's container and is stored under the
                        // converted key. The method still returns false, so callers that create
                        // must test the out value, not the return value.
                        unconsumedChangesForFile = SimDataModelHelper.CreateDataObject<UnconsumedModelAssemblyChanges>(
                            context, "UnconsumedModelAssemblyChanges",
                            context.TryBind<ModelLevelDataObject>(modelRef).Container);
                        unconsumedChangesForFiles.Add(persistentIdOrFilePath, unconsumedChangesForFile.GetDataReference());
                    }

                    // Returns false both when a record was just created and when none exists; only
                    // the out value tells the two cases apart.
                    return false;
                }
            }
            
            // Update the unconsumed changes for the file
            unconsumedChangesForFile = context.TryBind<UnconsumedModelAssemblyChanges>(changesRef);
            return true;
        }

        /// <summary>
        /// Replaces the unconsumed model assembly changes file path with the new path
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="unconsumedChanges">The set of unconsumed changes</param>
        /// <param name="unconsumedChangesForFile">The set of unconsumed changes for a given file</param>
        /// <param name="newPersistentIdOrFilePath">The file path (or persistent id) for the new file</param>
        /// <returns>True if a valid changes set exists for the file</returns>
        internal static bool ReplaceUnconsumedModelAssemblyChangesFilePath(IFullContext context,
            Dictionary<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>> unconsumedChanges,
            DataReference unconsumedChangesForFile,
            string newPersistentIdOrFilePath)
        {
            // Search for the old entry for the given file
            KeyValuePair<string, DataReference> oldKeyValue = new KeyValuePair<string, DataReference>();
            // Null means the record was not found. The record is matched by reference, so an equal
            // but distinct DataReference is not found.
            Dictionary<string, DataReference> unconsumedChangesForFiles = null;

            // For all transfer types
            foreach (var transferTypeEntry in unconsumedChanges)
            {
                // For all DM files source containers
                foreach (var filesSourceEntry in transferTypeEntry.Value)
                {
                    // For all files
                    foreach (var fileNameAndChangesEntry in filesSourceEntry.Value)
                    {
                        // The search stops at the first match, so if one record were listed under
                        // several keys, only the first one found is renamed.
                        if (object.ReferenceEquals(fileNameAndChangesEntry.Value, unconsumedChangesForFile))
                        {
                            oldKeyValue = fileNameAndChangesEntry;
                            unconsumedChangesForFiles = filesSourceEntry.Value;
                            break;
                        }
                    }

                    if (unconsumedChangesForFiles != null)
                    {
                        break;
                    }
                }

                if (unconsumedChangesForFiles != null)
                {
                    break;
                }
            }

            if (unconsumedChangesForFiles == null)
            {
                // Nothing is changed when the record is not tracked in the map.
                return false;
            }

            // Update the unconsumed changes for the file
            Guid unitTestGuid;
            // The new key gets the same GUID-or-relative-path treatment as in
            // GetUnconsumedModelAssemblyChanges, so later lookups by path still hit.
            if (!Guid.TryParse(newPersistentIdOrFilePath, out unitTestGuid))
            {
                // Not an ID, so we also want to store paths in workbench-directory-relative format, to facilitate transfers between desktop and cloud app.
                // convert absolute path in wb directory relative
                string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, oldKeyValue.Value.Container);
                string activeMechanicalPath = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
                newPersistentIdOrFilePath = DirectoryHelper.GetRelativePath(newPersistentIdOrFilePath, activeMechanicalPath);                    
            }
            // When the converted key is unchanged there is nothing to do. Removing first and then
            // adding would also work; the order here simply never leaves the record unreferenced.
            if (newPersistentIdOrFilePath != oldKeyValue.Key)
            {
                // The indexer overwrites any record already stored under the new key, so that
                // record drops out of the map.
                unconsumedChangesForFiles[newPersistentIdOrFilePath] = oldKeyValue.Value;
                unconsumedChangesForFiles.Remove(oldKeyValue.Key);
            }

            return true;
        }

        /// <summary>
        /// Migrates a cached source for old data format
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="modelRef">The model</param>
        internal static void MigrateEngineeringDataCachedSources(IFullContext context, DataReference modelRef)
        {
            // This is defensive code as we should never have both the old and new formats outside of testing environments.
            var edaFileDataRef = context.GetProperty<DataReference>(modelRef, "EdaFile");
            // Only models that still hold the old single EdaFile value are migrated; otherwise the
            // method does nothing.
            if (edaFileDataRef != null)
            {
                // Check if we already have a cached source
                Dictionary<DataContainerReference, List<DataReference>> engineeringDataSources = null;
                // GetCachedSources always fills in each requested type, with an empty map when the
                // type is missing, so an existing but empty EngineeringData entry also counts as
                // "no cached source" below.
                var transferFiles = GetCachedSources(context, modelRef, new List<string> { "EngineeringData" });

                // New transfer file
                if ((transferFiles == null) || (!transferFiles.TryGetValue("EngineeringData", out engineeringDataSources))
                    || engineeringDataSources == null || engineeringDataSources.Count == 0)
                {
                    // Without an engineering data container upstream, the old file has no owner
                    // and is unregistered instead of migrated.
                    var edContainer = ProjectHierarchyHelpers.GetEDContainerFromModel(modelRef.Container, context);

                    if (edContainer != null)
                    {
                        // Add this as a new engineering data cached source
                        if (engineeringDataSources == null)
                        {
                            engineeringDataSources = new Dictionary<DataContainerReference, List<DataReference>>();
                        }
                        // Add cannot collide here, because this branch runs only when the map is
                        // missing or empty.
                        engineeringDataSources.Add(edContainer, new List<DataReference>{edaFileDataRef});

                        if (transferFiles == null)
                        {
                            transferFiles = new Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>>();
                        }

                        if (transferFiles.ContainsKey("EngineeringData"))
                        {
                            // The map returned by GetCachedSources is the stored instance, so this
                            // assignment and the Add above already change the model's data before
                            // UpdateCachedSources writes it.
                            transferFiles["EngineeringData"] = engineeringDataSources;
                        }
                        else
                        {
                            transferFiles.Add("EngineeringData", engineeringDataSources);
                        }

                        // notify is false, so the property is written directly under the container
                        // write lock and no change notification is raised during migration.
                        UpdateCachedSources(context, modelRef, transferFiles, false);
                    }
                    else
                    {
                        // Unregister the file as nobody needs it
                        UnregisterTransferFile(context, edaFileDataRef, "EngineeringData", null, true, false);
                    }
                }

                // Now always reset the old file value
                using (((IWriteLockContainer)context).ContainerWriteLock(modelRef.Container))
                {
                    var modelLevelObj = context.Project.TryBind<ModelLevelDataObject>(modelRef);
                    if (modelLevelObj != null)
                    {
                        modelLevelObj.EdaFile = null;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the dictionary used to track unconsumed upstream changes
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="modelRef">The model</param>
        /// <returns>The set of updated results for the model</returns>
        internal static Dictionary<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>> GetAllUnconsumedUpstreamChanges
            (
                IQueryContext context, 
                DataReference modelRef
            )
        {
            // Returns null when the model has never stored any unconsumed changes; callers that
            // index into the result must allow for that.
            return context.GetProperty<Dictionary<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>>>
                        (
                            modelRef,
                            "UnconsumedUpstreamDataForModelAssembly"
                         );
        }

        /// <summary>
        /// Sets the dictionary used to track unconsumed upstream changes
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="modelRef">The model</param>
        /// <param name="unConsumedChanges">The unconsumed upstream changes</param>
        internal static void SetAllUnconsumedUpstreamChanges
        (
            IFullContext context, 
            DataReference modelRef,
            Dictionary<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>> unConsumedChanges
        )
        {
            // The whole nested dictionary is replaced, so any caller holding an older copy and
            // writing it later overwrites these changes.
            context.SetProperty
                    (
                        modelRef, 
                        "UnconsumedUpstreamDataForModelAssembly", 
                        unConsumedChanges
                    );
        }

        /// <summary>
        /// Gets the dictionary of cached sources
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="modelRef">The model</param>
        /// <returns>The set of updated results for the model</returns>
        internal static Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>> GetAllCachedSources
            (
                IQueryContext context, 
                DataReference modelRef
            )
        {
            // Returns null when no transfer files were ever stored.
            return context.GetProperty<Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>>>
                                                    (
                                                        modelRef, 
                                                        "TransferFiles"
                                                     );
        }

        /// <summary>
        /// Gets the dictionary of cached sources of specified types
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="modelRef">The model</param>
        /// <param name="dataTransferTypes">The supported transfer types</param>
        /// <returns>The set of updated results for the model of the given datatransfer type</returns>
        internal static Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>> GetCachedSources
            (
                IQueryContext context, 
                DataReference modelRef,
                List<string> dataTransferTypes
            )
        {
            // Null is returned only when the model has no TransferFiles property at all. Otherwise
            // every requested type is present in the result.
            var allTransferFilesOfTypes = GetAllCachedSources(context, modelRef);
            if (allTransferFilesOfTypes == null)
            {
                return null;
            }
            var requiredTransferFiles = new Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>>();
            Dictionary<DataContainerReference, List<DataReference>> dbDirSourceFileSet;

            foreach (var type in dataTransferTypes)
            {
                if (allTransferFilesOfTypes.TryGetValue(type, out dbDirSourceFileSet))
                {
                    // The stored inner map is shared, not copied, so changing it also changes the
                    // model's cached data.
                    requiredTransferFiles.Add(type, dbDirSourceFileSet);
                }
                else
                {
                    // An empty map stands in for a type with no entries, so callers can index the
                    // result by any requested type.
                    requiredTransferFiles.Add(type, new Dictionary<DataContainerReference, List<DataReference>>());
                }
            }
            return requiredTransferFiles;
        }

        /// <summary>
        /// Applies the dictionary of cached sources to the model specific dictionary
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="modelRef">The model</param>
        internal static void UpdateAllCachedSources(IFullContext context, DataReference modelRef)
        {
            // Null arguments mean every file reference is remapped and no design point directory
            // is given.
            UpdateAllCachedSources(context, modelRef, null, null);
        }

        /// <summary>
        /// Applies the dictionary of cached sources to the model specific dictionary
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="modelRef">The model</param>
        /// <param name="fileReferencesToRemap">Limits update to these file reference.</param>
        /// <param name="targetDesignPointDirectoryName">The target design point directory name.</param>
        internal static void UpdateAllCachedSources(IFullContext context, DataReference modelRef, 
            ReadOnlyCollection<DataReference> fileReferencesToRemap, string targetDesignPointDirectoryName)
        {
            var allTransferFilesOfTypes = GetAllCachedSources(context, modelRef);
            // The result is rebuilt from scratch, so references that are dead, or that cannot be
            // mapped to the target design point, drop out of the cache.
            var cachedSources = new Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>>();
            Dictionary<DataContainerReference, List<DataReference>> dbDirSourceFileSet;

            // This throws if the model has no TransferFiles property, because the loop does not
            // test for null.
            foreach (var typeSourcesEntry in allTransferFilesOfTypes)
            {
                if (!cachedSources.TryGetValue(typeSourcesEntry.Key, out dbDirSourceFileSet) || dbDirSourceFileSet == null)
                {
                    dbDirSourceFileSet = new Dictionary<DataContainerReference, List<DataReference>>();
                    cachedSources.Add(typeSourcesEntry.Key, dbDirSourceFileSet);
                }
                foreach (KeyValuePair<DataContainerReference, List<DataReference>> fileSource in typeSourcesEntry.Value)
                {
                    List<DataReference> sourcesList;
                    if (!dbDirSourceFileSet.TryGetValue(fileSource.Key, out sourcesList) || sourcesList == null)
                    {
                        sourcesList = new List<DataReference>();
                        dbDirSourceFileSet.Add(fileSource.Key, sourcesList);
                    }

                    foreach (var fileRef in fileSource.Value)
                    {
                        if (fileReferencesToRemap != null)
                        {
                            // Only references in the remap set are mapped to the target design
                            // point; all others are copied over as they are, even if dead.
                            if (fileReferencesToRemap.Contains(fileRef))
                            {
                                ModelSourceHelper.UpdateFileReferenceIfAlive(context, fileRef, sourcesList, targetDesignPointDirectoryName);
                                continue;
                            }
                            sourcesList.Add(fileRef);
                            continue;
                        }
                        // With no remap set, every reference goes through the liveness and design
                        // point mapping.
                        ModelSourceHelper.UpdateFileReferenceIfAlive(context, fileRef, sourcesList, targetDesignPointDirectoryName);
                    }
                }
            }
            // notify is true here, so listeners see the rebuilt cache.
            ModelSourceHelper.UpdateCachedSources(context, modelRef, cachedSources, true);

            // EdaFile is kept outside TransferFiles and so is remapped separately.
            var previousCopiedEDAFile= context.GetProperty<DataReference>(modelRef, "EdaFile");
            if (previousCopiedEDAFile != null)
            {
                if (fileReferencesToRemap == null || fileReferencesToRemap.Contains(previousCopiedEDAFile))
                {
                    var newEDAFiles = new List<DataReference>();
                    UpdateFileReferenceIfAlive(context, previousCopiedEDAFile, newEDAFiles, targetDesignPointDirectoryName);
                    // If mapping yields nothing, the old EdaFile reference is left in place rather
                    // than cleared.
                    if (newEDAFiles.Count > 0)
                    {
                        context.SetProperty(modelRef, "EdaFile",
                            newEDAFiles[0]);
                    }
                }
            }          
        }

        /// <summary>
        /// Cleans the cached sources, by unregistering all reference sources by the model and deleting the corresponding files
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="modelRef">The model</param>
        internal static void CleanCachedSources(IFullContext context, DataReference modelRef)
        {
            // Clean the transfer files for all the transfer types
            var allTransferFilesOfTypes = GetAllCachedSources(context, modelRef);
            if (allTransferFilesOfTypes != null)
            {
                foreach (var typeSourcesEntry in allTransferFilesOfTypes)
                {
                    var dataType = typeSourcesEntry.Key;
                    foreach (KeyValuePair<DataContainerReference, List<DataReference>> fileSource in typeSourcesEntry.Value)
                    {
                        foreach (var fileRef in fileSource.Value)
                        {
                            // The system id comes from the model, while the directory depends on
                            // each file's path, data type and upstream container.
                            var systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, modelRef.Container);
                            var directory = ModelSourceHelper.GetTransferFilesDirectoryForDatatype(context, GetFilePath(context, fileRef, dataType), dataType, systemId, fileSource.Key);
                            // bDelete is true and bCopiedOnly false, so both copied and generated
                            // side files are removed along with the main file.
                            ModelSourceHelper.UnregisterTransferFile(context, fileRef, dataType, directory, true, false);
                        }
                    }
                    // The per-type map is emptied but the type key stays, so the stored cache
                    // keeps empty entries for each type.
                    allTransferFilesOfTypes[dataType].Clear();
                }
                ModelSourceHelper.UpdateCachedSources(context, modelRef, allTransferFilesOfTypes, true);
            }

            // A null or dead EdaFile gives an empty path, and UnregisterTransferFile then returns
            // at once.
            ModelSourceHelper.UnregisterTransferFile(context, context.GetProperty<DataReference>(modelRef, "EdaFile"), "EngineeringData", null, true, false);
            context.SetProperty<DataReference>(modelRef, "EdaFile", null);
        }

        /// <summary>
        /// Gets the file path for the given source file.
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="sourceFile">The source file</param>
        /// <param name="dataType">Type of source data to be sent into mechanical as defined in SimulationModelAttributes.SUPPORTED_TRANSFER_TYPES.</param>
        /// <returns>The file path location of source file.</returns>
        internal static string GetFilePath(IQueryContext context, DataReference sourceFile, string dataType)
        {
            // The empty string is the "no file" result for a null or dead reference; callers test
            // for it with IsNullOrEmpty.
            string srcFilePath = string.Empty;

            // Only valid for files, and we want to use the new API to get the file location
            if (sourceFile != null && sourceFile.IsAlive)
            {
                srcFilePath = context.GetProperty<string>(sourceFile, "Location");
            }

            return srcFilePath;
        }

        /// <summary>
        /// Gets the auxillary file names associated with a given source
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="strFileLocation">The path to the existing file</param>
        /// <param name="dataType">Type of source data to be sent into mechanical as defined in SimulationModelAttributes.SUPPORTED_TRANSFER_TYPES.</param>
        /// <returns>The list of auxillary file names</returns>
        internal static Set<string> GetAuxillaryFileNamesForSource(IQueryContext context, string strFileLocation, string dataType)
        {
            Set<string> auxillaryFiles = new Set<string>();

            // The result is the union of copied and generated names; Set removes duplicates such
            // as a .pmdb listed by both.
            auxillaryFiles.AddMany(GetCopiedAuxillaryFileNamesForSource(context, strFileLocation, dataType));
            auxillaryFiles.AddMany(GetGeneratedAuxillaryFileNamesForSource(context, strFileLocation, dataType));

            return auxillaryFiles;
        }

        /// <summary>
        /// Gets the auxillary files names that are copied to the transfers folder
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="strFileLocation">The path to the existing file</param>
        /// <param name="dataType">Type of source data to be sent into mechanical as defined in SimulationModelAttributes.SUPPORTED_TRANSFER_TYPES.</param>
        /// <returns>The list of auxillary file names</returns>
        internal static Set<string> GetCopiedAuxillaryFileNamesForSource(IQueryContext context, string strFileLocation, string dataType)
        {
            Set<string> auxillaryFiles = new Set<string>();

            if (string.IsNullOrEmpty(strFileLocation))
            {
                return auxillaryFiles;
            }

            // Get the file name for all the transfers directories
            string fileNameStripped = Path.GetFileName(strFileLocation);
            switch (dataType)
            {
                case "SimulationModelGeneratedMesh":
                    // Example: "model.mechdb" gives "model.pmdb.xml".
                    auxillaryFiles.Add(Path.ChangeExtension(fileNameStripped, ".pmdb") + ".xml");
                    break;

                case "AIMGeometryMeshOutputProvider":
                    // Example: "mesh.dat" gives "mesh_ext.h5"; only the last extension is
                    // stripped.
                    auxillaryFiles.Add(Path.GetFileNameWithoutExtension(fileNameStripped) + "_ext.h5");
				    break;

                case "SimulationSolutionOutputProvider":
                    auxillaryFiles.Add(Path.ChangeExtension(fileNameStripped, ".pmdb") + ".xml");
                    break;

                case "AIMMechanicalPhysicsDefinitionOutputProvider":
                    // The extensions are supplied by the physics definition transfer helper, one
                    // side file per extension, named after the source file.
                    foreach(var additionalExtension in Melmedex.Simulation.Core.Commands.Refresh.AIMMechanicalPhysicsDefinitionTransferHelper.GetCopiedAuxillaryFileNameExtensions())
                    {
                        auxillaryFiles.Add(Path.ChangeExtension(fileNameStripped, additionalExtension));
                    }
                    break;

                case "InputFile":
                case "SolidSectionData":
                case "EnhancedModelData":
					// Apart from the first name, these are fixed names or wildcards that do not
					// depend on the source name. They match any such file in the directory,
					// including files that other sources placed there.
					auxillaryFiles.Add(Path.ChangeExtension(fileNameStripped, ".h5")); // inparfile - external
					auxillaryFiles.Add("ACP-Pre.acph5"); // inparfile - ACP resources
                    auxillaryFiles.Add("ACP-Pre*.h5"); // inparfile - ACP resources
					auxillaryFiles.Add("SYS*.h5"); // inparfile - ACT resources
					auxillaryFiles.Add("material.engd"); // inparfile - ACT resources
                    // STEP and IGES files are matched by extension alone, so every such file in
                    // the directory is treated as belonging to this source.
                    auxillaryFiles.Add("*.stp"); // inparfile - best effort to capture STEP files referenced in commands. 
                    auxillaryFiles.Add("*.step");
                    auxillaryFiles.Add("*.igs");
                    auxillaryFiles.Add("*.iges");
                    break;
            }

            return auxillaryFiles;
        }

        /// <summary>
        /// Gets the auxillary file names that are copied to the transfers folder
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="strFileLocation">The path to the existing file</param>
        /// <param name="dataType">Type of source data to be sent into mechanical as defined in SimulationModelAttributes.SUPPORTED_TRANSFER_TYPES.</param>
        /// <returns>The list of auxillary file names</returns>
        internal static Set<string> GetGeneratedAuxillaryFileNamesForSource(IQueryContext context, 
                string strFileLocation, string dataType)
        {
            Set<string> auxillaryFiles = new Set<string>();

            if (string.IsNullOrEmpty(strFileLocation))
            {
                return auxillaryFiles;
            }

            // Get the file name for all the transfers directories (this needs to happen for remote processes as well
            // since they will export the info for the main client when transferring to transfers folder
            string fileNameStripped = Path.GetFileName(strFileLocation);

            // On model conversion, we always generate mapping files explicitly, so here we use the most comprehensive search pattern.
            auxillaryFiles.Add(Path.ChangeExtension(fileNameStripped, ".*.mapping"));

            switch (dataType)
            {
                case "EnhancedModelData":
                    // On model conversion, we always generate mapping files explicitly, so here we use the most comprehensive search pattern.
                    auxillaryFiles.Add(Path.ChangeExtension(fileNameStripped, ".mapping"));
                    break;

                case "InputFile":
                case "SolidSectionData":
                    auxillaryFiles.Add(Path.ChangeExtension(fileNameStripped, ".acmo"));
                    auxillaryFiles.Add(Path.ChangeExtension(fileNameStripped, ".pmdb"));
                    // On model conversion, we always generate mapping files explicitly, so here we use the most comprehensive search pattern.
                    auxillaryFiles.Add(Path.ChangeExtension(fileNameStripped, ".mapping"));
					// Example: "part.dat" gives "part_ext.h5".
					auxillaryFiles.Add(Path.GetFileNameWithoutExtension(fileNameStripped) + "_ext.h5");
					break;

                case "SimulationSolutionOutputProvider":
                case "ExternalModelOutputProvider":
                case "MeshingAssemblyTransferType":
                    auxillaryFiles.Add(Path.ChangeExtension(fileNameStripped, ".acmo"));
                    auxillaryFiles.Add(Path.ChangeExtension(fileNameStripped, ".pmdb"));
					auxillaryFiles.Add(Path.GetFileNameWithoutExtension(fileNameStripped) + "_ext.h5");
					break;
            }

            return auxillaryFiles;
        }

        /// <summary>
        /// Unregisters the transfer file, and optionally deletes it
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="sourceFile">List of source file references</param>
        /// <param name="dataType">Type of source data to be sent into mechanical as defined in SimulationModelAttributes.SUPPORTED_TRANSFER_TYPES.</param>
        /// <param name="transferDirectory">The directory to which the files where transferred - must be non if bDelete is true</param>
        /// <param name="bDelete">Whether the files cached in the transfers directory should be deleted</param>
        /// <param name="bCopiedOnly">If true, only copied files are removed. If false, both copied and generated files are removed.</param>
        internal static void UnregisterTransferFile(IFullContext context, DataReference sourceFile, string dataType, string transferDirectory, bool bDelete, bool bCopiedOnly)
        {
            // Unregister the main file
            string fullSourceFilePath = GetFilePath(context, sourceFile, dataType);

            // A null or dead reference gives no path, so nothing is unregistered or deleted.
            if (string.IsNullOrEmpty(fullSourceFilePath))
            {
                return;
            }
            // If file is not registered, we don't have to do anything
            var sourceFileRef = GetRegisteredFileQuery.InvokeAndWait(context, fullSourceFilePath);
            // The registered file for this path must be this exact reference; if another reference
            // owns the path, neither it nor any side file is touched.
            if (!object.ReferenceEquals(sourceFile, sourceFileRef))
            {
                return;
            }
            UnregisterFileCommand.InvokeAndWait(context, sourceFile, true, true);

            // Prepare to unregister the associated transfer files
            if (string.IsNullOrEmpty(transferDirectory))
            {
                // With no explicit directory, side files are searched for next to the main file.
                transferDirectory = Path.GetDirectoryName(fullSourceFilePath);
                if (string.IsNullOrEmpty(transferDirectory))
                {
                    return;
                }
            }

            // Auxillary files are only there if the transery directory exists
            if (!Directory.Exists(transferDirectory))
            {
                return;
            }

            // Build the expected list of transfer files
            Set<string> auxillaryFiles = null;
            // bCopiedOnly limits the search to the copied names; otherwise the generated names are
            // searched too.
            if (bCopiedOnly)
            {
                auxillaryFiles = GetCopiedAuxillaryFileNamesForSource(context,
                    fullSourceFilePath, dataType);
            }
            else
            {
                auxillaryFiles = GetAuxillaryFileNamesForSource(context,
                    fullSourceFilePath, dataType);
            }

            foreach (string auxillaryFile in auxillaryFiles)
            {
                // Each name may be a wildcard pattern, so one entry can match many files.
                string[] files = Directory.GetFiles(transferDirectory, auxillaryFile);
                foreach (var cachedFilePath in files)
                {
                    // Do not unregister or delete non existent files
                    if (!string.IsNullOrEmpty(cachedFilePath) && File.Exists(cachedFilePath))
                    {
                        // Unregister the file as nobody needs it
                        DataReference cachedFileRef = GetRegisteredFileQuery.InvokeAndWait(context, cachedFilePath);

                        // Files on disk that are not registered are still backed up or deleted
                        // below; only the unregister step is skipped.
                        if (cachedFileRef != null && cachedFileRef.IsAlive)
                        {
                            UnregisterFileCommand.InvokeAndWait(context, cachedFileRef, false, false);
                        }

                        // Delete the file
                        if (bDelete)
                        {
                            // The file is moved to backup first; the delete runs only if the file
                            // is still there afterwards.
                            context.Project.FileManager.MoveFileToBackup(cachedFilePath);

                            if (File.Exists(cachedFilePath))
                            {
                                File.Delete(cachedFilePath);
                            }
                        }
                        else
                        {
                            // Without bDelete, the file stays where it is and a backup copy is
                            // made.
                            context.Project.FileManager.BackupFile(cachedFilePath);
                        }
                    }
                }
            }

            // Now delete the transfer directory
            if (bDelete)
            {
                try
                {
                    // Directory.Delete is not recursive, so it fails whenever any file is left,
                    // for example one that matched none of the patterns.
                    Directory.Delete(transferDirectory);
                }
                catch (IOException)
                {
                    // Don't do anything, this just must mean that some file is not written to yet.
                }
            }
        }

        /// <summary>
        /// Updates the cached source with the dictionary - differs from the above function as the input dictionary
        /// replaces the existing set (or adds new one).
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="modelRef">The model</param>
        /// <param name="typeSourceDictionary">The set of sources for each of the transfer files</param>
        /// <param name="notify">True if changes, false if not</param>
        internal static void UpdateCachedSources(IFullContext context, DataReference modelRef, Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>> typeSourceDictionary, bool notify)
        {
            // This is a merge: each type in the input replaces the stored entry for that type
            // completely, and types not in the input are kept.
            var cachedSources = context.GetProperty<Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>>>(modelRef, "TransferFiles");
            if (cachedSources == null)
            {
                cachedSources = new Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>>();
            }

            foreach (var typeSourceEntry in typeSourceDictionary)
            {
                if (cachedSources.ContainsKey(typeSourceEntry.Key))
                {
                    cachedSources[typeSourceEntry.Key] = typeSourceEntry.Value;
                }
                else
                {
                    cachedSources.Add(typeSourceEntry.Key, typeSourceEntry.Value);
                }
            }

            if (notify)
            {
                // notify true goes through SetProperty, so change notifications fire.
                context.SetProperty(modelRef, "TransferFiles", cachedSources);
            }
            else
            {
                // notify false writes the data object field directly under the container write
                // lock, so no notification is raised.
                using (((IWriteLockContainer)context).ContainerWriteLock(modelRef.Container))
                {
                    var modelLevelObj = context.Project.TryBind<ModelLevelDataObject>(modelRef);
                    if (modelLevelObj != null)
                    {
                        modelLevelObj.TransferFiles = cachedSources;
                    }
                }
            }
        }

        #region Helper functions for model assembly caching

        /// <summary>
        /// Build a unique path for an ENGD file in the transfer file directory
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="systemId">The system id associated with the model (or model set)</param>
        /// <param name="modelRef">Definitions reference</param>
        /// <param name="upstreamContainer">The upstream container</param>
        /// <param name="doNotOverridePaths">List of paths that should not be overridden</param>
        /// <returns>The path to which the file can be copied</returns>
        internal static string BuildUniqueENGDFileName(IFullContext context, string systemId, DataReference modelRef, DataContainerReference upstreamContainer, List<string> doNotOverridePaths)
        {
            // The base name comes from the model's resources file. Only its directory, stem and
            // extension are used.
            var sourceFilePath = Addin.GetResourcesFileName(context, modelRef, modelRef.Container, systemId);
            string containerSpecificPrefix = string.Empty;
            // Only non-Engineering Data sources get a system-id prefix, so an existing Engineering
            // Data file keeps its old name.
            if (upstreamContainer.Type != "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
            {
                // Add prefix only if it's not the traditional engd source (to maintain backward compatibility in this case).
                containerSpecificPrefix = ProjectHierarchyHelpers.GetSystemIDForContainer(context, upstreamContainer) + "_";
            }
                
            string fileNameWithoutExt = Path.GetFileNameWithoutExtension(sourceFilePath);
            string ext = Path.GetExtension(sourceFilePath);
            string directory = Path.GetDirectoryName(sourceFilePath);

            string destFilePathWithoutExt = directory + Path.DirectorySeparatorChar + containerSpecificPrefix + fileNameWithoutExt;
            string destFilePath = destFilePathWithoutExt + ext;
            
            int fileExists = 1;
            // Example: "C:\t\SYS_res.engd" is taken, so "C:\t\SYS_res.1.engd" is tried, then ".2".
            // This match is case-sensitive on every platform.
            while (doNotOverridePaths.Contains(destFilePath))
            {
                destFilePath = destFilePathWithoutExt + "." + fileExists++ + ext;
            }

            return destFilePath;
        }

        /// <summary>
        /// Gets the directory where a possibly modified resource file should be kept. This could be a directory of the
        /// source file that is not being cached, or the transfers directory.
        /// </summary>
        /// <param name="context">The query context.</param>
        /// <param name="sourceFilePath">The path to the source file.</param>
        /// <param name="dataType">Type of source data to be sent into mechanical as defined in SimulationModelAttributes.*.</param>
        /// <param name="systemId">Schematic system id.</param>
        /// <param name="upstreamContainer">The container whose resource file is being cached.</param>
        /// <returns></returns>
        internal static string GetTransferFilesDirectoryForDatatype(IQueryContext context, string sourceFilePath, string dataType, string systemId, DataContainerReference upstreamContainer)
        {
            // Only .mechdb, and only for these two data types, is sent to the transfer directory
            // here.
            Set<string> dataTypesWithUncachedSource = new Set<string>();
            
            // Mechanical databases are never cached
            if (dataType == "SimulationModelGeneratedMesh" ||
                dataType == "SimulationSolutionOutputProvider")
            {
                dataTypesWithUncachedSource.Add(".mechdb");
            }

            // Some extensions are never cached, so they can stay where they are (so that separate references can share the file and there will be a single instance)
            if (string.IsNullOrEmpty(sourceFilePath) || dataTypesWithUncachedSource.Contains(Path.GetExtension(sourceFilePath)))
            {
                return GetTransferFilesDirectory(context, systemId, upstreamContainer);
            }

            return Path.GetDirectoryName(sourceFilePath);
        }

        /// <summary>
        /// Build the path for a per-upstream-container subdirectory in which resource files produced by the upstream container which are in the transfer file directory
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="systemId">The system id associated with the model (or model set)</param>
        /// <param name="upstreamContainer">The upstream container</param>
        /// <returns>The directory</returns>
        internal static string GetTransferFilesDirectory(IQueryContext context, string systemId, DataContainerReference upstreamContainer)
        {
            // The context is cast to IExecutionContext, so a query context that does not implement
            // it throws here.
            string activeDirectory = ((IExecutionContext)context).Project.FileManager.GetActiveAddinDirectoryPath(systemId,
                "MECH");

            // Example: a container named "Mesh" gives "<active MECH dir>\Mesh"; each upstream
            // container gets its own subdirectory.
            string transferFilesDirectory = Path.Combine(activeDirectory, upstreamContainer.Name);

            return transferFilesDirectory;
        }

        /// <summary>
        /// Build a unique path for the specified file in the transfer file directory
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="systemId">The system id associated with the model (or model set)</param>
        /// <param name="upstreamContainer">The upstream container</param>
        /// <param name="sourceFilePath">The full source file path</param>
        /// <param name="doNotOverridePaths">List of paths that should not be overridden</param>
        /// <returns>The path to which the file can be copied</returns>
        internal static string BuildUniqueFileNameToCopy(IFullContext context, string systemId, DataContainerReference upstreamContainer, string sourceFilePath, List<string> doNotOverridePaths)
        {
            string transferFilesDirectory = GetTransferFilesDirectory(context, systemId, upstreamContainer);

            return BuildUniqueFileNameToCopy(transferFilesDirectory, sourceFilePath, doNotOverridePaths);
        }

        /// <summary>
        /// Build a unique path for the specified file in the transfer file directory.
        /// </summary>
        /// <param name="dataTransferFilesDirectory">Path of the directory where unique name of the file is to be build from source file name.</param>
        /// <param name="sourceFilePath">The full source file path.</param>
        /// <param name="doNotOverridePaths">List of paths that should not be overridden.</param>
        /// <returns>The path to which the file can be copied.</returns>
        internal static string BuildUniqueFileNameToCopy(string dataTransferFilesDirectory, string sourceFilePath, List<string> doNotOverridePaths)
        {           
            string extension = Path.GetExtension(sourceFilePath);
            string fileNameWithoutExtensions = Path.Combine(dataTransferFilesDirectory ,  Path.GetFileNameWithoutExtension(sourceFilePath));
            string destFilePath = fileNameWithoutExtensions + extension;

            int fileExists = 1;
            // Paths are case-sensitive on Unix, so only an exact match counts as taken there.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // Case-sensitive comparison for Linux.
                while (doNotOverridePaths.Contains(destFilePath))
                {
                    destFilePath = fileNameWithoutExtensions + "." + fileExists++ + extension;
                }
            }
            else
            {
                // Elsewhere a path that differs only in case counts as taken, so "A.dat" and
                // "a.dat" never both get used.
                while (doNotOverridePaths.Exists(path => string.Compare(path, destFilePath, true) == 0))
                {
                    // Example: "dir\f.dat" is taken, so "dir\f.1.dat" is tried next, then
                    // "dir\f.2.dat".
                    destFilePath = fileNameWithoutExtensions + "." + fileExists++ + extension;
                }
            }
                  
            return destFilePath;
        }

        #endregion

        /// <summary>
        /// Is there any existing source that provides engineering data
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="sources">The sources</param>
        /// <returns>True if there is an engineering data provider</returns>
        internal static bool AnySourceProvidesEngineeringData(IQueryContext context, IEnumerable<DataContainerReference> sources)
        {
            foreach (var sourceContainer in sources)
            {
                // For supporting Engineering Data do not use the container type directly as the assumption of engineering data
                // called by transfer files is expected to exactly match "Engineering Data".
                Output<bool> sourceProvidesED = new Output<bool>();
                // The invoked method reports through the Output object instead of a return value.
                ArgumentDictionary methodArgs = new ArgumentDictionary
                {
                    {"Container", sourceContainer},
                    {"CanProvide", sourceProvidesED}
                };

                context.InvokeMethodAndWait(
                    sourceContainer,
                    "CanProvideEngineeringData",
                    methodArgs);

                // Returns on the first source that can provide the data; the remaining sources are
                // not asked.
                if (sourceProvidesED.Get())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Update model assembly internally provided data
        /// </summary>
        /// <remarks>
        /// Because of the join schema in effect, we can only update the whole
        /// internally provided data connection rather than one single data type.
        /// </remarks>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="modelContainer">The model to connect the engineering data source to</param>
        /// <param name="sourceContainer">The container supporting engineering data</param>
        internal static void UpdateInternallyProvidedDataConnection(IFullContext context, DataContainerReference modelContainer, DataContainerReference sourceContainer)
        {
            SourceContainerDictionary sources =
                    GetSourcesForContainerQuery.InvokeAndWait(context, modelContainer);
            // The container is matched by reference only, so a source known under a different
            // reference object is not found and nothing is updated.
            if (SourcesContain(sources, sourceContainer))
            {
                UpdateInternallyProvidedDataConnection(context, modelContainer, sourceContainer.Type);
            }
        }

        /// <summary>
        /// Update model assembly internally provided data
        /// </summary>
        /// <remarks>
        /// Because of the join schema in effect, we can only update the whole
        /// internally provided data connection rather than one single data type.
        /// </remarks>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="modelContainer">The model to connect the engineering data source to</param>
        /// <param name="containerType">The type of the container supporting engineering data</param>
        internal static void UpdateInternallyProvidedDataConnection(IFullContext context, DataContainerReference modelContainer, string containerType)
        {
            SourceContainerDictionary sources =
                        GetSourcesForContainerQuery.InvokeAndWait(context, modelContainer);
            bool anySourceProvidingED =
                        AnySourceProvidesEngineeringData(context, GetSourcesOfType(sources, containerType));
            bool internallyProvidingED =
                        IsEngineeringDataInternallyProvided(context, modelContainer);
            // A provider exists but the model is not yet linked internally: turn on internal
            // provision. No provider but an internal link exists: the link is removed below. The
            // other two cases change nothing.
            if (anySourceProvidingED)
            {
                if (internallyProvidingED == false)
                {
                    SetInternallyProvidedDataCommand.InvokeAndWait(
                        context, modelContainer,
                        new List<string>() { "EngineeringData" },
                        false);
                }
            }
            else
            {
                if (internallyProvidingED == true)
                {
                    DataReference masterComponent = GetMasterComponentForContainerQuery.InvokeAndWait(context, modelContainer);
                    DataReference parentSystem = GetSystemForComponentQuery.InvokeAndWait(context, masterComponent);

                    List<DataReference> siblingComponents = context.GetProperty<List<DataReference>>(parentSystem, "Components");
                    DataReference sharedEngineeringData = null;
                    // The first sibling component whose base name is "Engineering Data" is used.
                    foreach (var component in siblingComponents)
                    {
                        // Check For Engineering data 
                        if (component.BaseName.Equals("Engineering Data"))
                        {
                            sharedEngineeringData = component;
                            break;
                        }
                    }

                    // With no such component there would be no Engineering Data source left, so
                    // deletion is refused with a message for the user and no call stack.
                    if (sharedEngineeringData == null)
                    {
                        // No sources for engineering data => cannot fulfil the mandatory requirement
                        // Cannot delete the last source for engeering data                
                        throw new UserReadableFailureException(
                            Message.Format(
                                        "Cannot delete the transfer connection as it removes Engineering Data source to {0}. " +
                                        "First Recreate Deleted Components on {1} and then delete the transfer connection.",
                                        CellUIDisplayHelper.BuildNameWithCoordinate(CellUIDisplayHelper.PSView, masterComponent, false),
                                        CellUIDisplayHelper.BuildNameWithCoordinate(CellUIDisplayHelper.PSView, parentSystem, true)
                                        )).SetIncludeCallStack(false);

                    }

                    // In order to sucessfully delete the last connection, follow these steps:
                    // -1- Re-add Engineering Data -> restore the engineering data connections if any were there
                    // -2- Update the input requirements template for the last template, by allowing infinite connections
                    //     This is required as after we re-add the engineering data, the input requirements template will
                    //     not let you add more than 1 engineering data connection. 
                    // -3- Delete the transfer connection to engineering data
                    // -4- Restore the input requirements template to the old requirements by calling setinputrequirements
                    DataReference schemaRef = context.GetProperty<DataReference>(masterComponent, "Template");
                    // The original list is kept as it is so it can be restored in the finally
                    // block.
                    List<List<Dictionary<string, object>>> requiredInputTypes = context.GetProperty<List<List<Dictionary<string, object>>>>(schemaRef, "RequiredInputTypes");
                    // Step2: Update the input requirement template
                    List<List<Dictionary<string, object>>> newInputs = new List<List<Dictionary<string, object>>>();
                    foreach (var tempMatrix in requiredInputTypes)
                    {
                        List<Dictionary<string, object>> localMatrix = new List<Dictionary<string, object>>();
                        newInputs.Add(localMatrix);
                        foreach (var descriptor in tempMatrix)
                        {
                            object val;
                            if (descriptor.TryGetValue("Type", out val) && val != null && (string)val == "EngineeringData")
                            {
                                // If the descriptor is engineering data create a new descriptor by processing the value pairs
                                Dictionary<string, object> newDescriptor = new Dictionary<string, object>();
                                localMatrix.Add(newDescriptor);
                                foreach (var valPair in descriptor)
                                {
                                    if (valPair.Key == "MaxNumberOfInputs")
                                    {
                                        // -1 lifts the input limit, so re-adding Engineering Data
                                        // does not fail while the old connection still exists.
                                        newDescriptor.Add("MaxNumberOfInputs", -1);
                                    }
                                    else
                                    {
                                        newDescriptor.Add(valPair.Key, valPair.Value);
                                    }
                                }
                            }
                            else
                            {
                                // Descriptors for other input types are reused by reference; only
                                // Engineering Data descriptors are copied.
                                localMatrix.Add(descriptor);
                            }
                        }
                    }
                    // The relaxed template is set before the try block, so the finally block
                    // restores the original even when a later step throws.
                    context.SetProperty(schemaRef, "RequiredInputTypes", newInputs);
                    try
                    {
                        // Step1: Re-add Engineering Data -> restore the engineering data connections if any were there
                        AddSourceToComponentCommand.InvokeAndWait(context, sharedEngineeringData, masterComponent);
                        // Step3: Delte the transfer connection to engineering data
                        DeleteTransferConnectionCommand.InvokeAndWait(context, masterComponent, masterComponent);
                    }
                    finally
                    {
                        // Step4: Restore the input requirements template to the old requirements by
                        context.SetProperty(schemaRef, "RequiredInputTypes", requiredInputTypes);
                    }
                }
            }
        }

        private static bool IsEngineeringDataInternallyProvided(Melmedex.Core.Commands.IFullContext context, DataContainerReference modelContainer)
        {
            // Should not call this method if context is IMutableContext as we already have the methods to check internally provided data.
            SourceContainerDictionary sources =
                GetSourcesForContainerQuery.InvokeAndWait(context, modelContainer);
            foreach (KeyValuePair<string, List<DataContainerReference>> connection in sources)
            {
                // We need to search by transfer type here as we want to support the cell id
                // check even if previously a resource file is found (as needed for
                // backwards compatibility cases), though UpdateInternallyProvidedDataConnection
                // could get rid of those after collecting sources of type container type.
                if (connection.Key == "EngineeringData")
                {
                    // Only the first EngineeringData entry is checked, and it counts as internal
                    // only when the model container itself is listed as a source.
                    return connection.Value.Contains(modelContainer);
                }
            }
            return false;
        }

        /// <summary>
        /// Build a deduplicated list of containers providing a certain type of data
        /// </summary>
        /// <param name="sources">The sources</param>
        /// <param name="type">The type of data provider to filter out</param>
        /// <returns>The list of containers providing the given type</returns>
        private static IEnumerable<DataContainerReference> GetSourcesOfType(SourceContainerDictionary sources, string type)
        {
            foreach (var connections in sources.Values)
            {
                foreach (var connection in connections)
                {
                    if (connection.Type == type)
                    {
                        // A container listed under several keys is yielded once for each listing;
                        // nothing is deduplicated.
                        yield return connection;
                    }
                }
            }
        }

        /// <summary>
        /// Check to see if a container already exists in a group of sources
        /// </summary>
        /// <param name="sources">The grouped sources</param>
        /// <param name="container">The container to check for</param>
        /// <returns>True if container found</returns>
        private static bool SourcesContain(SourceContainerDictionary sources,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container)
        {
            foreach (var connections in sources.Values)
            {
                foreach (var connection in connections)
                {
                    // Notice: do not use .Equals below as it also compares Resource type when both are ResourceReference.
                    // For ANSMECH-1185, we only use the DataProvider container to check and not the resource type.
                    if (object.ReferenceEquals(container, connection))
                    {
                        // Reference equality is used so that only the provider container is
                        // compared.
                        return true;
                    }
                }
            }

            return false;
        }
       
        /// <summary>
        /// If fileRef references a live file that can be mapped to the specified design point, it is added to sourcesList
        /// </summary>
        private static void UpdateFileReferenceIfAlive(IFullContext context, DataReference fileRef, List<DataReference> sourcesList, string targetDesignPointDirectoryName)
        {
            if (fileRef == null || fileRef.IsAlive == false)
            {
                return;
            }

            // If a design point is provided, map it to that design point's value.
            DataReference fileRefDesignPoint = GetDesignPointFileQuery.InvokeAndWait(context, fileRef, targetDesignPointDirectoryName);
            // A null result, meaning the file has no mapping for the design point, leaves the file
            // out of the list.
            if (fileRefDesignPoint != null)
            {
                sourcesList.Add(fileRefDesignPoint);
            }
        }

        /// <summary>
        /// Get all the cached source paths for the given model reference. Those are all
        /// the resource files and auxillary files created upon a solution import to
        /// model assembly, if exists.
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="modelRef">The model containing all the cached source paths.</param>
        /// <returns>List of all cached file sources</returns>
        internal static Set<string> GetAllCachedSourcesPaths(IQueryContext context, DataReference modelRef)
        {
            Set<string> allCachedSources = new Set<string>();
            var allCachedSourcesOfAllTypes = GetAllCachedSources(context, modelRef);
            if (allCachedSourcesOfAllTypes != null)
            {
                foreach (KeyValuePair<string, Dictionary<DataContainerReference, List<DataReference>>> sourcesOfOneType in allCachedSourcesOfAllTypes)
                {
                    var dataType = sourcesOfOneType.Key;
                    foreach (KeyValuePair<DataContainerReference, List<DataReference>> cachedFilesOfOneContainer in sourcesOfOneType.Value)
                    {
                        foreach (var fileRef in cachedFilesOfOneContainer.Value)
                        {
                            string mechFilePath = GetFilePath(context, fileRef, dataType);
                            if (!string.IsNullOrEmpty(mechFilePath))
                            {
                                // Add main data file to the set.
                                allCachedSources.Add(mechFilePath);

                                // Now add auxillary file paths to the set:
                                // First locate our transfer directory for the given file:
                                var systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, modelRef.Container);
                                // The directory depends on the data type and extension: a .mechdb
                                // file of a mesh or solution type points to the per-container
                                // transfer directory, any other file to its own directory.
                                var transfersDir = GetTransferFilesDirectoryForDatatype(context, GetFilePath(context, fileRef, dataType), dataType, systemId, cachedFilesOfOneContainer.Key);
                                if (!string.IsNullOrEmpty(transfersDir) && Directory.Exists(transfersDir))
                                {
                                    // Get the names of all files expected to be in the transfers directory and
                                    // search for those specific names:
                                    var filesToSearchFor = GetAuxillaryFileNamesForSource(context, mechFilePath, dataType);
                                    foreach (var fileName in filesToSearchFor)
                                    {
                                        // The names may be wildcards, so every matching file in
                                        // that directory is added, not just the files tied to this
                                        // source.
                                        allCachedSources.AddMany(Directory.GetFiles(transfersDir, fileName));
                                    }
                                }
                            }
                            
                        }
                    }
                }
            }

            return allCachedSources;
        }

        /// <summary>
        /// After this call, ProjectHierarchyHelpers.GetSystemDisplayNameForContainer(context, importOption.GetValue<DataReference>(context, SimulationModelAttributes.SOURCE).Container)
        /// could be written to sourceImportOption.UserSpecifiedTag if needed. For each null sourceImportOption.UserSpecifiedTag in the input importOptions list, check if the method need to be applied.
        /// Will skip if the ObjectRenaming type is not 'BasedOnUserInput', or the input list is null or empty.
        /// </summary>
        public static void InitializeUserSpecifiedTagsIfNeeded(IFullContext context, List<DataReference> importOptions)
        {
            // An empty or null list leaves all tags as they are.
            if (importOptions == null || importOptions.Count <= 0) { return; } // List empty or null.

            var generalModelAssemblyPropertiesDataRef = context.GetDataReferencesByType(importOptions[0].Container, "GeneralModelAssemblyProperties").TryFirst();
            // The renaming mode is read only from the container of the first option, so all
            // options are expected to share that container.
            if (generalModelAssemblyPropertiesDataRef == null ||
                context.GetProperty<GeneralModelAssemblyProperties.ObjectRenamingTypeInMechanical>(generalModelAssemblyPropertiesDataRef, "ObjectRenaming") != GeneralModelAssemblyProperties.ObjectRenamingTypeInMechanical.BasedOnUserInput) { return; }

            foreach (var importOption in importOptions)
            {
                if (importOption != null && context.GetProperty<string>(importOption, "UserSpecifiedTag") == null)
                {
                    DataReference sourceRef = context.GetProperty<DataReference>(importOption, "Source");
                    // This writes only non-null options whose tag is still null. A
                    // null Source property would throw here.
                    context.SetProperty(importOption, "UserSpecifiedTag", ProjectHierarchyHelpers.GetSystemDisplayNameForContainer(context, sourceRef.Container));
                }
            }
        }

        /// <summary>
        /// Go through the containerRef's source to find all the ModelAssemblyData providers and check if we should also call InitializeUserSpecifiedTagsIfNeeded() for corresponding importOption.
        /// This function will call InitializeUserSpecifiedTagsIfNeeded() from 2xR2 extensions. Then 2xR1 model has each sourceImportOption.UserSpecifiedTag in the workbench saved. However, 181 may not have UserSpecifiedTag filled with non-null value. They will be null by default when
        /// upgrading to 2xR2.
        /// Leave a param List of sources to allow partial update in case anything is added/removed after this method.
        /// </summary>
        public static void InitializeUserSpecifiedTagsIfNeeded(IFullContext context, DataContainerReference modelContainerRef, List<DataContainerReference> sources = null)
        {
            var modelAssemblyProviders = GetModelAssemblyDataProviders(modelContainerRef, false);
            if (modelAssemblyProviders == null) { return; }

            foreach (var source in modelAssemblyProviders)
            {
                if (sources == null || sources.Contains(source))
                {
                    var importOption = ProjectHierarchyHelpers.GetSimulationImportOptionsBySource(context, modelContainerRef, source);
                    // Only tags that are null get filled; an empty string counts as a tag the user
                    // has set.
                    if (importOption != null && context.GetProperty<string>(importOption, "UserSpecifiedTag") == null)
                    {
                        context.SetProperty(importOption, "UserSpecifiedTag", ProjectHierarchyHelpers.GetSystemDisplayNameForContainer(context, source));
                    }
                }
            }
        }

        /// <summary>
        /// Update the cell ids in WB1 for the data transfer of a single model assembly data provider.
        /// </summary>
        public static bool UpdateModelAssemblyDataSourcesIds(IProtectedContext context, DataContainerReference modelContainerRef, List<DataContainerReference> sources = null)
        {
            View psView = CellUIDisplayHelper.PSView;
            var modelAssemblyProviders = GetModelAssemblyDataProviders(modelContainerRef, false);
            if (modelAssemblyProviders != null && modelAssemblyProviders.Count > 0)
            {
                // With no properties object, BasedOnUserInput is assumed, so tags are read.
                GeneralModelAssemblyProperties.ObjectRenamingTypeInMechanical objectRenamingType = GeneralModelAssemblyProperties.ObjectRenamingTypeInMechanical.BasedOnUserInput;
                var generalModelAssemblyPropertiesDataRef = context.GetDataReferencesByType(modelContainerRef, "GeneralModelAssemblyProperties").TryFirst();
                if (generalModelAssemblyPropertiesDataRef != null)
                {
                    objectRenamingType = context.GetProperty<GeneralModelAssemblyProperties.ObjectRenamingTypeInMechanical>(generalModelAssemblyPropertiesDataRef, "ObjectRenaming");
                }

                Dictionary<string, string[]> loadSourceCellIDDictionary = new Dictionary<string, string[]>();
                foreach (var source in modelAssemblyProviders)
                {
                    if (sources == null || sources.Contains(source))
                    {
                        // Entries are keyed by container name; when two providers share a name,
                        // the first one wins.
                        if (!loadSourceCellIDDictionary.ContainsKey(source.Name))
                        {
                            string loadSourceCellID = string.Empty;
                            if (psView != null)
                            {
                                loadSourceCellID = UIHelpers.GetIdForContainer(psView, source);
                            }

                            string userSpecifiedTag = string.Empty;
                            if (objectRenamingType == GeneralModelAssemblyProperties.ObjectRenamingTypeInMechanical.BasedOnUserInput)
                            {
                                var importOption = ProjectHierarchyHelpers.GetSimulationImportOptionsBySource(context, modelContainerRef, source);
                                if (importOption != null)
                                {
                                    userSpecifiedTag = context.GetProperty<string>(importOption, "UserSpecifiedTag");
                                }
                            }

                            string sourceDisplayName = ProjectHierarchyHelpers.GetSystemDisplayNameForContainer(context, source);

                            // Each entry is ordered as cell id, display name, user tag. The tag
                            // stays empty unless renaming is based on user input.
                            loadSourceCellIDDictionary.Add(source.Name, new[] { loadSourceCellID, sourceDisplayName, userSpecifiedTag });
                        }
                    }
                }

                return CellUIDisplayHelper.UpdateModelAssemblyDataCellIdsInWB1(context, modelContainerRef, loadSourceCellIDDictionary, objectRenamingType);
            }
            // No providers means nothing to update, and that counts as success.
            return true;
        }

        /// <summary>
        /// Update the cell ids set in WB1 for the Ext loads, except for most direct source given by extLoadId.
        /// </summary>
        public static void UpdateDataSourcesIdSet(IProtectedContext context, DataContainerReference modelContainerRef, int extLoadId)
        {
            View psView = CellUIDisplayHelper.PSView;
            // Without the schematic view no cell ids can be looked up, so nothing is updated.
            if (psView == null) { return; }

            // key = source container name, value = map of source cell ID to referencing XML
            Dictionary<string, Dictionary<string, string>> cellIDSet = new Dictionary<string, Dictionary<string, string>>();

            // A negative id means every source of the model and of its downstream Mechanical
            // containers is refreshed; any other value refreshes only that one load source.
            if (extLoadId < 0)
            {
                var allReferencingContainers = ProjectHierarchyHelpers.GetDownstreamReferencingMechanicalContainers(context, modelContainerRef);
                // The model itself is included, so its own sources are covered too.
                allReferencingContainers.Add(modelContainerRef); // Add model as a "downstream container" too

                foreach (var refContainer in allReferencingContainers)
                {
                    var containerType = context.Project.GetContainerType(refContainer);
                    if (containerType.Contains("Melmedex.Simulation.Core.Addin:SimulationModel") ||
                        containerType.Contains("Melmedex.Simulation.Core.Addin:SimulationSetup"))
                    {
                        var loadsSources = GetSourcesForContainerQuery.InvokeAndWait(refContainer);

                        foreach (var sourceList in loadsSources.Values)
                        {
                            foreach (var srcContainer in sourceList)
                            {
                                // Keyed by name; the first container seen with a given name wins.
                                if (!cellIDSet.ContainsKey(srcContainer.Name))
                                {
                                    // See if source of this very container has a CellId set
                                    string sourceContCellID = CellUIDisplayHelper.CellIDExists(srcContainer) ?
                                                                    CellUIDisplayHelper.GetCellID(srcContainer) :
                                                                    UIHelpers.GetIdForContainer(psView, srcContainer);

                                    Dictionary<string, string> referencedXMLsMap = new Dictionary<string, string>();

                                    // Set source cell id:
                                    referencedXMLsMap.Add(sourceContCellID, String.Empty);

                                    cellIDSet.Add(srcContainer.Name, referencedXMLsMap);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                DataSourceHelper helper = new DataSourceHelper(context);
                var meshRef = helper.GetEntity(modelContainerRef, "MechanicalModel");
                if (meshRef == null)
                {
                    return;
                }
                var simConnContRef = helper.GetEntity(meshRef.Container, "SimulationConnection");
                if (simConnContRef == null)
                {
                    return;
                }
                SimulationConnection connection = Addin.GetSimulationConnectionObject(context, simConnContRef);
                if (connection == null)
                {
                    return;
                }
                // Load sources can be set containers OR components. Must go that route first, then evt containers
                var targetDataRef = connection.GetDataReferenceForDSId(extLoadId, WB2CellType.Component) ??
                                    connection.GetDataReferenceForDSId(extLoadId, WB2CellType.Container);

                if (targetDataRef == null)
                {
                    return;
                }

                // Now, with the given direct load source, update the pairs:
                if (!cellIDSet.ContainsKey(targetDataRef.Container.Name))
                {
                    // See if source of this very container has a CellId set
                    string sourceContCellID = CellUIDisplayHelper.CellIDExists(targetDataRef.Container) ?
                                                    CellUIDisplayHelper.GetCellID(targetDataRef.Container) :
                                                    UIHelpers.GetIdForContainer(psView, targetDataRef.Container);

                    Dictionary<string, string> referencedXMLsMap = new Dictionary<string, string>
                    {
                        { sourceContCellID, String.Empty }
                    };
                    cellIDSet.Add(targetDataRef.Container.Name, referencedXMLsMap);
                }
            }

            // Now, after all containers referencing this model, update the related MECH data transfer XML cell IDs:
            CellUIDisplayHelper.UpdateDataCellIdSetInWB1(context, modelContainerRef, cellIDSet);
        }

        #region Model assembly data provider information

        /// <summary>
        /// Get a list of connected components that act as model assembly data providers such that the owner MECH container
        /// knows which container and component Ids to provide to his own model assembly KWs (Name & AssemblyId)
        /// </summary>
        public static List<DataContainerReference> GetModelAssemblyDataProviders(DataContainerReference dcr,
            bool bExcludeSlaves)
        {
            List<DataContainerReference> modelAssemblyDataProviders =
                GetSourcesOfTypes(dcr, GetModelAssemblyProviderTypes(false));

            if (bExcludeSlaves)
            {
                List<DataContainerReference> modelAssemblyDataNonSlaveProviders =
                    new List<DataContainerReference>();
                List<DataContainerReference> masterContainers;

                foreach (var singleProvider in modelAssemblyDataProviders)
                {
                    // The current query context is used here, not one passed by the caller.
                    if (!IsSlaveConnection(CurrentContext.AsQueryContext, dcr,
                        singleProvider, "ACP.Addin:SetupContainer",
                        "Melmedex.Simulation.Core.Addin:SimulationModel", out masterContainers))
                    {
                        // Not a slave
                        modelAssemblyDataNonSlaveProviders.Add(singleProvider);
                    }
                }

                modelAssemblyDataProviders = modelAssemblyDataNonSlaveProviders;
            }


            return modelAssemblyDataProviders;
        }

        /// <summary>
        /// Gets a list of types that might act as model-assembly data providers, the display data source does
        /// not include the external data type for RD.
        /// </summary>
        /// <param name="bForSimulationImportOptions">Set to true for simulation import options where external data is added explicitly in UI.</param>
        public static List<string> GetModelAssemblyProviderTypes(bool bForSimulationImportOptions)
        {
            var modelAssemblyProviderTypes = new List<string>
            {
                "SimulationModelGeneratedMesh",
                "EnhancedModelData",
                "SolidSectionData",
                "InputFile",
                "SimulationSolutionOutputProvider",
                "Modeler",
                "AIMGeometryMeshOutputProvider",
                "AIMMechanicalPhysicsDefinitionOutputProvider",
                "MeshingAssemblyTransferType"
            };

            // Exclude external model for SimulationImportOptions, but include it for display load sources XMLs
            if (!bForSimulationImportOptions)
            {
                // External model output is added only for the display of load sources, never for
                // import options.
                modelAssemblyProviderTypes.Add("ExternalModelOutputProvider");
            }
            return modelAssemblyProviderTypes;
        }

        #endregion

        /// <summary>
        /// Get a list of connected components that act as external field data providers
        /// </summary>
        public static List<DataContainerReference> GetExternalFieldDataProviders(DataContainerReference dcr)
        {
            var transferTypes = new List<string>
            {
                "FluentSolution",
                "IcePakResults",
                "CFXSolution",
                "CFXSolutionData",
                "MechanicalSolution",
                "ExternalDataSetup",
                "PrirezaHeatLossDataObject",
                "PrirezaForceDataObject",
                "PrirezaForceAndMomentDataObject",
                "SimulationSolutionDataInternal"
            };
            var modelAssemblyDataProviders = GetSourcesOfTypes(dcr,
                transferTypes);

            return modelAssemblyDataProviders;
        }

        /// <summary>
        /// Build a deduplicated list of containers providing a certain set of data types.
        /// </summary>
        internal static List<DataContainerReference> GetSourcesOfTypes(DataContainerReference dcr,
            System.Collections.Generic.IEnumerable<string> transferTypes)
        {
            List<DataContainerReference> modelAssemblyDataProviders =
                new List<DataContainerReference>();
            SourceContainerDictionary modelContainerSources =
                GetSourcesForContainerQuery.InvokeAndWait(dcr);
            if (modelContainerSources == null)
            {
                return modelAssemblyDataProviders;
            }

            foreach (var modelMechTransferType in transferTypes)
            {
                List<DataContainerReference> sourcesForGivenType;
                if (modelContainerSources.TryGetValue(
                    modelMechTransferType,
                    out sourcesForGivenType) &&
                    sourcesForGivenType != null)
                {
                    // Containers are appended per type without deduplication, so a container that
                    // provides several types appears more than once.
                    modelAssemblyDataProviders.AddRange(sourcesForGivenType);
                }
            }

            return modelAssemblyDataProviders;
        }

        /// <summary>
        /// Gets the slave connection from an aim physics node.
        /// </summary>
        /// <param name="context">Can be a full, mutable, protected context, or a fast read-only context.</param>
        /// <param name="modelContainer">The model container.</param>
        /// <param name="masterContainer">The master container for the connection.</param>
        internal static Connection GetSlaveConnectionFromAIMPhysics(IQueryContext context, DataContainerReference modelContainer, DataContainerReference masterContainer)
        {
            var containerConnectionsDataRef = context.GetDataReferencesByType(modelContainer, "ContainerConnections").TryFirst();
            var  allParticipants = context.TryBind<ContainerConnections>(containerConnectionsDataRef);

            var connections = allParticipants.BuildConnectionSet();
            foreach (Connection connection in connections)
            {
                // Must do this per connection as the other function no longer works for single connections
                List<DataContainerReference> masterContainers;
                if (IsSlaveConnection(context, modelContainer, connection.upstreamEntity.Container,
                    "Melmedex.Study.Addin.Addin:Task.Physics Definition", 
                    "Melmedex.Simulation.Core.Addin:SimulationModel", 
                    out masterContainers))
                {
                    // The first connection whose masters include the given container is returned.
                    if (masterContainers.Contains(masterContainer)) { return connection; }
                }
            }

            return null;
        }

        /// <summary>
        /// Determines if a model container is a slave container
        /// </summary>
        /// <param name="context">The query context.</param>
        /// <param name="downstreamContainer">The downstream (or model) container.</param>
        /// <param name="upstreamContainer">The upstream container.</param>
        /// <param name="sourceDownStreamContainerType">The downstream container type for the upstream container (e.g. Study::Task.Physics Definition)></param>
        /// <param name="targetDownstreamContainerType">The downstream container type for the downstream container (e.g. Mechanical::Model)></param>
        /// <param name="masterContainers">The master containers for the slave</param>
        /// <returns>True if a valid set of master containers was found - input and output upstream containers connected</returns>
        internal static bool IsSlaveConnection(IQueryContext context, DataContainerReference downstreamContainer, DataContainerReference upstreamContainer,
            string sourceDownStreamContainerType, string targetDownstreamContainerType, out List<DataContainerReference> masterContainers)
        {
            masterContainers = new List<DataContainerReference>();

            // There is no corresponding AIM physics node, cannot be a slave
            List<DataContainerReference> aimPhysicsSetupContainers =
                ProjectHierarchyHelpers.GetDownstreamContainerOfType(context, upstreamContainer,
                    sourceDownStreamContainerType);

            // With no downstream container of the source type, the upstream container cannot be a
            // slave.
            if (aimPhysicsSetupContainers == null || aimPhysicsSetupContainers.Count <= 0)
            {
                return false;
            }

            foreach (DataContainerReference aimPhysicsSetupContainer in aimPhysicsSetupContainers)
            {
                // Check the AIM physics and see if it contains our model
                List<DataContainerReference> physicsToModels =
                    ProjectHierarchyHelpers.GetDownstreamContainerOfType(context, aimPhysicsSetupContainer,
                        targetDownstreamContainerType);

                // A setup container counts as a master only when it also feeds this same
                // downstream container.
                if (physicsToModels != null && physicsToModels.Count > 0 && physicsToModels.Contains(downstreamContainer))
                {
                    masterContainers.Add(aimPhysicsSetupContainer);
                }
            }

            // Get updated results
            return masterContainers.Count > 0;
        }
    }
}
