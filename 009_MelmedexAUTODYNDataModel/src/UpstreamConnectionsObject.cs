using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.Collections.Generic;
using Melmedex.Utilities.Collections;

using Melmedex.Core.DataSpecs;

namespace Melmedex.AUTODYN.DataModel
{
    /// <summary>
    /// Augmentation code for the AU UpstreamConnections data model class.
    /// </summary>
    [DataEntity("MelvirenAUTODYNDataModelConnectionsUpstreamConnections", Usage = Melmedex.Core.DataSpecs.SpecUsage.Internal,
        Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Advanced)]
    public class UpstreamConnectionsObject : Melmedex.Core.DataModel.DataObjects.DataObject
    {
        /// <summary>
        /// Storage for the upstream data.  Indexed by the type of the upstream connection first:
        /// the container where it is persisted as a part of AUTODYN, and the
        /// data reference of the entity which it links to.
        /// </summary>
        private Dictionary<string, Dictionary<DataContainerReference, UpstreamConnections>> m_TypeToConnections;

        /// <summary>
        /// Constructor for the class.
        /// </summary>
        /// <param name="name">The name of the data object to be created.</param>
        /// <param name="owningContainer">The owning container for this class.</param>
        public UpstreamConnectionsObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            m_TypeToConnections = new Dictionary<string, Dictionary<DataContainerReference, UpstreamConnections>>();
        }

        /// <summary>
        /// Access the contents of the upstream dictionaries.
        /// </summary>
        /// <returns>
        /// </returns>
        public Dictionary<string, Dictionary<DataContainerReference, UpstreamConnections>> GetUpstreamConnectionData()
        {
            return m_TypeToConnections;
        }

