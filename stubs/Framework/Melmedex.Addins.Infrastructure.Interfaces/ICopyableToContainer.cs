// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>A data object that can put a copy of itself into another container.</summary>
    public interface ICopyableToContainer
    {
        DataReference CopyToContainer(DataObjectContainer container, object copyArgs);
    }
}
