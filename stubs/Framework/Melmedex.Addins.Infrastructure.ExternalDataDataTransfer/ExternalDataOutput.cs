// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    /// <summary>The output of a cell that writes external data (a file) for cells downstream.</summary>
    [DataEntity("ExternalDataOutput")]
    public partial class ExternalDataOutput : DataObject, ICopyableToContainer
    {
        public ExternalDataOutput(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>The file written, once there is one.</summary>
        public DataReference FileReference;

        public DataReference CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            return new ExternalDataOutput(BaseName, container) { FileReference = FileReference }.GetDataReference();
        }
    }
}
