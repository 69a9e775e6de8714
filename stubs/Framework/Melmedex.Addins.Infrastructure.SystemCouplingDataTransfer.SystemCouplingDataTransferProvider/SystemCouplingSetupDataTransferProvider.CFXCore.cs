// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.SystemCouplingDataTransferProvider
{
    public partial class SystemCouplingSetupDataTransferProvider
    {
        /// <summary>The coupling systems the setup data is connected to.</summary>
        public List<DataReference> DataConnections { get; } = new List<DataReference>();

        /// <summary>The data object handed on to the coupling system.</summary>
        public DataReference TransferDataObject { get; set; }
    }
}
