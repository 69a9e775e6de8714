// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    /// <summary>A transfer provider that its downstream consumers know by container.</summary>
    public abstract class DownstreamAwareDataTransferProvider : DataTransferProvider
    {
        protected DownstreamAwareDataTransferProvider(string name) : base(name) { }

        protected DownstreamAwareDataTransferProvider(string name, DataObjectContainer container) : base(name, container) { }
    }
}
