// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    /// <summary>A transfer provider that its downstream consumers know by container.</summary>
    public abstract class DownstreamAwareDataTransferProvider : DataTransferProvider
    {
        protected DownstreamAwareDataTransferProvider(string name) : base(name) { }

        protected DownstreamAwareDataTransferProvider(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>The provider's connections, by key, with the downstream cell each serves.</summary>
        public new Dictionary<Guid, DownstreamAwareDataTransferObject> DataConnections = new Dictionary<Guid, DownstreamAwareDataTransferObject>();
    }

    /// <summary>A connection of a downstream-aware provider: the cell it serves.</summary>
    public class DownstreamAwareDataTransferObject
    {
        public DownstreamAwareDataTransferObject(DataContainerReference downstreamContainer)
        {
            DownstreamContainer = downstreamContainer;
        }

        public DataContainerReference DownstreamContainer { get; set; }

        /// <summary>The data object handed to that cell.</summary>
        public Melmedex.Core.DataModel.DataReference TransferObject { get; set; }
    }
}
