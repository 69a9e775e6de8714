// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    /// <summary>Offers an external data cell's model output to cells downstream.</summary>
    [DataEntity("ExternalModelOutputProvider")]
    public partial class ExternalModelOutputProvider : DataTransferProvider, ICopyableToContainer
    {
        public ExternalModelOutputProvider(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>Whether the consumers see the provider modified when they acquire its output.</summary>
        public bool SignalModifiedDuringAcquire;

        /// <summary>A provider of the same name in the other container; it hands on that container's own output once there is one.</summary>
        public DataReference CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            return new ExternalModelOutputProvider(BaseName, container).GetDataReference();
        }
    }
}
