/*
 * Tracks which downstream consumers are linked to this object's data, grouped by data type. Each
 * AddConnection hands out a GUID recorded in two maps: one from type to DataRequest, which holds
 * an entity, a data reference fetched on demand and the connection keys, and one from GUID back to
 * type, so RetrieveData and RemoveConnection can go from a key to its request. Fetched data is
 * cached on the request; Clean drops the cache and UpdateFileReferences remaps it for a design
 * point. AugmentPersistedData writes both maps as nested string dictionaries,
 * ProcessAugmentedPersistedData rebuilds them, and PerformPostResumeStep fills any entity that
 * could not be restored.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;

using Melmedex.Core;
using Melmedex.Core.Commands;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;


using Melmedex.Core.DataSpecs;

using Melviren.FEModeler.RemoteItf;

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;

using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Queries;

#endregion

namespace Melmedex.FEModeler.Core.DataModel
{
    [DataEntity("FEMDownstreamConnections", Usage=SpecUsage.Internal, Exposure=ExposureLevel.Private)]
    public class DownstreamConnectionsObject : DataObject, IFEMDataObject
    {
        #region Version Management
        /// <summary>
        /// The save-format numbers are R120 = 0, R12011 = 1 and R12012 = 2. CurrentVersion (2) is
        /// what AugmentPersistedData writes under "Version". ProcessAugmentedPersistedData compares
        /// saved files against these values, so renumbering them changes how existing files are
        /// read.
        /// </summary>
        private static int R120 = 0;
        private static int R12011 = R120 + 1;
        private static int R12012 = R12011 + 1;
        private static int CurrentVersion = R12012;
        #endregion
        #region Data Members
        // DataType = "Type of Reference Data (FEModelerData, MeshData,...)"
        Dictionary<string, DataRequest> m_DataTypeToRequests;
        // ConnectionData = "GUID"
        Dictionary<Guid, string> m_ConnectionToDataTypes;
        #endregion

        #region Properties
        /// <summary>
        /// Counts GUIDs across all data types, not the number of types; two connections of the same
        /// type count as 2.
        /// </summary>
        public int ConnectionsCount
        {
            get { return m_ConnectionToDataTypes.Count; }
        }
        #endregion
        #region Constructors
        public DownstreamConnectionsObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            // AddConnection and RemoveConnection keep the two maps in step. A GUID maps to the
            // type whose request holds it, and RemoveConnection drops a type once its request
            // reports empty.
            m_DataTypeToRequests = new Dictionary<string, DataRequest>();
            m_ConnectionToDataTypes = new Dictionary<Guid, string>();
        }
        #endregion

        #region Public methods to manage the connections
        /// <summary>
        /// The first connection of a type creates its DataRequest with no cached data and the given
        /// entity. Later calls for that type reuse the existing request, so their dataEntity
        /// argument is not stored. The GUID comes from the request and is also mapped back to the
        /// type so later lookups by key work.
        /// </summary>
        public Guid AddConnection(IFullContext context, DataReference dataEntity, string dataType)
        {
            if (!m_DataTypeToRequests.ContainsKey(dataType))
            {
                m_DataTypeToRequests.Add(dataType, new DataRequest(null, dataEntity));
            }
            Guid guid = m_DataTypeToRequests[dataType].AddConnection();
            m_ConnectionToDataTypes[guid] = dataType;
            return guid;
        }
        
        /// <summary>
        /// True while the type still has a request entry; RemoveConnection drops that entry once
        /// the request reports empty.
        /// </summary>
        public bool ContainsConnectionOfType(string dataType)
        {
            return m_DataTypeToRequests.ContainsKey(dataType);
        }
        
        /// <summary>
        /// Returns a new list of the type keys in dictionary enumeration order, so callers can
        /// change it without touching this object.
        /// </summary>
        public List<string> GetTypes()
        {
            List<string> types = new List<string>();
            foreach (KeyValuePair<string, DataRequest> requestPair in m_DataTypeToRequests)
            {
                types.Add(requestPair.Key);
            }
            return types;
        }
        
        /// <summary>
        /// For each type, missing data is built the same way RetrieveData builds it. It binds
        /// IInitializeDataIfNeeded on the request's entity, asks it to initialize that type, then
        /// reads the entity property whose name is the type key, and caches the result on the
        /// request. Only the request objects change, not the dictionary, so the enumeration stays
        /// valid.
        /// </summary>
        public Dictionary<string, DataReference> GetTypesAndData(IFullContext context)
        {
            Dictionary<string, DataReference> dataTypesAndData = new Dictionary<string, DataReference>();
            DataReference data;
            foreach (KeyValuePair<string, DataRequest> dataType in m_DataTypeToRequests)
            {
                data = dataType.Value.Data;
                if (data == null)
                {
                    IInitializeDataIfNeeded initializingService = DataModelHelper.TryBind<IInitializeDataIfNeeded>(context, dataType.Value.Entity);
                    initializingService.Initialize(context, dataType.Key);
                    data = DataModelHelper.GetProperty<DataReference>(context, dataType.Value.Entity, dataType.Key);

                    dataType.Value.Data = data;
                }
                dataTypesAndData[dataType.Key] = data;
            }
            return dataTypesAndData;
        }
        
        /// <summary>
        /// Throws when the key is unknown. Otherwise it removes the GUID from its request and from
        /// the key map and reports the type in dataTypeOutput. It returns true when the request is
        /// left empty and the type entry is dropped, e.g. removing the only "MeshData" connection
        /// also removes "MeshData". If not, it returns false and the entry stays.
        /// </summary>
        public bool RemoveConnection(IProtectedContext context, Guid connectionKey, out string dataTypeOutput)
        {
            if (!m_ConnectionToDataTypes.ContainsKey(connectionKey))
            {
                throw new Exception("We should have this connection registered : " + connectionKey);
            }
            string dataType = m_ConnectionToDataTypes[connectionKey];
            dataTypeOutput = dataType;
            DataRequest request = m_DataTypeToRequests[dataType];
            request.RemoveConnection(connectionKey);
            m_ConnectionToDataTypes.Remove(connectionKey);
            if (request.IsEmpty())
            {
                m_DataTypeToRequests.Remove(dataType);
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Resolves key to type to request and throws for an unregistered key. On a cache miss it
        /// fetches the data through the entity exactly like GetTypesAndData and stores it. Every
        /// connection of that type then shares one cached reference.
        /// </summary>
        public DataReference RetrieveData(IFullContext context, Guid connectionKey)
        {
            if (!m_ConnectionToDataTypes.ContainsKey(connectionKey))
            {
                throw new Exception("We should have this connection registered : " + connectionKey);
            }
            string dataType = m_ConnectionToDataTypes[connectionKey];
            DataRequest request = m_DataTypeToRequests[dataType];
            DataReference data = request.Data;
            if (data == null)
            {
                IInitializeDataIfNeeded initializingService = DataModelHelper.TryBind<IInitializeDataIfNeeded>(context, request.Entity);
                initializingService.Initialize(context, dataType);
                data = DataModelHelper.GetProperty<DataReference>(context, request.Entity, dataType);

                request.Data = data;
            }
            return data;
        }
        
        /// <summary>
        /// Only requests that already hold cached data are remapped; requests with null data stay
        /// null and are rebuilt on demand.
        /// </summary>
        public void UpdateFileReferences(IFullContext context, ReadOnlyCollection<DataReference> fileReferencesToRemap, String targetDesignPointDirectoryName)
        {
            foreach (KeyValuePair<string, DataRequest> dataType in m_DataTypeToRequests)
            {
                DataReference previousData = dataType.Value.Data;
                if (previousData != null)
                {
                    // Only treat data in the list of to be remapped reference if this list was provided to the method
                    if (fileReferencesToRemap == null || fileReferencesToRemap.Contains(previousData))
                    {
                        // A null result from the query leaves the previous reference in place.
                        DataReference newData = GetDesignPointFileQuery.InvokeAndWait(context, previousData, targetDesignPointDirectoryName);
                        if (newData != null)
                        {
                            dataType.Value.Data = newData;
                        }
                    }
                }
            }
        }


        #endregion
        #region Persistence related methods

        /// <summary>
        /// After the base data this writes "Version", then "m_DataTypeToRequests", then
        /// "m_ConnectionToDataTypes". The requests map gives each type a dictionary of entity and
        /// data locations (container type, container name, ToString of the reference) plus its
        /// keys. Every request's Entity must be non-null here, because its container is read.
        /// ProcessAugmentedPersistedData reads the same key names back.
        /// </summary>
        public override void  AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
 	        base.AugmentPersistedData(dataPairs, context);

            // Track the save version
            dataPairs.Add("Version",CurrentVersion);

            // Add the Data Type and associated Request
            Dictionary<string, object> requests = new Dictionary<string, object>();
            dataPairs.Add("m_DataTypeToRequests", requests);
            foreach (KeyValuePair<string, DataRequest> pair in m_DataTypeToRequests)
            {
                Dictionary<string, object> request = new Dictionary<string, object>();
                string containerType = context.Project.GetContainerType(pair.Value.Entity.Container);
                request.Add("EntityContainerType", containerType);
                request.Add("EntityContainerName", pair.Value.Entity.Container.Name);
                request.Add("Entity", pair.Value.Entity.ToString());
                if (pair.Value.Data == null)
                {
                    // A request without cached data is written as three empty strings; on load the
                    // empty DataContainerType leaves the data null so it is fetched again.
                    request.Add("DataContainerType", string.Empty);
                    request.Add("DataContainerName", string.Empty);
                    request.Add("Data", string.Empty);
                }
                else
                {
                    string dataContainerType = context.Project.GetContainerType(pair.Value.Data.Container);
                    request.Add("DataContainerType", dataContainerType);
                    request.Add("DataContainerName", pair.Value.Data.Container.Name);
                    request.Add("Data", pair.Value.Data.ToString());
                }
                // the keys
                Dictionary<string, object> keys = new Dictionary<string, object>();
                request.Add("Keys", keys);
                // Keys are stored as "No0", "No1", ... in list order; the loader reads them back
                // by counting up from 0, so the numbering must stay contiguous.
                for (int i = 0;i<pair.Value.Keys.Count;i++)
                {
                    keys.Add("No" + i.ToString(), pair.Value.Keys[i].ToString());
                }

                requests.Add(pair.Key, request);
            }
            

            // Persist the m_ConnectionToDataTypes hashtable
            Dictionary<string, object> connections = new Dictionary<string, object>();
            dataPairs.Add("m_ConnectionToDataTypes", connections);
            foreach (KeyValuePair<Guid, string> dataType in m_ConnectionToDataTypes)
            {
                // Each GUID key gets the prefix "GUID" followed by the GUID's text; the loader
                // strips these four characters before parsing.
                connections["GUID" + dataType.Key.ToString()] = dataType.Value;
            }
        }
        /// <summary>
        /// Rebuilds both maps from the layout that AugmentPersistedData writes. The entity is
        /// looked up only for saves at R12011 or later; older saves leave it null for
        /// PerformPostResumeStep to fill. Containers are matched by BaseName for R12011 saves and
        /// by Name otherwise. References inside a container are matched by comparing their ToString
        /// with the saved text. Dictionary.Add throws on a duplicate type key, so the maps are
        /// expected to be empty, as after construction.
        /// </summary>
        public override void ProcessAugmentedPersistedData(Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
 	        base.ProcessAugmentedPersistedData(dataPairs, context);
            int version;
            // Retrieve the version
            if (!dataPairs.ContainsKey("Version"))
            {
                // The version of resume File is previous to 12.2
                version = R120;
            }
            else
            {
                version = (int)dataPairs["Version"];
            }

            // Retrieve the requests
            if (version >= R120)
            {
                // The enclosing check compares with R120, which is 0, so it holds for any
                // non-negative version, including files saved without one.
                Dictionary<string, object> requests = (Dictionary<string, object>)dataPairs["m_DataTypeToRequests"];
                foreach (KeyValuePair<string, object> pair in requests)
                {
                    Dictionary<string, object> request = (Dictionary<string, object>)pair.Value;
                    DataReference entity = null;
                    // Version 0 saves carry no entity fields, so the entity stays null here and
                    // PerformPostResumeStep picks one by type later.
                    if (version >= R12011)
                    {
                        // retrieve the container Entity
                        IEnumerable<DataContainerReference> containers = context.Project.GetContainersByType((string)request["EntityContainerType"]);
                        string containerName = (string)request["EntityContainerName"];
                        DataContainerReference entityContainer = null;
                        foreach (DataContainerReference containerRef in containers)
                        {
                            // A version 1 save is matched against the container's BaseName, and a
                            // version 2 save against Name, which is what AugmentPersistedData
                            // writes.
                            if (version == R12011)
                            {
                                if (containerRef.BaseName == containerName)
                                {
                                    entityContainer = containerRef;
                                    break;
                                }
                            }
                            else
                            {
                                if (containerRef.Name == containerName)
                                {
                                    entityContainer = containerRef;
                                    break;
                                }
                            }
                        }
                        // If no container of the saved type has the saved name, an error is
                        // published and this type's request and keys are skipped. Its entries in
                        // the connection map are still restored below.
                        if (entityContainer == null)
                        {
                            ErrorHelper.PublishErrorMessage(Melmedex.Core.Locale.Message.Format("Some errors were detected when processing the connections of the FE System. Please unlink and re-link all connections from and to a FE System."));
                            continue;
                        }


                        // retrieve the DataReference
                        IEnumerable<DataReference> datas = null;
                        // The read lock is held while the container's references are listed.
                        using (context.ContainerReadLock(entityContainer))
                        {
                            datas = context.Project.GetAllDataReferences(entityContainer);
                        }
                        string entityString = (string)request["Entity"];
                        foreach (DataReference data in datas)
                        {
                            // The match is by ToString text; if nothing matches, the entity stays
                            // null and PerformPostResumeStep resolves it by type.
                            if (entityString == data.ToString())
                            {
                                entity = data;
                                break;
                            }
                        }
                    }

                    // retrieve the container datas
                    DataReference datasData = null;
                    string dataContainerType = (string)request["DataContainerType"];
                    // An empty DataContainerType is how a request without cached data was saved,
                    // so the data stays null.
                    if (dataContainerType != string.Empty)
                    {
                        IEnumerable<DataContainerReference> containers = context.Project.GetContainersByType((string)request["DataContainerType"]);
                        string containerName = (string)request["DataContainerName"];
                        DataContainerReference dataDataContainer = null;
                        foreach (DataContainerReference containerRef in containers)
                        {
                            // Same BaseName-versus-Name rule as for the entity container above.
                            if (version == R12011)
                            {
                                if (containerRef.BaseName == containerName)
                                {
                                    dataDataContainer = containerRef;
                                    break;
                                }
                            }
                            else
                            {
                                if (containerRef.Name == containerName)
                                {
                                    dataDataContainer = containerRef;
                                    break;
                                }
                            }
                        }
                        // The data is only a cache: an unresolved container leaves it null so that it
                        // is rebuilt from the entity later.
                        if (dataDataContainer != null)
                        {
                            // retrieve the DataReference
                            IEnumerable<DataReference> datas = null;
                            using (context.ContainerReadLock(dataDataContainer))
                            {
                                datas = context.Project.GetAllDataReferences(dataDataContainer);
                            }
                            string dataString = (string)request["Data"];
                            foreach (DataReference data in datas)
                            {
                                if (dataString == data.ToString())
                                {
                                    datasData = data;
                                    break;
                                }
                            }
                        }
                    }



                    // Now we have to create the requests for the type of data
                    DataRequest dataRequest = new DataRequest(datasData, entity);
                    m_DataTypeToRequests.Add(pair.Key, dataRequest);
                    // register the keys
                    Dictionary<string, object> keys = (Dictionary<string, object>)request["Keys"];
                    List<Guid> requestKeys = dataRequest.Keys;
                    // Keys are read back as "No0" up to "No" plus (count - 1); a gap in the
                    // numbering makes the lookup throw KeyNotFoundException.
                    for (int i = 0;i<keys.Count;i++)
                    {
                        requestKeys.Add(new Guid((string)keys["No" + i.ToString()]));
                    }
                }
                //Retrieve the hashtable of the connections
                {
                    Dictionary<string, object> connections = (Dictionary<string, object>)dataPairs["m_ConnectionToDataTypes"];
                    foreach (KeyValuePair<string, object> connection in connections)
                    {
                        string key = connection.Key;
                        // Strips the four-character "GUID" prefix added on save before parsing;
                        // new Guid throws FormatException on malformed text.
                        key = key.Remove(0, 4);
                        m_ConnectionToDataTypes[new Guid(key)] = (string)connection.Value;
                    }
                }
            }
        }
        #endregion

        #region IFEMDataObject Members

        /// <summary>
        /// Drops every cached data reference but keeps entities and keys, so the next RetrieveData
        /// or GetTypesAndData fetches fresh data through the entity.
        /// </summary>
        public void Clean(IProtectedContext context)
        {
            foreach (DataRequest request in m_DataTypeToRequests.Values)
            {
                request.Data = null;
            }
        }

        public void Delete(IFullContext context)
        {
            // nothing to do
        }

        /// <summary>
        /// Fills each request whose entity is still null, as after loading a version 0 save or an
        /// unmatched entity text. The entity comes from this object's own container:
        /// "FEMMeshDataObject" for the "ACMOFile" type and "FEMSetupDataObject" for the four other
        /// listed types. Any other type throws. If no reference has the wanted name, Find returns
        /// null and the entity stays null.
        /// </summary>
        public void PerformPostResumeStep(Melmedex.Core.Persistence.PersistenceContext context)
        {
            // First, we need to set the Entity
            foreach (KeyValuePair<string, DataRequest> dataType in m_DataTypeToRequests)
            {
                if (dataType.Value.Entity == null)
                {
                    List<DataReference> references = null;
                    // The references are copied into a list under the read lock so Find can search
                    // them after the lock is released.
                    using (context.CommandContext.ContainerReadLock(Container.ContainerReference))
                    {
                        references = new List<DataReference>(context.Project.GetAllDataReferences(Container.ContainerReference));
                    }
                    DataReference result = null;
                    switch (dataType.Key)
                    {
                        case "ACMOFile":
                            result = references.Find(delegate(DataReference dr) { return dr.Name == "FEMMeshDataObject"; });
                            break;
                        case "FEModelerFile":
                        case "ParasolidFile":
                        case "MELMEDEXInputFile":
                        case "FiniteElementModelMaterials":
                            result = references.Find(delegate(DataReference dr) { return dr.Name == "FEMSetupDataObject"; });
                            break;
                        default:
                            throw new Exception("Unknown Data Type ("+dataType.Key+") when relinking the entity of a DataRequest");
                    }
                    dataType.Value.Entity = result;
                }
            }
        }

        public void Reset(IProtectedContext context)
        {
            // nothing to do
        }

        #endregion

    }
}
