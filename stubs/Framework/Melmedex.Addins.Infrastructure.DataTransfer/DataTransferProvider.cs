// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    /// <summary>A cell's offer of data to cells downstream: the object it transfers and the connections that take it.
    /// Its entity type is the one the parts find a container's providers under (063's and 054's state helpers).</summary>
    [DataEntity("DataTransferProviderType")]
    public abstract partial class DataTransferProvider : DataObject, Melmedex.Addins.Infrastructure.Interfaces.ICleanable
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

        /// <summary>Whether the transferred data is current: 063 reads and writes it on every provider of a cell (its
        /// transfer generation sets it, a cell's change clears it). Providers that declare their own keep theirs.</summary>
        public bool UptoDate;

        /// <summary>Cleans the provider with its cell (063's CleanSetup): its transferred data is no longer current.</summary>
        public void Clean()
        {
            UptoDate = false;
        }
    }
}
