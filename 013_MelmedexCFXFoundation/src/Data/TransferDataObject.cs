/*
 * Abstract provider that hands out data through keyed connections. AcquireDataConnection records a
 * new Guid key with the requested data type, RetrieveData checks that the key exists and then
 * delegates to the subclass's DoRetrieveData, and ReleaseDataConnection removes the key. Callers
 * acquire, retrieve as often as needed, then release. The attributes also bind these three
 * operations to commands of the same name. Changes to the table take the container write lock, and
 * the existence check takes the read lock. On duplication the table is cleared, so a copy starts
 * with no open connections.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.CFX.Foundation.Utils;


namespace Melmedex.CFX.Foundation.Data
{
    // DataModel
    // -> DataObject
    //   -> ProviderDataObject
    //      -> TransferDataObject
    [DataEntityMethod("AcquireDataConnection", typeof(AcquireDataConnectionCommand))]
    [DataEntityMethod("RetrieveData", typeof(RetrieveDataCommand))]
    [DataEntityMethod("ReleaseDataConnection", typeof(ReleaseDataConnectionCommand))]
    public abstract class TransferDataObject : ProviderDataObject
    {
        /// <summary>
        /// Maps each open connection key to the data type given at acquisition; unlike the other
        /// specs here it is not marked persistent.
        /// </summary>
        [Spec(Usage = SpecUsage.Internal, Exposure = ExposureLevel.Hidden)]
        public Dictionary<Guid, string> DataConnections;



        public TransferDataObject(DataReference sourceRef, DataObjectContainer container)
            : base(sourceRef, container)
        {
        }

        public TransferDataObject(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        internal virtual Guid AcquireDataConnection(IFullContext context, string dataType)
        {
            // A fresh Guid per call keeps keys distinct; Dictionary.Add would throw on a repeated
            // key.
            Guid newKey = Guid.NewGuid();
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                DataConnections.Add(newKey, dataType);
            }

            return newKey;
        }

        internal virtual void ReleaseDataConnection(IFullContext context, Guid connectionKey)
        {
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                // Releasing an unknown or already released key throws, so a double release is
                // reported as an error.
                if (DataConnections.ContainsKey(connectionKey))
                {
                    DataConnections.Remove(connectionKey);
                }
                else
                {
                    throw new System.ApplicationException("Data Transfer: Attempt to release connection key failed, key not found: " + connectionKey.ToString());
                }
            }
        }

        internal virtual DataReference RetrieveData(IFullContext context, Guid connectionKey)
        {
            // The read lock covers only the key check; DoRetrieveData runs after it is released
            // and must take any locks it needs itself.
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                if (!DataConnections.ContainsKey(connectionKey))
                {
                    throw new System.ApplicationException("Data Transfer: Attempt to retrieve data failed, key not found: " + connectionKey.ToString());
                }
            }

            return DoRetrieveData(context, connectionKey);
        }

        /// <summary>
        /// Receives a key that was present when RetrieveData checked it.
        /// </summary>
        protected abstract DataReference DoRetrieveData(IFullContext context, Guid connectionKey);

        #region ICustomDuplicate Members

        public override void CopyInternals(IFullContext context,
                                           ICustomDuplicate source,
                                           Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap,
                                           string systemID)
        {
            base.CopyInternals(context, source, upstreamContainerMap, systemID);

            // Runs after the base method, which is empty in ProviderDataObject, so connections
            // opened on the source are not carried over to the copy.
            DataConnections.Clear();
        }
        #endregion
    }
}
