// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    /// <summary>Takes data from an upstream entity over a connection the entity granted (AcquireDataConnection).</summary>
    public static partial class TransferDataHelper
    {
        /// <summary>Calls the entity's RetrieveData(ConnectionKey, TransferData); null where it has no data to hand over.</summary>
        public static DataReference RetrieveData(IProtectedContext context, DataReference source, Guid connectionKey)
        {
            Output<DataReference> data = new Output<DataReference>();
            // The entity hands the data back as its result, or in the TransferData output.
            object result = context.InvokeMethodAndWait(source, "RetrieveData", new ArgumentDictionary { { "ConnectionKey", connectionKey }, { "TransferData", data } });
            return result as DataReference ?? data.Value;
        }

        /// <summary>Calls the entity's ReleaseDataConnection(ConnectionKey).</summary>
        public static void ReleaseDataConnection(IProtectedContext context, DataReference source, Guid connectionKey)
        {
            context.InvokeMethodAndWait(source, "ReleaseDataConnection", new ArgumentDictionary { { "ConnectionKey", connectionKey } });
        }
    }
}
