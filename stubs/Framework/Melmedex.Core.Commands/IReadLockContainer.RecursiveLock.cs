// Stand-in of the host framework (see README): written from part 017's calls.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial interface IReadLockContainer
    {
        /// <summary>A read lock on the container that the thread may take again while it holds it.</summary>
        ContainerReadLock ContainerReadLockRecursive(DataContainerReference container);
    }
}
