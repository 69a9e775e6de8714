// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.SystemCouplingDataTransferProvider
{
    /// <summary>Offers a setup cell's data (its coupling participant, the TransferDataObject) to a coupling cell; a
    /// reset drops what it offered.</summary>
    [DataEntity("SystemCouplingSetupData")]
    public partial class SystemCouplingSetupDataTransferProvider : DataTransferProvider
    {
        public SystemCouplingSetupDataTransferProvider(string name, DataObjectContainer container) : base(name, container) { }

        [Spec]
        public string TransferData;

        public void Reset() { TransferData = null; }
    }
}
