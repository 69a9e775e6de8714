using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Preference.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities.Collections;

namespace Melmedex.Fluent.Common
{
    /// <summary>
    /// Abstract DataObject that serves as the base object for source data objects. This class will eventually be
    /// migrated down to the Melmedex.ProjectSchematic layer.
    /// </summary>
    [DataEntity(BaseEntityName)]
    public abstract class SourceDataObject : DataObject
    {
        //The base name of this DataObject type to be registered with the DataModel service and used
        //to match the DataObject type for evaluation.
        public const string BaseEntityName = "SourceDataObject";

        // Indicates if the data object has data that has not been stored to file.
        private bool _unsavedChanges;

        //Key is the type of upstream data this source accepts, and the value indicates if the data type
        //is passed to the upstream object when acquiring the data connection.
        public Dictionary<string, bool> sourceDataTypes;


        /// <summary>
        /// Subclasses fill sourceDataTypes; a type missing from it is ignored by
        /// UpdateUpstreamConnection.
        /// </summary>
        public SourceDataObject(string baseName, DataObjectContainer container) :
            base(baseName, container)
        {
            sourceDataTypes = new Dictionary<string, bool>();
            // Starts at -1 so that the first increment yields file number 0.
            UpdateNumber = -1;
        }

        /// <summary>
        /// Use to increase and provide the current data generation UpdateNumber.
        /// </summary>
        /// <param name="context">context</param>
        /// <returns></returns>
        public int IncreaseFileNumberLocked(IFullContext context)
        {
            int fileNumber = -1;
            // The write lock makes the increment and the read one step, so concurrent callers get
            // distinct numbers.
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                UpdateNumber++;
                fileNumber = UpdateNumber;
            }
            return fileNumber;
        }

        /// <summary>
        /// Used only in non-runtime object loading (Java native objects) to increase UpdateNumber.
        /// </summary>
        public void IncreaseFileNumber()
        {
            // No lock is taken, so this is only for the load path its summary names.
            UpdateNumber++;
        }


        //Indicates how many data form upstream objects that have been retrieved
        [Spec(Usage = SpecUsage.Local, Exposure = ExposureLevel.Internal, IsPersistent = true)]
        public int UpdateNumber;

        /// <summary>
        /// Indicates that the Source DataObject has been changed externally (editor opened/closed or file saved)
        /// </summary>
        public bool UnsavedChanges
        {
            get { return _unsavedChanges; }
            set { _unsavedChanges = value; }
        }

        [Spec(Usage = SpecUsage.Local, Exposure = ExposureLevel.Internal, IsPersistent = true)]
        public List<UpstreamObject> UpstreamConnectionObjects { get; set; }

        //List of upstream input objects to be removed from upstream reference list that keeps the actual upstream upstream
        //This is to prevent data retrieval crash, especially for excute update on reload and editor
        [Spec(Usage = SpecUsage.Local, Exposure = ExposureLevel.Internal, IsPersistent = true)]
        public List<UpstreamObject> InputRefsToBeRemoved { get; set; }

        /// <summary>
        /// Gathers references to DataObjects of specific entity type(s) taking into account the relationship
        /// system. To ensure the relationships are applied to the target DataObjects, use with a Disambiguation
        /// Context to the target Data Model.
        /// </summary>
        /// <param name="entityTypes">Entity types to gather references for</param>
        /// <param name="context">IQueryContext</param>
        /// <returns>List of DataReferences</returns>
        public List<DataReference> GetSourceReferences(IEnumerable<string> entityTypes, IQueryContext context)
        {
            List<DataReference> references = new List<DataReference>();
            // Returns an empty list, never null, when the container has no sources or no matching
            // types.
            SourceContainerDictionary sourceReferences = GetSourcesForContainerQuery.InvokeAndWait(context,
                Container.ContainerReference);
            if (sourceReferences == null)
            {
                return references;
            }
            foreach (string entityType in entityTypes)
            {
                if (sourceReferences.ContainsKey(entityType))
                {
                    foreach (DataContainerReference containerRef in sourceReferences[entityType])
                    {
                        // Each upstream container is read-locked separately while its references
                        // are gathered.
                        using (context.ContainerReadLock(containerRef))
                        {
                            references.AddRange(context.Project.GetDataReferencesByType(containerRef, entityType));
                        }
                    }
                }
            }
            return references;
        }

