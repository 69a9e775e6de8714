/*
 * Keeps an abstract persisted data object's connections to upstream data sources and the files
 * tied to them. UpdateUpstreamConnection walks the source containers reported for this object's
 * container, takes a connection key from the first matching reference in each, and returns the
 * resulting list. ReleaseUpstreamDataConnection then releases any stored connection missing from
 * that list and queues it in InputRefsToBeRemoved. RemoveBrokenUpstreamObjectRefs later drains
 * that queue by unregistering the queued entries' files. The persisted lists are read or written
 * under read or write locks on the object's own container, and static helpers wrap the
 * file-management commands for registering, associating and unregistering files.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using System;
using System.Collections.Generic;

namespace Melmedex.ForteAddin.Data
{
    using Core = Melmedex.Core;


    /// <summary>
    /// Subclasses supply Reload, Clear, Reset and RefreshCell, while this base keeps the upstream
    /// bookkeeping and file helpers.
    /// </summary>
    [DataEntity(BaseEntityName)]
    public abstract class SourceDataObject : DataObject
    {
        public const string BaseEntityName = "SourceDataObject";

        public SourceDataObject(string baseName, DataObjectContainer container)
            : base(baseName, container)
        {
            // Starts empty, so UpdateUpstreamConnection connects to nothing until entries are
            // added here.
            sourceDataTypes = new Dictionary<string, bool>();
            // Starting at -1 makes the first increment yield 0.
            UpdateNumber = -1;
        }


        private bool _unsavedChanges = false;

        public bool UnsavedChanges
        {
            get { return _unsavedChanges; }
            set { _unsavedChanges = value; }
        }

        /// <summary>
        /// Keys are the entity types accepted from upstream; a true value makes
        /// UpdateUpstreamConnection also pass the key as "DataType" when acquiring a connection.
        /// </summary>
        public Dictionary<string, bool> sourceDataTypes;

        /// <summary>
        /// Connections currently held; GetUpstreamObject matches entries here by upstream reference
        /// or file reference.
        /// </summary>
        [Spec(Usage = SpecUsage.Definition, Exposure = ExposureLevel.Required,
            IsPersistent = true)]
        public List<UpstreamObject> UpstreamConnectionObjects { get; set; }

        /// <summary>
        /// Filled by ReleaseUpstreamDataConnection and drained by RemoveBrokenUpstreamObjectRefs.
        /// </summary>
        [Spec(Usage = SpecUsage.Definition, Exposure = ExposureLevel.Required,
            IsPersistent = true)]
        public List<UpstreamObject> InputRefsToBeRemoved { get; set; }

        [Spec(Usage = SpecUsage.Definition, Exposure = ExposureLevel.Required,
            IsPersistent = true)]
        public int UpdateNumber;

        public abstract void Reload(IFullContext context);

        public abstract void Clear(IFullContext context);

        public abstract void Reset(IFullContext context);

        public abstract void RefreshCell(IFullContext context, bool forceUpdate);

        /// <summary>
        /// Increments and reads the counter inside one write lock on this container, so concurrent
        /// callers of this method each get a distinct number; from -1 the first call returns 0.
        /// </summary>
        public int IncreaseFileNumberLocked(IFullContext context)
        {
            int retNumber = -1;
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                UpdateNumber++;
                retNumber = UpdateNumber;
            }
            return retNumber;
        }

        /// <summary>
        /// Increments with no lock, unlike IncreaseFileNumberLocked.
        /// </summary>
        public void IncreaseFileNumber()
        {
            UpdateNumber++;
        }

        /// <summary>
        /// For each requested type, gathers every reference of that type in each source container
        /// listed under it, reading each container under its own read lock. Example: types
        /// ["A","B"] with sources {A: [c1, c2]} returns A references from c1, then from c2, and
        /// nothing for B. A null query result gives an empty list.
        /// </summary>
        public List<DataReference> GetSourceReferences(IEnumerable<string> entityTypes, IQueryContext context)
        {
            List<DataReference> sourceRefs = new List<DataReference>();
            var dataSources = GetSourcesForContainerQuery.InvokeAndWait(context, this.Container.ContainerReference);
            if (dataSources == null) return sourceRefs;

            SourceContainerDictionary sources = dataSources as SourceContainerDictionary;

            foreach (string entityType in entityTypes)
            {
                if (sources.ContainsKey(entityType))
                {
                    foreach (DataContainerReference containerRef in sources[entityType])
                    {
                        using (context.ContainerReadLock(containerRef))
                        {
                            sourceRefs.AddRange(context.Project.GetDataReferencesByType(containerRef, entityType));
                        }
                    }
                }
            }
            return sourceRefs;
        }

        /// <summary>
        /// Returns the dictionary's own list for the entity, or a new empty list when there are no
        /// sources or the entity has no entry.
        /// </summary>
        public List<DataContainerReference> GetUpstreamDataContainerReferences(IQueryContext context, string entity)
        {
            var dataSources = GetSourcesForContainerQuery.InvokeAndWait(context, this.Container.ContainerReference);
            if (dataSources != null)
            {
                SourceContainerDictionary sources = dataSources as SourceContainerDictionary;
                if (sources.ContainsKey(entity))
                {
                    return sources[entity];
                }
            }
            List<DataContainerReference> dataCRef = new List<DataContainerReference>();
            return dataCRef;
        }

        /// <summary>
        /// Default does nothing; subclasses override it.
        /// </summary>
        public virtual void PopulateProviders(IProtectedContext context) { }

        /// <summary>
        /// Default reports no editor open.
        /// </summary>
        public virtual bool EditorOpen()
        {
            return false;
        }

        #region Utility functions

        /// <summary>
        /// Returns 0 for a null reference; otherwise the "ReferenceCount" property is read under a
        /// read lock on the file's own container.
        /// </summary>
        static public long get_reference_count(IProtectedContext context, DataReference fileRef)
        {
            long reference_count = 0;

            if (fileRef != null)
            {
                String filename = GetEntityPropertyQuery.InvokeAndWait(context, fileRef, "Location") as string;
                GetFileTypeQuery.InvokeAndWait(context, filename);


                using (context.ContainerReadLock(fileRef.Container))

                    reference_count = (long)context.Project.GetProperty(fileRef, "ReferenceCount");
            }

            return reference_count;
        }

        /// <summary>
        /// Registers the file with no repository file, then associates it with this object's
        /// container, and returns the new file reference.
        /// </summary>
        public DataReference RegisterAndAssociateFile(IProtectedContext context, string filePath, DataReference fileTypeRef)
        {
            var fileRef = RegisterFile(context, filePath, null, fileTypeRef);
            AssociateFileRefWithcontainer(context, fileRef, this.Container.ContainerReference);

            return fileRef;
        }

        /// <summary>
        /// Returns false without acting on a null or dead reference. Otherwise the file is
        /// disassociated before it is unregistered. Clearing follows force_delete or the
        /// "ClearOldSolutions" preference, but external files are unregistered with neither backup
        /// nor clearing.
        /// </summary>
        public bool UnregisterAndDisassociateFile(IFullContext context, DataReference fileReference, bool force_delete = false, bool external_file = false)
        {
            bool clearOldFiles = force_delete || (bool)Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "ClearOldSolutions");
            bool backup = true;

            if (fileReference == null || !fileReference.IsAlive) return false;
            DisAssociateFileWithContainer(context, fileReference, this.Container.ContainerReference);

            if (external_file)
            {
                backup = false;
                clearOldFiles = false;
            }

            UnRegisterFile(context, fileReference, clearOldFiles, backup);

            return true;
        }


        static public DataReference RegisterFile(IProtectedContext context, string filePath, DataReference repositoryFile, DataReference fileTypeRef )
        {
            return Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(context, filePath, repositoryFile, fileTypeRef);
        }
        /// <summary>
        /// Any exception from the unregister command is caught and dropped, so callers get no sign
        /// of a failed unregister.
        /// </summary>
        static public void UnRegisterFile(IProtectedContext context, DataReference fileReference, bool force_delete = false, bool backup = false)
        {
            try
            {
                Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, fileReference, force_delete, backup);
            }
            catch (Exception)
            {
            }
        }
        static public void AssociateFileRefWithcontainer(IProtectedContext context, DataReference fileref, DataContainerReference containerRef)
        {
            Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context, fileref, containerRef);
        }

        static public void DisAssociateFileWithContainer(IProtectedContext context, DataReference fileref, DataContainerReference containerRef)
        {
            Core.FileManagement.Commands.DisassociateFileWithContainerCommand.InvokeAndWait(context, fileref, containerRef);
        }

        /// <summary>
        /// Returns the first entry, in list order, whose upstream reference or file reference
        /// equals the given reference; null inputs or no match give null.
        /// </summary>
        static public UpstreamObject GetUpstreamObject(DataReference upstreamReference, List<UpstreamObject> upstreamObjList)
        {
            if (upstreamReference == null || upstreamObjList == null) return null;
            foreach (UpstreamObject uo in upstreamObjList)
            {
                if (uo.UpstreamObjectReference == upstreamReference || uo.FileReference == upstreamReference)
                    return uo;
            }

            return null;
        }
        /// <summary>
        /// Only keys found in sourceDataTypes are used, the object's own container is skipped, and
        /// only the first reference of that type in each container counts. A stored entry with a
        /// live key is reused as is; otherwise a key is acquired. Example: sources {"Mesh": [own,
        /// c1]} with sourceDataTypes {"Mesh": false} skips own, and if c1's first Mesh reference is
        /// not stored, returns a new entry of ConnectionType "Mesh" holding the returned key. The
        /// list is returned, not stored.
        /// </summary>
        public List<UpstreamObject> UpdateUpstreamConnection(IFullContext context, SourceContainerDictionary dataSources)
        {
            List<UpstreamObject> currentInputEntities = new List<UpstreamObject>();
            List<UpstreamObject> newInputEntities = new List<UpstreamObject>();
            List<UpstreamObject> acquiredInThisCall = new List<UpstreamObject>();

            String key = null;

            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                List<UpstreamObject> existingUpstreamObjects = this.UpstreamConnectionObjects;
            }

            if (dataSources.Count > 0)
            {
                foreach (var kvp in dataSources)
                {
                    key = kvp.Key;
                    if (sourceDataTypes.ContainsKey(key))
                    {
                        foreach (var dataContainerReference in kvp.Value)
                        {
                            if (dataContainerReference == this.Container.ContainerReference)
                                continue;
                            DataReference dataRef = null;
                            using (context.ContainerReadLock(dataContainerReference))
                            {
                                // Only the first reference of this type is taken; the loop breaks
                                // at once.
                                foreach (var elem in context.Project.GetDataReferencesByType(dataContainerReference, kvp.Key))
                                {
                                    dataRef = elem;
                                    break;
                                }
                            }
                            if (dataRef != null)
                            {
                                UpstreamObject currentObject = GetUpstreamObject(dataRef, this.UpstreamConnectionObjects);
                                // An empty guid marks a stored entry with no live key, so it gets
                                // a new key while keeping its place in the list.
                                if (currentObject == null || currentObject.guid == Guid.Empty)
                                {
                                    UpstreamObject newObj = null;
                                    var outputGuid = new Output<Guid>();
                                    ArgumentDictionary parameters = new ArgumentDictionary();
                                    if (currentObject == null)
                                    {
                                        newObj = new UpstreamObject();
                                    }
                                    else
                                    {
                                        newObj = currentObject;
                                    }
                                    parameters.Add("ConnectionKey", outputGuid);
                                    // A true flag adds the key as "DataType"; false sends only the
                                    // output key slot.
                                    if (sourceDataTypes[key])
                                    {
                                        parameters.Add("DataType", key);
                                    }
                                    context.InvokeMethodAndWait(dataRef, "AcquireDataConnection", parameters);
                                    if (outputGuid.Get() == Guid.Empty)
                                    {
                                        // The connections acquired earlier in this call are released
                                        // first, as they are stored nowhere.
                                        foreach (UpstreamObject acquired in acquiredInThisCall)
                                        {
                                            ArgumentDictionary releaseParameters = new ArgumentDictionary();
                                            releaseParameters.Add("ConnectionKey", acquired.guid);
                                            context.InvokeMethodAndWait(acquired.UpstreamObjectReference, "ReleaseDataConnection", releaseParameters);
                                            acquired.guid = Guid.Empty;
                                        }
                                        throw new InvalidOperationException("Data connection to upstream failed: no key returned");
                                    }

                                    // Reused entries keep their original upstream reference and
                                    // ConnectionType.
                                    if (newObj.UpstreamObjectReference == null)
                                    {
                                        newObj.UpstreamObjectReference = dataRef;
                                        newObj.ConnectionType = key;
                                    }
                                    
                                    newObj.guid = outputGuid.Get();
                                    // Recorded so a later failed acquire in this same call can
                                    // release this key.
                                    acquiredInThisCall.Add(newObj);
                                    newInputEntities.Add(newObj);
                                }
                                else
                                {
                                    newInputEntities.Add(currentObject);
                                }
                            }
                        }
                    }
                }
            }

            return newInputEntities;
        }

        /// <summary>
        /// Releases each stored connection whose upstream reference is absent from
        /// newInputEntities, or every stored one when newInputEntities is null. With a list given,
        /// entries with no upstream reference are left alone. Each released entry is queued in
        /// InputRefsToBeRemoved under its own write lock.
        /// </summary>
        public void ReleaseUpstreamDataConnection(IFullContext context, List<UpstreamObject> newInputEntities)
        {
            List<UpstreamObject> currentInputEntities = new List<UpstreamObject>();

            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                currentInputEntities = this.UpstreamConnectionObjects;
            }

            foreach (UpstreamObject uobj in currentInputEntities)
            {
                if (newInputEntities == null ||
                    (newInputEntities != null && uobj.UpstreamObjectReference != null
                        && GetUpstreamObject(uobj.UpstreamObjectReference, newInputEntities) == null))
                {
                    ArgumentDictionary parameters = new ArgumentDictionary();
                    parameters.Add("ConnectionKey", uobj.guid);
                    // Connections whose upstream object is no longer alive are not released, but
                    // they are still queued for removal so the file cleanup runs for them.
                    if (uobj.UpstreamObjectReference != null && uobj.UpstreamObjectReference.IsAlive)
                    {
                        context.InvokeMethodAndWait(uobj.UpstreamObjectReference, "ReleaseDataConnection", parameters);
                    }
                    using (context.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        this.InputRefsToBeRemoved.Add(uobj);
                    }
                }
            }
        }

        /// <summary>
        /// Works on a copy of the queue taken under a read lock, so the unregister calls run
        /// without holding this container's lock.
        /// </summary>
        public void RemoveBrokenUpstreamObjectRefs(IFullContext context)
        {
            List<UpstreamObject> inputToBeRemoved = new List<UpstreamObject>();
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                inputToBeRemoved = new List<UpstreamObject>(this.InputRefsToBeRemoved);
            }

            foreach (UpstreamObject yo in inputToBeRemoved)
            {
                // Files from an upstream named "PrirezaHeatLossProvider" are never unregistered
                // here; only the input entities below are cleaned up for it.
                if (yo.UpstreamObjectReference != null && yo.FileReference != null && yo.UpstreamObjectReference.Name != "PrirezaHeatLossProvider")
                {
                    // Dead file references are skipped; live ones are unregistered as external,
                    // with no backup and no clearing.
                    if(yo.FileReference.IsAlive) UnregisterAndDisassociateFile(context, yo.FileReference, false, true);
                }
                if (yo.InputEntities != null)
                {
                    foreach (var kvp in yo.InputEntities)
                    {
                        var yosourceRef = kvp.Value;
                        // The entry's own file reference is skipped here because the block above
                        // already handled it.
                        if (yosourceRef != null && yosourceRef.IsAlive && yo.FileReference != yosourceRef)
                            UnregisterAndDisassociateFile(context, yosourceRef, false, true);
                    }
                }
            }

            // The processed entries are removed under a write lock, so the same entries are not
            // processed again on the next call.
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                // Entries queued by other calls while this one ran stay in the queue, as only the
                // copied ones are removed.
                foreach (UpstreamObject processed in inputToBeRemoved)
                    this.InputRefsToBeRemoved.Remove(processed);
            }
        }
        /// <summary>
        /// Sends the connection key with an output slot through "RetrieveData" and returns the
        /// reference the upstream put in that slot.
        /// </summary>
        public DataReference RetrieveDataFromUpstream(IFullContext context, DataReference UpstreamConnectionObj, Guid guid)
        {
            
            DataReference source = null;
            var sourceObj = new Output<DataReference>();
            ArgumentDictionary parameters = new ArgumentDictionary();
            parameters.Add("ConnectionKey", guid);
            parameters.Add("Data", sourceObj);
            context.InvokeMethodAndWait(UpstreamConnectionObj, "RetrieveData", parameters);
            source = sourceObj.Get();
            return source;
        }

        #endregion
    }
}
