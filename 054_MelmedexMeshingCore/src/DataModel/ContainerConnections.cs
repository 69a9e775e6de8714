/*
 * Keeps a nested index of connection Guids, keyed by container, then upstream entity, then data
 * type, in a single Spec dictionary. AddConnection creates whatever levels are missing.
 * RemoveConnection deletes one Guid and then prunes any level that has become empty, so these two
 * methods never leave an empty list or dictionary behind. RemoveAll drops everything.
 * BuildConnectionSet flattens the four levels into one sorted set of Connection values.
 */
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Meshing.Core.DataModel.StringConstants;
using Melmedex.Utilities.Collections;

namespace Melmedex.Meshing.Core.DataModel
{
    [DataEntity(DataEntityInternal.ContainerConnections, Exposure = ExposureLevel.Internal)]
    public class ContainerConnections : DataObject, IResettable
    {
        #region DataModel
        // Container -> upstream entity -> data type -> connection Guids
        [Spec]
        public Dictionary<DataContainerReference, Dictionary<DataReference, Dictionary<string, List<Guid>>>> Connections;
        #endregion

        public ContainerConnections(string name, DataObjectContainer container)
            : base(name, container)
        {
            Connections = new Dictionary<DataContainerReference, Dictionary<DataReference, Dictionary<string, List<Guid>>>>();
        }
        void IResettable.Reset()
        {
        }
        /// <summary>
        /// Walks down the three dictionary levels and creates each missing one with a one-element
        /// Guid list. Guids are not checked for duplicates: adding g twice under the same keys
        /// gives the list [g, g].
        /// </summary>
        public void AddConnection(DataContainerReference container, DataReference upstreamEntity, string dataType, Guid connectionGuid)
        {
            if (Connections.ContainsKey(container))
            {
                if (Connections[container].ContainsKey(upstreamEntity))
                {
                    if(Connections[container][upstreamEntity].ContainsKey(dataType))
                    {
                        Connections[container][upstreamEntity][dataType].Add(connectionGuid);
                    }
                    else
                    {
                        Connections[container][upstreamEntity].Add(dataType, new List<Guid>(new Guid[] { connectionGuid }));
                    }
                }
                else
                {
                    Dictionary<string, List<Guid>> dataTypes = new Dictionary<string, List<Guid>>();
                    dataTypes.Add(dataType, new List<Guid>(new Guid[] { connectionGuid }));
                    Connections[container].Add(upstreamEntity, dataTypes);
                }
            }
            else
            {
                Dictionary<string, List<Guid>> dataTypes = new Dictionary<string, List<Guid>>();
                dataTypes.Add(dataType, new List<Guid>(new Guid[] { connectionGuid }));
                Dictionary<DataReference, Dictionary<string, List<Guid>>> upstreamEntities = new Dictionary<DataReference, Dictionary<string, List<Guid>>>();
                upstreamEntities.Add(upstreamEntity, dataTypes);
                Connections.Add(container, upstreamEntities);
            }
        }
        /// <summary>
        /// Example: with the list [g1, g2], removing g1 leaves [g2]. Removing g2 next drops the
        /// data type key, then the upstream entity if it has no other data types, then the
        /// container if it has no other entities. Keys that are not present make the call a no-op.
        /// </summary>
        public void RemoveConnection(DataContainerReference container, DataReference upstreamEntity, string dataType, Guid connectionGuid)
        {
            if (Connections.ContainsKey(container) && Connections[container].ContainsKey(upstreamEntity))
            {
                if (Connections[container][upstreamEntity].ContainsKey(dataType))
                {
                    // When the list holds only connectionGuid, the whole data type is dropped.
                    if (Connections[container][upstreamEntity][dataType].Count == 1 && Connections[container][upstreamEntity][dataType][0] == connectionGuid)
                    {
                        Connections[container][upstreamEntity].Remove(dataType);
                    }
                    else
                    {
                        // List.Remove deletes only the first matching Guid and ignores a Guid that
                        // is absent. Because the single-element case is handled above, a list is
                        // never emptied on this branch.
                        Connections[container][upstreamEntity][dataType].Remove(connectionGuid);
                    }
                    // Prunes the entity once its last data type has gone, so BuildConnectionSet
                    // never sees empty levels.
                    if (Connections[container][upstreamEntity].Count == 0)
                    {
                        Connections[container].Remove(upstreamEntity);
                    }
                }
                // This check also runs when the data type was not found. In that case the entity
                // is still present, so the count is not zero.
                if (Connections[container].Count == 0)
                {
                    Connections.Remove(container);
                }
            }
        }
        public void RemoveAll()
        {
            Connections.Clear();
        }
        /// <summary>
        /// Emits one Connection for each stored Guid, so duplicate Guids under the same keys
        /// produce duplicate entries before sorting.
        /// </summary>
        public Set<Connection> BuildConnectionSet()
        {
            List<Connection> returnSet = new List<Connection>();
            
            foreach(KeyValuePair<DataContainerReference, Dictionary<DataReference, Dictionary<string, List<Guid>>>> containerEntry in Connections)
            {
                foreach(KeyValuePair<DataReference, Dictionary<string, List<Guid>>> upstreamEntry in containerEntry.Value)
                {
                    foreach (KeyValuePair<string, List<Guid>> dataTypeEntry in upstreamEntry.Value)
                    {
                        foreach (Guid connectionGuid in dataTypeEntry.Value)
                        {
                            returnSet.Add(new Connection(containerEntry.Key, upstreamEntry.Key, dataTypeEntry.Key, connectionGuid));
                        }
                    }
                }
            }
            // Sorting with Connection's default comparison gives an order that does not depend on
            // dictionary enumeration order.
            returnSet.Sort();
            return new Set<Connection>(returnSet);
        }
    }
}