        /// <summary>
        /// Set the upstream data dictonaries on this object.
        /// </summary>
        /// <param name="data"></param>
        public void SetUpstreamConnectionData(Dictionary<string, Dictionary<DataContainerReference, UpstreamConnections>> data)
        {
            // This merge never overwrites. A type or container already present keeps its existing
            // connection, and only new keys from data are added. When a type is new, its inner
            // dictionary instance is stored as is.
            foreach (KeyValuePair<string, Dictionary<DataContainerReference, UpstreamConnections>> pair in data)
            {
                if (!m_TypeToConnections.ContainsKey(pair.Key))
                {
                    m_TypeToConnections.Add(pair.Key, pair.Value);
                }
                else
                {
                    foreach(KeyValuePair<DataContainerReference,UpstreamConnections> secondaryData in pair.Value)
                    {
                        if (!m_TypeToConnections[pair.Key].ContainsKey(secondaryData.Key))
                        {
                            m_TypeToConnections[pair.Key].Add(secondaryData.Key, secondaryData.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Helper method to add an upstream connection to this object.
        /// </summary>
        /// <param name="type">The type of the source connection</param>
        /// <param name="container">The container where the connection is located</param>
        /// <param name="entity">The data reference where we want to "link" to for the upstream connection</param>
        /// <param name="connectionKey">The Guid key addressing the upstream connection</param>
        public void AddConnection(string type, DataContainerReference container, DataReference entity, Guid connectionKey)
        {
            // The Processed flag is set only when the entry is actually inserted. If a connection
            // for this type and container already exists, the call does nothing and the existing
            // entry keeps its own flag.
            UpstreamConnections upstream = new UpstreamConnections(entity, type, connectionKey);
            if (!m_TypeToConnections.ContainsKey(type))
            {
                m_TypeToConnections.Add(type, new Dictionary<DataContainerReference, UpstreamConnections>());
                Dictionary<DataContainerReference, UpstreamConnections> dictionary = m_TypeToConnections[type];
                dictionary.Add(container, upstream);
                upstream.Processed = true;
            }
            else
            {
                if (!m_TypeToConnections[type].ContainsKey(container))
                {
                    m_TypeToConnections[type].Add(container, upstream);
                    upstream.Processed = true;
                }
            }
        }

        /// <summary>
        /// Helper method to remove the upstream connections stored for a given container.
        /// </summary>
        /// <param name="container">The container whose connections are removed</param>
        public void RemoveUpstreamConnectionsForContainer(DataContainerReference container)
        {
            // Only inner entries are removed here. Types left with no containers remain as empty
            // keys, unlike RemoveInternalConnections, which drops them.
            foreach (string sstr in m_TypeToConnections.Keys)
            {
                if(m_TypeToConnections[sstr].ContainsKey(container))
                {
                    m_TypeToConnections[sstr].Remove(container);
                }
            }
        }

        /// <summary>
        /// Test to see if we are storing connection data for a particular type and connection
        /// </summary>
        /// <param name="type"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public bool FindConnection(string type, DataContainerReference container)
        {
            UpstreamConnections connection = FindInternalConnection(type, container);
            if (connection == null)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Helper function to find the changed data connection, given a type and a container.
        /// </summary>
        /// <param name="type">The type we are interested in</param>
        /// <param name="container">The container we are interested in</param>
        private UpstreamConnections FindInternalConnection(string type, DataContainerReference container)
        {
            if (m_TypeToConnections.ContainsKey(type) && m_TypeToConnections[type].ContainsKey(container))
            {
                return m_TypeToConnections[type][container];
            }
            return null;
        }

        /// <summary>
        /// Function to find the count of the total number of upstream connections stored for this object
        /// </summary>
        public int GetConnectionsCount()
        {
            // This counts container entries across all types. A container linked under two types
            // is counted twice.
            int count = 0;
            foreach(Dictionary<DataContainerReference,UpstreamConnections> dic in m_TypeToConnections.Values)
            {
                count += dic.Count;
            }
            return count;
        }

        /// <summary>
        /// Helper function to mark a particular connection as "Processed"
        /// </summary>
        /// <param name="type">The type we are interested in</param>
        /// <param name="container">The container we are interested in</param>
        public void MarkConnectionAsProcessed(string type, DataContainerReference container)
        {
            UpstreamConnections connection = FindInternalConnection(type, container);
            if (connection == null)
            {
                // Callers must only mark connections that were stored earlier. A missing type or
                // container throws instead of being ignored.
                throw new Exception("We should have a valid connection for the type (" + type + ") and this container (" + container + ")");
            }
            connection.Processed = true;
        }

        /// <summary>
        /// Function to remove all data from this object
        /// </summary>
        public void RemoveAllConnections()
        {
            RemoveInternalConnections(false);
        }

        /// <summary>
        /// Function to remove connections - all of them, or only the ones which are not "Processed"
        /// when bUseProcessedFlag is set
        /// </summary>
        private void RemoveInternalConnections(bool bUseProcessedFlag)
        {
            // Keys are gathered first and removed after each loop, because changing a Dictionary
            // while it is being enumerated throws.
            List<string> emptyTypes = new List<string>();
            // iterate through all the types
            foreach (KeyValuePair<string, Dictionary<DataContainerReference, UpstreamConnections>> pair
                in this.m_TypeToConnections)
            {
                List<DataContainerReference> toDelete = new List<DataContainerReference>();
                // iterate through all containers for that type
                foreach (KeyValuePair<DataContainerReference, UpstreamConnections> pair2
                   in pair.Value)
                {
                    // With the flag set, only unprocessed entries are removed. Without it, every
                    // entry is removed. In both cases a type left empty is dropped afterwards.
                    if (bUseProcessedFlag)
                    {
                        if (!pair2.Value.Processed)
                        {
                            toDelete.Add(pair2.Key);
                        }
                    }
                    else
                    {
                        toDelete.Add(pair2.Key);
                    }
                }
                foreach (DataContainerReference dr in toDelete)
                {
                    pair.Value.Remove(dr);
                }
                if (pair.Value.Count == 0)
                {
                    emptyTypes.Add(pair.Key);
                }
            }
            // clean up empty types
            foreach (string sstr in emptyTypes)
            {
                m_TypeToConnections.Remove(sstr);
            }
        }

        /// <summary>
        /// Function to remove obsolete connections - ie ones which are not "Processed"
        /// </summary>
        public void RemoveObsoleteConnections()
        {
            RemoveInternalConnections(true);
        }

        /// <summary>
        /// Function to retrieve the upstream connection to be updated
        /// </summary>
        /// <param name="context">The query context</param>
        public void RetrieveConnection(Melmedex.Core.Commands.IFullContext context, string type, DataContainerReference container
            , out Guid key, out DataReference dataEntity)
        {
            UpstreamConnections connection = FindInternalConnection(type, container);
            // A missing connection throws ApplicationException instead of returning default out
            // values, so callers never receive an empty Guid or a null entity from this method.
            if(connection == null)
            {
                // @f@begin="Upstream_connection_details_are_not_connected_in_FEModeler"
                string msg = string.Format("Failed to find the connection information. This " +
                    "may be because the selected system in not compatible with AUTODYN.");
                // @f@end="Upstream_connection_details_are_not_connected_in_FEModeler"
                throw new System.ApplicationException(msg);
            }
            key = connection.Connection;
            dataEntity = connection.Entity;
        }

        /// <summary>
        /// Function to retrieve the upstream connection to be updated
        /// </summary>
        /// <param name="context">The query context</param>
        public void RetrieveConnection(Melmedex.Core.Commands.IQueryContext context, string type, DataContainerReference container
            , out Guid key, out DataReference dataEntity)
        {
            // This overload behaves the same as the IFullContext one, for callers that only have a
            // query context.
            UpstreamConnections connection = FindInternalConnection(type, container);
            if (connection == null)
            {
                // @f@begin="Upstream_connection_details_are_not_connected_in_FEModeler"
                string msg = string.Format("Failed to find the connection information. This " +
                    "may be because the selected system in not compatible with AUTODYN.");
                // @f@end="Upstream_connection_details_are_not_connected_in_FEModeler"
                throw new System.ApplicationException(msg);
            }
            key = connection.Connection;
            dataEntity = connection.Entity;
        }

        /// <summary>
        /// Function to retrieve the upstream connections which don't have the m_Processed flag
        /// set to true.
        /// </summary>
        /// <param name="types"></param>
        /// <param name="containers"></param>
        /// <param name="entities"></param>
        /// <param name="connections"></param>
        public void RetrieveObsoleteConnections(out List<string> types, out List<DataContainerReference> containers,
           out List<DataReference> entities, out List<Guid> connections)
        {
            types = new List<string>();
            containers = new List<DataContainerReference>();
            entities = new List<DataReference>();
            connections = new List<Guid>();
            foreach (Dictionary<DataContainerReference, UpstreamConnections> dict in m_TypeToConnections.Values)
            {
                foreach (KeyValuePair<DataContainerReference, UpstreamConnections> kvp in dict)
                {
                    if (!kvp.Value.Processed)
                    {
                        types.Add(kvp.Value.Type);
                        containers.Add(kvp.Key);
                        entities.Add(kvp.Value.Entity);
                        connections.Add(kvp.Value.Connection);
                    }
                }
            }
        }

        /// <summary>
        /// Set all the "processed" flags in our upstream connections to false.
        /// </summary>
        public void StartProcessingSources()
        {
            foreach (Dictionary<DataContainerReference, UpstreamConnections> dict in m_TypeToConnections.Values)
            {
                foreach (UpstreamConnections connection in dict.Values)
                {
                    connection.Processed = false;
                }
            }
        }

        /// <summary>
        /// Clears the Processed flag for this container under every type, so the next
        /// RemoveObsoleteConnections call deletes those entries. Containers that are not stored are
        /// ignored.
        /// </summary>
        public void MarkConnectionAsDead(DataContainerReference container)
        {
            foreach (Dictionary<DataContainerReference, UpstreamConnections> dict in m_TypeToConnections.Values)
            {
                if (dict.ContainsKey(container))
                {
                    dict[container].Processed = false;
                }
            }
        }

        /// <summary>
        /// Method to augment the persistence of data
        /// </summary>
        /// <param name="dataPairs"></param>
        /// <param name="context"></param>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.AugmentPersistedData(dataPairs, context);

            // The format number is written first so that ProcessAugmentedPersistedData can choose
            // which renames to apply. It reads back as an int.
            dataPairs.Add("Version", CurrentVersion);

            Dictionary<string, object> nesteddata = new Dictionary<string, object>();
            dataPairs.Add("m_TypeToConnections", nesteddata);            
            foreach (KeyValuePair<string, Dictionary<DataContainerReference, UpstreamConnections>> pair
                 in m_TypeToConnections)
            {
                Dictionary<string, object> nesteddata2 = new Dictionary<string, object>();
                nesteddata[pair.Key] = nesteddata2;

                int i = 0;
                foreach (KeyValuePair<DataContainerReference, UpstreamConnections> pair2
                 in pair.Value)
                {
                    Dictionary<string, object> nesteddata3 = new Dictionary<string, object>();
                    // Inner entries are named "No" plus a running index starting at 0 for each
                    // type, for example "No0", "No1". The loader reads them back by these exact
                    // names.
                    nesteddata2["No" + i.ToString()] = nesteddata3;

                    // Containers are saved by their type string and name, not by the reference
                    // itself, because references are re-resolved by lookup when the project is
                    // loaded.
                    string type = context.Project.GetContainerType(pair2.Key);
                    nesteddata3.Add("KeyDataContainerType", type);
                    nesteddata3.Add("KeyDataContainerName", pair2.Key.Name);

                    type = context.Project.GetContainerType(pair2.Value.Entity.Container);
                    nesteddata3.Add("ValueEntityContainerType", type);
                    nesteddata3.Add("ValueEntityContainerName", pair2.Value.Entity.Container.Name);
                    nesteddata3.Add("ValueEntity", pair2.Value.Entity.ToString());

                    nesteddata3.Add("ValueType", pair2.Value.Type);
                    nesteddata3.Add("ValueGuid", pair2.Value.Connection.ToString());
                    // Both the Guid and the flag are stored as strings and parsed back with new
                    // Guid and Boolean.Parse on load.
                    nesteddata3.Add("ValueProcessed", pair2.Value.Processed.ToString());
                    i++;
                }
            }
        }


        /// <summary>
        /// process the persisted data - you can access the fields now using C# indexing notation
        /// </summary>
        /// <param name="dataPairs"></param>
        /// <param name="context"></param>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);

            // Data with no "Version" entry is treated as the oldest format, R12011. That turns on
            // every compatibility rewrite below and makes container matching use BaseName.
            int version;
            if (!dataPairs.ContainsKey("Version"))
            {
                version = R12011;
            }
            else
            {
                version = (int)dataPairs["Version"];
            }

            Dictionary<string, object> nesteddata = (Dictionary<string, object>)dataPairs["m_TypeToConnections"];
            foreach (KeyValuePair<string, object> firstData in nesteddata)
            {
                Dictionary<string, object> insideData = (Dictionary<string, object>)firstData.Value;
                Dictionary<DataContainerReference, UpstreamConnections> dict = new Dictionary<DataContainerReference, UpstreamConnections>();

                string keyType = firstData.Key;
                // Projects saved before version R1301 used "SimulationSetupData" as the outer key.
                // It is renamed here so that callers using "MechanicalSetup" find the connection.
                // Newer saves keep their key unchanged.
                if (version < R1301 && keyType == "SimulationSetupData") // original name of the container
                {
                    keyType = "MechanicalSetup"; // new name of the container
                }

                m_TypeToConnections.Add(keyType, dict);
                int counter = 0;
                foreach (KeyValuePair<string, object> secondData in insideData)
                {
                    // Entries are read by the "No0", "No1", ... names written by
                    // AugmentPersistedData, not by enumeration order. The loop only supplies the
                    // count, so every index from 0 to count-1 must be present or the cast below
                    // throws.
                    Dictionary<string, object> childTypes = (Dictionary<string, object>)insideData["No" + counter.ToString()];

                    // pass back the key type
                    string type = (string)childTypes["KeyDataContainerType"];
                    // Type names persisted under the older "Melviren." prefix are rewritten before
                    // lookup, so that containers registered under the current prefix can still be
                    // matched by type.
                    if (type.StartsWith("Melviren."))
                    {
                        string asstr = "Melmedex" + type.Substring(3);
                        type = asstr;
                    }

                    List<DataContainerReference> containers = new List<DataContainerReference>(context.Project.GetContainersByType(type));
                    // backward compatibility - "SimulationModel" is now "MeshingModel"
                    if (version <= R12012)
                    {
                        if (type == "Melviren.Simulation.Core.Addin:SimulationModel" ||
                            type == "Melmedex.Simulation.Core.Addin:SimulationModel")
                        {
                            type = "Melmedex.Meshing.Core.Addin:SimulationModel";
                            containers.AddRange(context.Project.GetContainersByType(type));
                        }
                    }
                    string containerName = (string)childTypes["KeyDataContainerName"];
                    DataContainerReference key = null;
                    foreach (DataContainerReference dcr in containers)
                    {
                        // Saves of version R12011 stored the container's base name, while later
                        // versions store the full Name. Comparing the wrong field would leave the
                        // key null.
                        if (version == R12011)
                        {
                            if (dcr.BaseName == containerName)
                            {
                                key = dcr;
                                break;
                            }
                        }
                        else
                        {
                            if (dcr.Name == containerName)
                            {
                                key = dcr;
                                break;
                            }
                        }
                    }


                    // pass back the targeted type
                    type = (string)childTypes["ValueEntityContainerType"];
                    // The same list is reused for the target lookup, so it must be cleared first.
                    // Otherwise containers of the key type could be matched as the entity's
                    // container.
                    containers.Clear();
                    if (type.StartsWith("Melviren."))
                    {
                        string asstr = "Melmedex" + type.Substring(3);
                        type = asstr;
                    }
                    containers.AddRange(context.Project.GetContainersByType(type));
                    // backward compatibility - "SimulationModel" is now "MeshingModel"
                    if (version <= R12012)
                    {
                        if (type == "Melviren.Simulation.Core.Addin:SimulationModel" ||
                            type == "Melmedex.Simulation.Core.Addin:SimulationModel")
                        {
                            type = "Melmedex.Meshing.Core.Addin:SimulationModel";
                            containers.AddRange(context.Project.GetContainersByType(type));
                        }
                    }
                    containerName = (string)childTypes["ValueEntityContainerName"];
                    DataContainerReference secondKey = null;
                    foreach (DataContainerReference dcr in containers)
                    {
                        if (version == R12011)
                        {
                            if (dcr.BaseName == containerName)
                            {
                                secondKey = dcr;
                                break;
                            }
                        }
                        else
                        {
                            if (dcr.Name == containerName)
                            {
                                secondKey = dcr;
                                break;
                            }
                        }
                    }


                    IEnumerable<DataReference> dataObjects = null;
                    // Data references are collected under a read lock on the target container. If
                    // no container name matched, secondKey is still null at this point.
                    using (context.ContainerReadLock(secondKey))
                    {
                        dataObjects = context.Project.GetAllDataReferences(secondKey);
                    }
                    
                    // convert path in between version if needed
                    string path = (string)childTypes["ValueEntity"];
                    // backward compatibility - "SimulationSetupData" is now "MechanicalSetup"
                    if (version < R1301 && path.Contains("SimulationSetupData"))
                    {
                        path = path.Replace("SimulationSetupData", "MechanicalSetup");
                    }
                    DataReference dataRef = null;
                    foreach (DataReference dr in dataObjects)
                    {
                        if (path == dr.ToString())
                        {
                            dataRef = dr;
                            break;
                        }
                        else
                        {
                            // inside naming paths may have changed in between releases
                            if (version <= R1211)
                            {
                                string voidStr = dr.ToString().Replace("MechanicalModel", "SimulationModel");
                                if (path == voidStr)
                                {
                                    dataRef = dr;
                                    break;
                                }
                                voidStr = dr.ToString().Replace("MechanicalMesh", "SimulationMesh");
                                if (path == voidStr)
                                {
                                    dataRef = dr;
                                    break;
                                }
                            }
                        }
                    }
                    // backward compatibility - "SimulationSetupData" is now "MechanicalSetup"
                    string type2 = (string)childTypes["ValueType"];
                    if (version < R1301 && type2.Contains("SimulationSetupData"))
                    {
                        type2 = type2.Replace("SimulationSetupData", "MechanicalSetup");
                    }


                    Guid guidKey = new Guid((string)childTypes["ValueGuid"]);
                    UpstreamConnections upstream = new UpstreamConnections(dataRef, type2, guidKey);
                    // The Processed flag is restored as written, so connections that were obsolete
                    // at save time stay unprocessed after load.
                    upstream.Processed = Boolean.Parse((string)childTypes["ValueProcessed"]);
                    // Dictionary.Add throws if two saved entries resolve to the same container, or
                    // if the key is null because no container name matched.
                    dict.Add(key, upstream);
                    counter++;
                }
            }
        }

        /// <summary>
        /// These are the persisted format numbers compared during load. CurrentVersion is written
        /// on every save, and the load checks rely on the ordering R12011 &lt; R12012 &lt; R1211
        /// &lt; R1301.
        /// </summary>
        private static int R12011 = 1;
        private static int R12012 = 2;
        private static int R1211 = 3;
        private static int R1301 = 5;
        private static int CurrentVersion = R1301;
    }
}
