/*
 * Holds, for one container, the connection GUID linked to each upstream entity's data reference,
 * and a map from data references to material file strings. Both are spec fields on an internal
 * data entity, and each upstream entity keeps at most one connection.
 */
using System;
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.EngineeringData.DataModel
{
    [DataEntity(EntityType, Exposure = ExposureLevel.Internal)]
    public class ContainerConnectionsDataObject : DataObject
    {
        public const string EntityType = "ContainerConnections";

        [Spec]
        public Dictionary<DataReference, Guid> Connections;

        [Spec]
        public Dictionary<DataReference, string> MaterialFiles;

        /// <summary>
        ///     Creates a new instance of a ContainerConnectionsDataObject.
        /// </summary>
        /// <param name="name">Data object name.</param>
        /// <param name="container">Container the data object lives in.</param>
        public ContainerConnectionsDataObject(string name, DataObjectContainer container) : base(name, container, true)
        {
            Connections = new Dictionary<DataReference, Guid>();
            MaterialFiles = new Dictionary<DataReference, string>();
        }

        /// <summary>
        /// Replaces any earlier GUID for the entity, so a second call with the same entity leaves
        /// only the new GUID.
        /// </summary>
        public void AddConnection(DataReference upstreamEntity, Guid connectionGuid)
        {
            if (Connections.ContainsKey(upstreamEntity))
            {
                Connections.Remove(upstreamEntity);
            }
            Connections.Add(upstreamEntity, connectionGuid);
        }

        /// <summary>
        /// The GUID is not compared: the entity's entry is removed whatever GUID it holds, and an
        /// unknown entity is ignored.
        /// </summary>
        public void RemoveConnection(DataReference upstreamEntity, Guid connectionGuid)
        {
            if (Connections.ContainsKey(upstreamEntity))
            {
                Connections.Remove(upstreamEntity);
            }
        }
    }
}
