// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    /// <summary>Offers an external data cell's load data to cells downstream.</summary>
    [DataEntity("ExternalDataSetup")]
    public partial class ExternalDataSetupDataTransferProvider : DataTransferProvider, ICopyableToContainer
    {
        public ExternalDataSetupDataTransferProvider(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>A provider of the same name in the other container; it hands on that container's own output once there is one.</summary>
        public DataReference CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            return new ExternalDataSetupDataTransferProvider(BaseName, container).GetDataReference();
        }
    }
}