        public List<DataContainerReference> GetUpstreamDataContainerReferences(IQueryContext context, string entity)
        {
            SourceContainerDictionary sourceReferences = GetSourcesForContainerQuery.InvokeAndWait(context,
                Container.ContainerReference);
            if (sourceReferences != null && sourceReferences.ContainsKey(entity))
                return  sourceReferences[entity];
            return  new List<DataContainerReference>();
        }
        
        /// <summary>
        /// Proides a list of UpstreamObjectList that has values assigned to members in a specified type
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="type">the data type as string. see SourceTypeConstants for list of supported source type</param>
        /// <returns>a list of UpstreamObject with only the specified data connection objects</returns>
        public List<UpstreamObject> GetUpstreamObjectsOfType(IQueryContext context, string type)
        {
            var upstreamObjs = new List<UpstreamObject>();
            List<UpstreamObject> connectionObjList = new List<UpstreamObject>();
            // The lock covers only taking the list reference; the list is then walked unlocked.
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                connectionObjList = UpstreamConnectionObjects;
            }
            foreach (var item in connectionObjList)
            {
                // Exact string match against the ConnectionType stored at acquire time, which may
                // differ from the source's own type name.
                if (item.ConnectionType == type)
                    upstreamObjs.Add(item);
            }
            return upstreamObjs;
        }

        #region ProviderContainer Methods
        /// <summary>
        /// Used by the ProvidingContainer interface to create the providers for this source.
        /// </summary>
        /// <param name="context"></param>
        public virtual void PopulateProviders(IProtectedContext context)
        {
        }
        #endregion


        /// <summary>
        /// Identifies if the object's editor is open
        /// </summary>
        /// <returns>False. The object's editor has closed.</returns>
        public virtual bool EditorOpen()
        {
            return false;
        }

        /// <summary>
        /// Returns 0 for a null file reference; the reference count is read under the file
        /// container's read lock.
        /// </summary>
        public static long get_reference_count(IProtectedContext context, DataReference fileRef)
        {
            long ref_count = 0;
            if (fileRef != null)
            {
                String file_full_path_name = (String)GetEntityPropertyQuery.InvokeAndWait(context, fileRef, "Location");
                GetFileTypeQuery.InvokeAndWait(context, file_full_path_name);
                using (context.ContainerReadLock(fileRef.Container))
                {
                    ref_count = (long)context.Project.GetProperty(fileRef, "ReferenceCount");
                }
            }
            return ref_count;
        }

        /// <summary>
        /// This function Register a file whith the file management registry for source data object
        /// It should always associate a file with its own container
        /// </summary>
        /// <param name="context"></param>
        /// <param name="filePath"></param>
        /// <param name="fileTypeRef"></param>
        /// <returns>DataReference to its Registered File Object</returns>
        public DataReference RegisterAndAssociateFile(IProtectedContext context, string filePath,
            DataReference fileTypeRef)
        {
            // The file is registered with no repository file, then tied to this object's own
            // container.
            DataReference fileReference = RegisterFile(context, filePath, null, fileTypeRef);
            AssociateFileRefWithcontainer(context, fileReference, Container.ContainerReference);
            return fileReference;
        }

        /// <summary>
        /// This function dissociate a FileRef from its own container and destroy the fileReference accordingly
        /// if forced or not shared with other container references
        /// /// It always considered removal of its own file and should dissociate the file with its containerreference
        /// </summary>
        /// <param name="context"></param>
        /// <param name="fileReference"></param>
        /// <param name="force_delete"></param>
        /// <returns>false if the reference is alredy dead or TRUE if command succeed</returns>
        public bool UnregisterAndDisassociateFile(IFullContext context, DataReference fileReference,
            bool force_delete = false, bool external_file = false)
        {
            // Files are cleaned up when forced or when the ClearOldSolutions preference is set.
            bool doCleanupOldSolutions = force_delete ||
                (bool)GetPreferenceValueQuery.
                InvokeAndWait(context, /*PreferenceName*/ "ClearOldSolutions");
            bool backup = true;
            // A null or dead reference returns false before anything is changed.
            if (fileReference == null || !fileReference.IsAlive)
                return false;
            // Dissociation comes before unregistering, so this container no longer holds the file
            // when the registry decides whether to remove it.
            DisAssociateFileWithContainer(context, fileReference, Container.ContainerReference);
            // For an external file, no backup is made and no cleanup is done whatever the
            // preference or force flag says.
            if (external_file)
                backup = false;
            if (external_file)
                doCleanupOldSolutions = false;
            UnRegisterFile(context, fileReference, doCleanupOldSolutions, backup);
            return true;
        }

        /// <summary>
        /// This function Register a file and returns its dataRef
        /// This function is called for any file registration 
        /// association of a file with container should be handled seperatly
        /// </summary>
        /// <param name="context"></param>
        /// <param name="filePath"></param>
        /// <param name="repositoryFile"></param>
        /// <param name="fileTypeRef"></param>
        /// <returns>DataReference for the file registered</returns>
        public static DataReference RegisterFile(IProtectedContext context, string filePath,
            DataReference repositoryFile, DataReference fileTypeRef)
        {
            DataReference dr =
                RegisterFileCommand.InvokeAndWait(context, filePath, repositoryFile, fileTypeRef);
            return dr;
        }

        /// <summary>
        /// This function unregister a file from File Registry
        /// If the file has no more reference to other parts of the project it remove the file too
        /// Does not dissociate a file with a container
        /// </summary>
        /// <param name="context"></param>
        /// <param name="fileReference"></param>
        /// <param name="force_delete"></param>
        /// <param name="backup"></param>
        public static void UnRegisterFile(IProtectedContext context, DataReference fileReference,
            bool force_delete = false, bool backup = false)
        {
            // Any failure while unregistering is swallowed, so callers cannot tell whether it
            // succeeded.
            try
            {
                UnregisterFileCommand.InvokeAndWait(context, fileReference, force_delete, backup);
            }
            catch(Exception) { }
        }

        /// <summary>
        /// This function associate a File to a Container to retain its reference.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="fileref"></param>
        /// <param name="containerRef"></param>
        public static void AssociateFileRefWithcontainer(IProtectedContext context, DataReference fileref,
            DataContainerReference containerRef)
        {
            AssociateFileWithContainerCommand.InvokeAndWait(context, fileref, containerRef);
        }

        /// <summary>
        /// This function Disassociate a file from a container to stop retaining its reference
        /// to handle if its the only reference to file it should also remove the file from filmanagement registry
        /// For registering file, a function RegisterFileAndAssociateWithContainer should be used
        /// </summary>
        /// <param name="context"></param>
        /// <param name="fileref"></param>
        /// <param name="containerRef"></param>
        public static void DisAssociateFileWithContainer(IProtectedContext context, DataReference fileref,
            DataContainerReference containerRef)
        {
            DisassociateFileWithContainerCommand.InvokeAndWait(context, fileref, containerRef);
        }

        public static UpstreamObject GetUpstreamObject(DataReference upstreamReference,
            List<UpstreamObject> upstreamObjList)
        {
            if (upstreamReference == null || upstreamObjList == null)
                return null;

            foreach (UpstreamObject item in upstreamObjList)
            {
                // Matches on either the upstream object reference or the file reference.
                if (item.UpstreamObjectReference == upstreamReference || item.FileReference == upstreamReference)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// This function returns the upstream objects that connect this source to the provided data sources,
        /// acquiring a data connection for each upstream object that does not have one yet.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dataSources"></param>
        /// <returns></returns>
        public List<UpstreamObject> UpdateUpstreamConnection(IFullContext context, SourceContainerDictionary dataSources)
        {
            // Returns only entries for types that currently have a source; nothing is written back
            // into UpstreamConnectionObjects here.
            List<UpstreamObject> upstreamObjList = new List<UpstreamObject>();
            List<UpstreamObject> acquiredInThisCall = new List<UpstreamObject>();
            String key = null;
            DataReference curConnectionRef = null;
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                var temp = this.UpstreamConnectionObjects;
            }
            if (dataSources.Count > 0)
            {
                //For each KVP in dataSources dictionary, the value is a list of containers.
                //We only care about the first container in the list, as the list is used for species and
                //does not support multiple instances of the same data. 
                //This means that for each key, there could in theory be 0 valid containers left if
                //the user has not defined the data.
                foreach (string dataType in dataSources.Keys)
                {
                    key = dataType;
                    // A generated field mesh is looked up as the FluentMesh type in
                    // sourceDataTypes but still queried by its own type in the container.
                    if (key == SourceTypeConstants.FieldMesh)
                        key = SourceTypeConstants.FluentMeshType;
                    if (sourceDataTypes.ContainsKey(key))
                    {
                        foreach (DataContainerReference dataSourceContainerRef in dataSources[dataType])
                        {
                            // Skips its own container, so a source never connects to itself.
                            if (dataSourceContainerRef != Container.ContainerReference)
                            {
                                curConnectionRef = null;
                                using (context.ContainerReadLock(dataSourceContainerRef))
                                {
                                    // Only the first reference of the type in each container is
                                    // used.
                                    foreach (DataReference dr in context.Project.GetDataReferencesByType(dataSourceContainerRef, dataType))
                                    {
                                        curConnectionRef = dr;
                                        break;
                                    }
                                }
                                if (curConnectionRef != null)
                                {
                                    UpstreamObject upcomingUpstreamObj = GetUpstreamObject(curConnectionRef, UpstreamConnectionObjects);
                                    //entry does not exists or guid does not exixts
                                    if (upcomingUpstreamObj == null || upcomingUpstreamObj.guid == Guid.Empty)
                                    {
                                        UpstreamObject toBeAddedUpstreamObj = null;
                                        Output<Guid> outputUpstreamObjKey = new Output<Guid>();
                                        ArgumentDictionary acquireDataConnectionArgs = new ArgumentDictionary();

                                        // An entry that has no key yet is reused and mutated in
                                        // place, so the stored object picks up its new guid.
                                        if (upcomingUpstreamObj == null)
                                            toBeAddedUpstreamObj = new UpstreamObject();
                                        else
                                            toBeAddedUpstreamObj = upcomingUpstreamObj;

                                        acquireDataConnectionArgs.Add(/*key*/ "ConnectionKey", outputUpstreamObjKey);
                                        // The value in sourceDataTypes decides whether the
                                        // DataType argument is sent.
                                        if(sourceDataTypes[key])
                                            acquireDataConnectionArgs.Add(/*key*/ "DataType", key);
                                        //Some data sources (IMeshSource) need to know what kind of data connection it wants.
                                        context.InvokeMethodAndWait(curConnectionRef, "AcquireDataConnection", acquireDataConnectionArgs);
                                        // An empty key is treated as failure, because Guid.Empty
                                        // means "not connected".
                                        if (outputUpstreamObjKey.Get() == Guid.Empty)
                                        {
                                            // The connections acquired earlier in this call are
                                            // released first, as they are stored nowhere.
                                            foreach (UpstreamObject acquired in acquiredInThisCall)
                                            {
                                                var releaseDataConnectionArgs = new ArgumentDictionary();
                                                releaseDataConnectionArgs.Add(/*key*/ "ConnectionKey", acquired.guid);
                                                context.InvokeMethodAndWait(acquired.UpstreamObjectReference, "ReleaseDataConnection", releaseDataConnectionArgs);
                                                acquired.guid = Guid.Empty;
                                            }
                                            throw new InvalidOperationException("Data connection to upstream failed: no key returned");
                                        }

                                        // Reference and type are set only on new entries, so a
                                        // reused entry keeps its original ConnectionType.
                                        if (toBeAddedUpstreamObj.UpstreamObjectReference == null)
                                        {
                                            toBeAddedUpstreamObj.UpstreamObjectReference = curConnectionRef;
                                            toBeAddedUpstreamObj.ConnectionType = key;
                                        }
                                        toBeAddedUpstreamObj.guid = outputUpstreamObjKey.Get();
                                        acquiredInThisCall.Add(toBeAddedUpstreamObj);
                                        upstreamObjList.Add(toBeAddedUpstreamObj);
                                    }
                                    else
                                    {
                                        upstreamObjList.Add(upcomingUpstreamObj);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return upstreamObjList;
        }

        /// <summary>
        /// Releases the data connection between this source and its upstream object.
        /// Intended to be called during project close or before SourceDataObject deletion.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="newInputEntities">
        /// A list of upstream objects which should be kept in this source.
        /// Absense of this implies releasing all obj list entires.
        /// </param>
        public void ReleaseUpstreamDataConnection(IFullContext context, List<UpstreamObject> newInputEntities)
        {
            List<UpstreamObject> upstreamObjList = new List<UpstreamObject>();
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                upstreamObjList = UpstreamConnectionObjects;
            }
            foreach (var item in upstreamObjList)
            {
                // A null keep-list releases every entry; otherwise an entry is released only when
                // it has a reference that is absent from the keep-list.
                if (newInputEntities == null || (newInputEntities != null && item.UpstreamObjectReference != null &&
                    GetUpstreamObject(item.UpstreamObjectReference, newInputEntities) == null))
                {
                    var releaseDataConnectionArgs = new ArgumentDictionary();
                    releaseDataConnectionArgs.Add(/*key*/ "ConnectionKey", item.guid);
                    // Dead upstream objects are not released, but they are still queued for removal.
                    if (item.UpstreamObjectReference != null && item.UpstreamObjectReference.IsAlive)
                    {
                        context.InvokeMethodAndWait(item.UpstreamObjectReference /*upstream connection*/,
                      "ReleaseDataConnection",
                      releaseDataConnectionArgs);
                    }
                    using (context.ContainerWriteLock(Container.ContainerReference))
                    {
                        // Queued, not removed at once; RemoveBrokenUpstreamObjectRefs later
                        // unregisters their files.
                        this.InputRefsToBeRemoved.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Removes invalid references in the connection objects. This can be invalid references to file data (FluentMesh case file
        /// for example) or input entities, which are typically DataReferences back to a Geometry container during a DM meshing
        /// setup.
        /// </summary>
        /// <param name="context"></param>
        public void RemoveBrokenUpstreamObjectRefs(IFullContext context)
        {
            List<UpstreamObject> upstreamObjList = new List<UpstreamObject>();
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                upstreamObjList = new List<UpstreamObject>(this.InputRefsToBeRemoved);
            }
            foreach (var item in upstreamObjList)
            {
                // PrirezaHeatLossProvider files are left registered.
                if (item.UpstreamObjectReference != null && item.FileReference != null && 
                    item.UpstreamObjectReference.Name != "PrirezaHeatLossProvider" && item.FileReference.IsAlive)
                {
                    UnregisterAndDisassociateFile(context, item.FileReference, false, true /*external_file*/);
                }
                if (item.InputEntities != null)
                {
                    foreach (KeyValuePair<string, DataReference> pair in item.InputEntities)
                    {
                        var dataRef = pair.Value;
                        // Some provider upstream objects will have a file reference for an input entity (AIM case file).
                        if (dataRef != null && dataRef.IsAlive && item.FileReference != dataRef)
                        {
                            UnregisterAndDisassociateFile(context, dataRef, false, true /*external_file*/);
                        }
                    }
                }
            }
            // Removes the processed entries under the write lock, so entries queued meanwhile stay.
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                foreach (var item in upstreamObjList)
                    this.InputRefsToBeRemoved.Remove(item);
            }
        }

        public DataReference RetrieveDataFromUpstream(IFullContext context, DataReference UpstreamConnectionObj,
            Guid guid)
        {
            DataReference dataRef = null;
            Output<DataReference> output = new Output<DataReference>();
            ArgumentDictionary args = new ArgumentDictionary();
            args.Add(/*key*/ "ConnectionKey", guid);
            args.Add(/*text*/ "Data", output);
            // The result arrives through the Output argument and may be null if the upstream sets
            // none.
            context.InvokeMethodAndWait(UpstreamConnectionObj, "RetrieveData", args);
            dataRef = output.Get();
            return dataRef;
        }
        #region Common UI Methods
        /// <summary>
        /// UI actions each concrete source must provide.
        /// </summary>
        public abstract void Reload(IFullContext context);

        public abstract void Clear(IFullContext context);

        public abstract void Reset(IFullContext context);

        public abstract void RefreshCell(IFullContext context, bool forceUpdate);
        #endregion
    }
}
