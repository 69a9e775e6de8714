// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    public abstract partial class DataTransferProvider
    {
        /// <summary>The key of the provider's connections: the same for every consumer, so they show the data alike.</summary>
        public Guid ConnectionKey = Guid.NewGuid();

        /// <summary>Grants a consumer a connection to the provider's data.</summary>
        public void AcquireDataConnection(string DataType, Output<Guid> ConnectionKey)
        {
            Guid key = AcquireDataConnection(DataType);
            DataConnections.Add(key);
            Output.SetIfNotNull(ConnectionKey, key);
        }

        /// <summary>The connection a consumer of the given data type gets.</summary>
        protected virtual Guid AcquireDataConnection(string transferDataType)
        {
            return this.ConnectionKey;
        }

        /// <summary>Whether the provider may signal a change after its first consumer connected.</summary>
        protected virtual bool CanSignalModifiedAfterFirstConnection()
        {
            return true;
        }

        /// <summary>Hands the transferred data object to a consumer holding a connection.</summary>
        public void RetrieveData(Guid ConnectionKey, Output<DataReference> TransferData)
        {
            if (ConnectionKey != this.ConnectionKey) throw new ArgumentException("The provider " + Name + " granted no connection " + ConnectionKey + ".");
            Output.SetIfNotNull(TransferData, TransferDataObject);
        }

        /// <summary>Ends a consumer's connection: the provider no longer counts it among its connections.</summary>
        /// <remarks>Providers may hide it from scripts (a protected override); the host still calls it by name.</remarks>
        protected virtual void ReleaseDataConnection(Guid ConnectionKey)
        {
            DataConnections.Remove(ConnectionKey);
        }
    }
}
