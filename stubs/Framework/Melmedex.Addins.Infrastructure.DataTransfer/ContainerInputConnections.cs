// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities.Collections;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    /// <summary>The record of a container's input connections, kept as a data object of the container.</summary>
    public partial class ContainerInputConnections : DataObject
    {
        private readonly List<ContainerInputConnection> connections = new List<ContainerInputConnection>();

        public ContainerInputConnections(string name, DataObjectContainer container) : base(name, container) { }

        public Set<ContainerInputConnection> BuildConnectionSet()
        {
            return new Set<ContainerInputConnection>(connections);
        }

        public void AddConnection(DataContainerReference upstreamContainer, DataReference upstreamEntity, string dataTransferType, Guid connectionIdentifier)
        {
            connections.Add(new ContainerInputConnection(upstreamContainer, upstreamEntity, dataTransferType, connectionIdentifier));
        }

        public void RemoveConnection(DataContainerReference upstreamContainer, DataReference upstreamEntity, string dataTransferType, Guid connectionIdentifier)
        {
            connections.RemoveAll(c => Equals(c.UpstreamProviderDataContainer, upstreamContainer) && Equals(c.UpstreamProviderDataEntity, upstreamEntity)
                && c.DataTransferType == dataTransferType && c.ConnectionIdentifier == connectionIdentifier);
        }
    }
}
