// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    /// <summary>A cell's offer of data to cells downstream: the object it transfers and the connections that take it.</summary>
    public abstract partial class DataTransferProvider : DataObject
    {
        /// <summary>A provider in a container of its own, not yet in a cell.</summary>
        protected DataTransferProvider(string name) : this(name, new DataObjectContainer(name)) { }

        protected DataTransferProvider(string name, DataObjectContainer container) : base(name, container)
        {
            DataConnections = new List<Guid>();
        }

        /// <summary>The data object handed on.</summary>
        public DataReference TransferDataObject;

        /// <summary>The connections granted to consumers and not yet released: a key for each (AcquireDataConnection adds
        /// it, ReleaseDataConnection removes it); the parts read how many consumers take the provider's data.</summary>
        public List<Guid> DataConnections;
    }
}
