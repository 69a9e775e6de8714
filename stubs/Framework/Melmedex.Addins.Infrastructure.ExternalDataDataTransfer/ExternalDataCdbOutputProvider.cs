// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    /// <summary>Offers an external data cell's CDB output to cells downstream.</summary>
    [DataEntity("ExternalDataCdbOutputProvider")]
    public partial class ExternalDataCdbOutputProvider : DataTransferProvider, ICopyableToContainer
    {
        public ExternalDataCdbOutputProvider(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>A provider of the same name in the other container; it hands on that container's own output once there is one.</summary>
        public DataReference CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            return new ExternalDataCdbOutputProvider(BaseName, container).GetDataReference();
        }
    }
}
